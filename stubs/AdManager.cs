// Stand-in for the ad service: shows no ad, only says that one was asked for.
public static class AdManager {
	public static void showAdMobAd() {
		UnityEngine.Engine.Log("ad asked for");
	}
}
