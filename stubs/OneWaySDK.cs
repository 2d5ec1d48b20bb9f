// Stand-in for the OneWay ad SDK: no ad is shown; a placement plays out at once as a watched ad
// would, raising the SDK's events.
using System;

/// <summary>
/// The ad service: init makes it ready; each shown placement starts, finishes "COMPLETED" and is
/// ready again; before init a show raises the error event instead.
/// </summary>
public class OneWaySDK
{
    private static bool _IsInit;

    public static event Action<string> onOneWaySDKReadyEvent;
    public static event Action<string> onOneWaySDKDidStartEvent;
    public static event Action<string, string> onOneWaySDKDidFinishEvent;
    public static event Action<string, string> onOneWaySDKDidErrorEvent;

    public static void init(string publishId, string token, bool testMode)
    {
        _IsInit = true;
        onOneWaySDKReadyEvent?.Invoke("");
    }

    public static void showPlacementID(string placementId)
    {
        if (!_IsInit)
        {
            onOneWaySDKDidErrorEvent?.Invoke("NOT_INITIALIZED", "init has not been called");
            return;
        }
        onOneWaySDKDidStartEvent?.Invoke(placementId);
        onOneWaySDKDidFinishEvent?.Invoke(placementId, "COMPLETED");
        onOneWaySDKReadyEvent?.Invoke(placementId);
    }
}
