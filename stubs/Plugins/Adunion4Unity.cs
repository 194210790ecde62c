// Stand-in for the Adunion4Unity ad SDK: each call prints one line and shows nothing.
using System;

public class Adunion4Unity
{
	public static readonly Adunion4Unity Instance = new Adunion4Unity();

	public void showInterstitialAd(string point) { Console.WriteLine("Adunion4Unity showInterstitialAd " + point); }
	public void showBannerAd(int pos) { Console.WriteLine("Adunion4Unity showBannerAd " + pos); }
	public void closeBannerAd() { Console.WriteLine("Adunion4Unity closeBannerAd"); }
	public void linkTo(string what) { Console.WriteLine("Adunion4Unity linkTo " + what); }
}
