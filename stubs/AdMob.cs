// Stand-in for the AdMob ads plug-in: there is no ad network here, so an interstitial is not shown;
// each request is counted (the example prints the count) and logged.
using UnityEngine;

public static class AdMob
{
	public static int interstitialsRequested;

	public static void showInterstitial()
	{
		interstitialsRequested++;
		Debug.Log("AdMob: interstitial requested (no ad is shown here)");
	}
}
