/// <summary>
/// Lazily created single instance that starts IronSource once with an app key. startSupersonic
/// reports app start, turns on client-side callbacks, validates the integration, sets the device ID
/// as user ID and then calls init.
/// </summary>
internal class CASupersonicManager
{
  private bool IsStarted;
  private bool isInitialized;
  private static CASupersonicManager _instance;

  private CASupersonicManager()
  {
  }

  public static CASupersonicManager Instance
  {
    get
    {
      if (CASupersonicManager._instance == null)
        CASupersonicManager._instance = new CASupersonicManager();
      return CASupersonicManager._instance;
    }
  }

  public void startSupersonic(string appKey)
  {
    if (this.IsStarted)
      return;
    // The flag is set before the SDK calls, so if one of them throws, later calls still return
    // early and start is never retried.
    this.IsStarted = true;
    IronSource.Agent.reportAppStarted();
    IronSourceConfig.Instance.setClientSideCallbacks(true);
    IronSource.Agent.validateIntegration();
    IronSource.Agent.setUserId(UnityEngine.SystemInfo.deviceUniqueIdentifier);
    IronSource.Agent.init(appKey);
  }
}
