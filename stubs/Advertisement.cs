// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt: it only
// prints what a player would see.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
			Engine.Show("ads initialised");
		}

		public static bool IsReady() => initialized;
		public static void Show() => Engine.Show("video ad shown");
	}
}
