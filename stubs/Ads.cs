// Stand-in for the game's ad service (an ad-network plug-in): prints "[ads] ..." for what it is asked to do instead of showing ads.
using System;
using UnityEngine;

public class Ads : MonoBehaviour
{
	public void RequestInterstitial () => Console.WriteLine ("[ads] request interstitial");
	public void ShowInterstitial () => Console.WriteLine ("[ads] show interstitial");
	public void ShowBanner (bool show) => Console.WriteLine (show ? "[ads] show banner" : "[ads] hide banner");
}
