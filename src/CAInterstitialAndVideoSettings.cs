/*
 * Serializable per-scene settings for interstitial and video ads: an ordered network list, a
 * failover network and counters.
 */
using System;

[Serializable]
public class CAInterstitialAndVideoSettings
{
  public bool skipFirst;
  private bool isFirst = true;
  public AdNetworkTypeInterstitialAndVideo[] networkList;
  private int count;
  public AdNetworkTypeInterstitialAndVideo failOver = AdNetworkTypeInterstitialAndVideo.EMPTY;

  /// <summary>
  /// Reading this returns true only on the first read; every read after that returns false.
  /// </summary>
  public bool IsFirst
  {
    get
    {
      bool isFirst = this.isFirst;
      this.isFirst = false;
      return isFirst;
    }
  }

  public int Count
  {
    get => this.count;
    set => this.count = value;
  }
}
