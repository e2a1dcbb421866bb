// Stand-in for a rewarded-video ad service, which the game's code names no package for and which is
// not rebuilt: every ad plays to its end at once, and a line on the console says so.
using System;
using UnityEngine;

public static class RewardedAds
{
	// done(true): the ad was watched to its end.
	public static void Show(string placement, Action<bool> done)
	{
		Engine.output.WriteLine("ad " + placement + ": watched to its end");
		done(true);
	}
}
