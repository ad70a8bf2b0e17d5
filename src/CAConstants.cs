/*
 * Shared constants for ad requests: load and fail status strings, SDK version strings, a load
 * threshold and a network error message.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public static class CAConstants
{
  public const string REQUEST_LOADED = "loaded";
  public const string REQUEST_FAILED = "failed";
  public const string ConsoliAdsVersion = "3.1.9";
  public const string sdkVersionID = "35";
  public const float LOAD_THRESHOLD = 5f;
  /// <summary>
  /// Unlike the other members this is a static field, not a const, so code can replace the message
  /// at runtime.
  /// </summary>
  public static string networkErrorMsg = "Sorry! There was a Network Error";
}
