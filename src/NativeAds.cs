using UnityEngine;

public class NativeAds {

	/// <summary>
	/// These match Android's Gravity constants, 0x50 for bottom and 0x30 for top, so they are sent
	/// as 80 and 48.
	/// </summary>
	public enum GRAVITY{
		GRAVITY_BOTTOM	=0x00000050,
		GRAVITY_TOP		=0x00000030
	}

	static NativeAds _instance;

	public static NativeAds Instance(){
		if(_instance == null){
			_instance = new NativeAds();
		}
		return _instance;
	}

	//loads the populated ad's content into the native ad view that MoPubAds.initNativeAd set up
	public void LoadAdContent(){
		if (Application.platform == RuntimePlatform.Android) {
			GooglePlugin.pluginObject.Call ("LoadAdContent");
		}
	}
}
