/*
 * Initializes Google Analytics and logs the "Main Menu" screen once per app run, on iPhone and
 * Android only; the static flag survives scene reloads.
 */
using UnityEngine;

public class MyGAv3 : MonoBehaviour {
	public GoogleAnalyticsV3 googleAnalytics;
	private static bool isLoggedScreen = false;
	void Start(){
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			if(isLoggedScreen == false){
				googleAnalytics.bundleVersion = FileManager.AppVersionCode;
					googleAnalytics.initGA();
					googleAnalytics.LogScreen("Main Menu");
					isLoggedScreen = true;
			}
		}
	}
	
	void Update () {
	
	}
}
