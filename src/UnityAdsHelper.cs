using UnityEngine.Advertisements;

/// <summary>
/// Shows a Unity Ads video when one is ready.
/// </summary>
public static class UnityAdsHelper {

	public static void ShowAd () {
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		}
	}
}
