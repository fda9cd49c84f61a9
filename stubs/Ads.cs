// Stand-in for the ad service, not an ad network: an ad request is logged and no ad is shown.
using UnityEngine;

public enum AdsPageType { upgradeOrLevelSelection }

public class Btm_AdmobManager
{
	public static AdsPageType needAutoInterstitial;
}

public class GameConfigs2018
{
	public static GameConfigs2018 mee = new GameConfigs2018();

	public void showRotationAds(int _level, AdsPageType _page, bool _flag)
	{
		Debug.Log("Ads: request on " + _page + " for level " + _level + "; no ad shown");
	}
}
