/*
 * Wraps an Audience Network rewarded video behind the AdNetwork interface, with the same load and
 * availability flags as the interstitial wrapper. requestAd disposes any old ad, builds a new one,
 * routes its callbacks to ConsoliAds and starts loading. Unlike the interstitial, initialize does
 * not request an ad and closing does not request the next one, so callers must call requestAd
 * themselves.
 */
using AudienceNetwork;
using UnityEngine;

public class CAFacebookRewardedVideo : AdNetwork
{
  private RewardedVideoAd rewardedVideoAd;
  private bool isAdAvailable;
  private bool isLoading;

  public override void initialize(string gameObjectName, string uniqueDeviceID)
  {
    this.isInitialized = true;
  }

  public override void requestAd(int sceneID)
  {
    CALogManager.Instance.Log("CAFacebookRewardedVideo, requestAd called ");
    // Skips the request while an ad is loading or a loaded ad has not been shown yet.
    if (this.isAdAvailable || this.isLoading)
      return;
    if (this.rewardedVideoAd != null)
      this.rewardedVideoAd.Dispose();
    this.rewardedVideoAd = new RewardedVideoAd(this.appKey);
    this.rewardedVideoAd.Register(ConsoliAds.Instance.gameObject);
    this.rewardedVideoAd.RewardedVideoAdDidLoad = () =>
    {
      this.isAdAvailable = true;
      ConsoliAds.Instance.onAdLoadSuccessfully(this.type);
      this.isLoading = false;
    };
    this.rewardedVideoAd.RewardedVideoAdDidFailWithError = (error) =>
    {
      this.isAdAvailable = false;
      ConsoliAds.Instance.onAdLoadFailed(this.type);
      this.isLoading = false;
    };
    // The reward is granted on the impression callback, not on close, and only once per loaded ad
    // because the flag is cleared first; completed is reported before shown.
    this.rewardedVideoAd.RewardedVideoAdWillLogImpression = () =>
    {
      if (!this.isAdAvailable)
        return;
      this.isAdAvailable = false;
      ConsoliAds.Instance.onRewardedVideoAdCompleted(this.type);
      ConsoliAds.Instance.onRewardedVideoAdShown(this.type);
    };
    this.rewardedVideoAd.RewardedVideoAdDidClick = () => ConsoliAds.Instance.onRewardedVideoAdClicked(this.type);
    this.rewardedVideoAd.rewardedVideoAdDidClose = () =>
    {
      ConsoliAds.Instance.onAdClosed(this.type);
      this.isAdAvailable = false;
      this.isLoading = false;
    };
    this.rewardedVideoAd.LoadAd();
    this.isLoading = true;
  }

  /// <summary>
  /// Returns false without showing when no ad is loaded; sceneID is not used.
  /// </summary>
  public override bool showAd(int sceneID)
  {
    if (this.isAdAvailable)
      this.rewardedVideoAd.Show();
    return this.isAdAvailable;
  }

  public override bool IsAdAvailable(int sceneID) => this.isAdAvailable;
}
