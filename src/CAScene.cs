/*
 * Serializable ad setup for one scene type, grouping its four ad format settings.
 */
using System;

[Serializable]
public class CAScene
{
  public SceneTypes sceneType;
  public CAInterstitialAndVideoSettings interstitialAndVideo;
  public CARewardedVideoSettings rewardedVideo;
  public CANativeAdSettings native;
  public CABannerSettings banner;
}
