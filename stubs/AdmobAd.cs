// Stand-in for the AdMob plug-in: serves no ad, only prints that an interstitial was requested.
using System;

public class AdmobAd
{
	static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void LoadInterstitialAd()
	{
		Console.WriteLine("Ad: interstitial requested");
	}
}
