/// <summary>
/// Forwards every AdNetwork operation to static CAWrapper calls, passing sceneID through, and adds
/// a call that sends stats on pause for a device ID.
/// </summary>
public class CARewardedVideo : AdNetwork
{
  public override void initialize(
    string gameObjectName,
    string uniqueDeviceID)
  {
    // Init runs only when the wrapper is not yet initialized, so several instances end up sharing
    // one initialization.
    if (CAWrapper.checkInitialized())
      return;
    CAWrapper.init(this.appKey, gameObjectName, uniqueDeviceID);
  }

  public override bool showAd(int sceneID) => CAWrapper.showRewardedVideo(sceneID);

  public override bool IsAdAvailable(int sceneID) => CAWrapper.isRewardedVideoAvailable(sceneID);

  public override void requestAd(int sceneID)
  {
    CALogManager.Instance.Log("CARewardedVideo: requestAd called");
    CAWrapper.requestRewardedVideo(sceneID);
  }

  public void sendStatsOnPause(string deviceID) => CAWrapper.sendStatsOnPause(deviceID);
}
