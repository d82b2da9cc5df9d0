/*
 * Wraps the AdmobAd singleton: Start initialises it, and the menu sends PreloadInterstitial, then
 * ShowInterstitial, by message.
 */
using UnityEngine;

[System.Serializable]
public class Advertisement : MonoBehaviour {

	public void  Start (){
		AdmobAd.Instance().Init("YOUR_ADMOB_PUBLISHER_ID");
	}
	
	public void  PreloadInterstitial (){
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	public void  ShowInterstitial (){
		AdmobAd.Instance().ShowInterstitialAd();
	}
}
