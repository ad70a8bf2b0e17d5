/*
 * Wraps an Audience Network interstitial behind the AdNetwork interface. requestAd builds a fresh
 * ad object, wires its callbacks to report load, failure, impression, click and close to
 * ConsoliAds, then starts loading. Two flags gate the work: isLoading blocks overlapping requests
 * and isAdAvailable tells showAd and IsAdAvailable whether a loaded ad is waiting. initialize
 * requests an ad at once, and each close requests the next one unless ConsoliAds is in RTB mode.
 */
using AudienceNetwork;
using UnityEngine;

public class CAFacebookInterstitial : AdNetwork
{
  private InterstitialAd interstitialAd;
  private bool isAdAvailable;
  private bool isLoading;

  public override void initialize(string gameObjectName, string uniqueDeviceID)
  {
    this.isInitialized = true;
    this.requestAd(1);
  }

  public override void requestAd(int sceneID)
  {
    CALogManager.Instance.Log("CAFacebookInterstitial, requestAd called ");
    // A request while a load is in flight or a loaded ad is unshown returns early, so the ad
    // object is never replaced mid-use.
    if (this.isLoading || this.isAdAvailable)
      return;
    if (this.interstitialAd != null)
      this.interstitialAd.Dispose();
    this.interstitialAd = new InterstitialAd(this.appKey);
    this.interstitialAd.Register(ConsoliAds.Instance.gameObject);
    this.interstitialAd.InterstitialAdDidLoad = () =>
    {
      this.isAdAvailable = true;
      this.isLoading = false;
      ConsoliAds.Instance.onAdLoadSuccessfully(this.type);
    };
    this.interstitialAd.InterstitialAdDidFailWithError = (error) =>
    {
      this.isAdAvailable = false;
      this.isLoading = false;
      ConsoliAds.Instance.onAdLoadFailed(this.type);
    };
    this.interstitialAd.InterstitialAdWillLogImpression = () =>
    {
      // The flag check reports a shown event at most once per loaded ad, even if impression fires
      // more than once.
      if (this.isAdAvailable)
      {
        ConsoliAds.Instance.onInterstitialAdShown(this.type);
        this.isAdAvailable = false;
      }
    };
    this.interstitialAd.InterstitialAdDidClick = () => ConsoliAds.Instance.onAdClick(this.type);
    this.interstitialAd.interstitialAdDidClose = () =>
    {
      ConsoliAds.Instance.onAdClosed(this.type);
      this.isAdAvailable = false;
      this.isLoading = false;
      // In RTB mode reloading is left to ConsoliAds rather than done here.
      if (ConsoliAds.Instance.IsRTB())
        return;
      this.requestAd(1);
    };
    this.interstitialAd.LoadAd();
    this.isLoading = true;
  }

  /// <summary>
  /// Returns false without showing when no ad is loaded; sceneID is not used.
  /// </summary>
  public override bool showAd(int sceneID)
  {
    if (this.isAdAvailable)
      this.interstitialAd.Show();
    return this.isAdAvailable;
  }

  public override bool IsAdAvailable(int sceneID) => this.isAdAvailable;
}
