// Stand-in for the StartApp ad SDK's wrapper (not the SDK): no ad network, each call writes a line.
using UnityEngine;

public static class StartAppWrapper {
	public static void loadAd() => Debug.Log("StartApp: ad loaded");
	public static void showAd() => Debug.Log("StartApp: ad shown");
}
