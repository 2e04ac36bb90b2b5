/*
 * Requests rotation ads for a page type and starts a login through the Facebook Unity SDK. Pages
 * of type menu request an ad as soon as they start.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using UnityEngine;
using Facebook.Unity;

public class Zenritro_QuickTools : MonoBehaviour
{
    public static int dummyLevelNumber = 0;
    bool loginToFB = false;

    public AdsPageType thisPageType = AdsPageType.menu;

    // Use this for initialization
    void Start()
    {
        if (thisPageType == AdsPageType.menu)
        {
            onClickThis();
        }
    }

    public void onClickThis()
    {
        GameConfigs2018.mee.showRotationAds(dummyLevelNumber, thisPageType, false);
        // dummyLevelNumber is static, so every instance shares it. Each lc click sends the current
        // value and then increments it, giving 0, 1, 2 on successive clicks.
        if (thisPageType == AdsPageType.lc)
        {
            dummyLevelNumber++;
        }
    }
	
	//Test FB

	public void FBLogindummy()
	{
		
		FB.LogInWithReadPermissions();
		

		

	}
	
	
	public void FBLogin()
	{
		Debug.Log ("--- loginToFB="+loginToFB);
		// Nothing here starts initialization. Without it, the call only sets loginToFB and shows a
		// toast.
		if(!FB.IsInitialized)
		{
			loginToFB = true;

			Debug.LogError("------------------- FB Init call");
			Zenritro_Utils2018.jarToast ("Facebook not initialized");

		} else{
		
                
			FB.LogInWithReadPermissions (new List<string> { "public_profile", "email", "user_friends" }, HandleFBLoginResult);
		}
	}
	
	
	protected void HandleFBLoginResult (IResult result)
	{
		
		Debug.Log ("*************** HandleFBLoginResult="+result);

		
		if (!string.IsNullOrEmpty (result.Error)) {

			Zenritro_Utils2018.jarToast("FB Error..!");

			Debug.Log ("--- HideNow call 4444444");

			loginToFB = false;

		} else if (result.Cancelled) {

			Debug.Log ("Cancelled in FB");

		} else {

			Debug.Log("Logged in FB Done");
		}

	}
}
