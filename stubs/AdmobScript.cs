// Stand-in for AdmobScript, the AdMob ad service, which is not rebuilt: it only prints what a
// player would see.
using UnityEngine;

public class AdmobScript
{
	public static AdmobScript instance = new AdmobScript();

	public static void BannerTL() => Engine.Show("banner shown");
	public static void Hidee() => Engine.Show("banner hidden");
	public void showInterstitial() => Engine.Show("interstitial ad shown");
}
