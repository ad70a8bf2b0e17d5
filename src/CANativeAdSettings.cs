/*
 * Serializable settings for a scene's native ad: enabled flag, type, position and size.
 */
using GoogleMobileAds.Api;
using System;

[Serializable]
public class CANativeAdSettings
{
  public bool enabled;
  public NativeAds adType = NativeAds.ADMOBNATIVEAD;
  public AdPosition position;
  public int width;
  public int height;
}
