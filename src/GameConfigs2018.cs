/*
 * Holds the game's settings on its object and starts the services. Awake publishes the instance as
 * mee. Start starts Unity Ads and local notifications and runs a coroutine that reads the cloud
 * data file as key=value lines into finalDataDictionary, then has the exit popup load its images
 * whether or not the read worked. showRotationAds records the page and, unless no-ads is stored,
 * plays a rewarded video between two SendMessage calls; onVideoRewarded hands the result to
 * CallBAcksVideoInapps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's settings and services, on the persistent object: product ids, the video reward, the
/// cloud data for the exit popup, and the page ads. At start it starts the ads, the local
/// notifications and the cloud data.
/// </summary>
public class GameConfigs2018 : MonoBehaviour
{
    public static GameConfigs2018 mee;

    public int videoRewardCoinsToAdd;
    public string[] inappIds_All;
    public string cloudDataUrl;
    public ExitNewUI exitNewUI;

    public static string NoAdsDone = "NoAdsDone";
    public static string unlockallcarsdone = "unlockallcarsdone";
    public static string discountID = "com.example.derby.discount";
    public static bool fromPromo;
    public static GTARewardType currentRewardDetrails;
    public static AdsPageType currentPageType;
    public static bool isLandScapeGame = true;
    /// <summary>
    /// This starts with exitimages set to "false", which stays when the cloud file fails to load or
    /// holds no such key.
    /// </summary>
    public static Dictionary<string, string> finalDataDictionary = new Dictionary<string, string> { { "exitimages", "false" } };
    public static string[] SetsSeps = new string[] { ";" };
    public static string[] Seps = new string[] { "," };
    public static float adshowenAt;
    public static bool isTester;

    void Awake()
    {
        mee = this;
    }

    void Start()
    {
        Zenritro_UnityAdsManager.loadUnityads();
        Zenritro_Utils2018.StartLocalNotifications();
        StartCoroutine(LoadCloudData());
    }

    IEnumerator LoadCloudData()
    {
        WWW ww = new WWW(cloudDataUrl);
        yield return ww;

        if (ww.error == null)
        {
            foreach (string line in ww.text.Split('\n'))
            {
                // Each line splits at its first '=' only, so "a=b=c" stores key a with value b=c.
                // Lines without '=' are skipped, and a repeated key keeps its last value.
                string[] keyValue = line.Trim().Split(new char[] { '=' }, 2);
                if (keyValue.Length == 2)
                {
                    finalDataDictionary[keyValue[0]] = keyValue[1];
                }
            }
        }
        else
        {
            Debug.Log("Cloud data not loaded.. reson=" + ww.error);
        }
        exitNewUI.loadAllExitImages();
    }

    public void showRotationAds(int levelNo, AdsPageType page, bool showFullScreen = true)
    {
        currentPageType = page;
        Debug.Log("showRotationAds levelNo=" + levelNo + " page=" + page + " showFullScreen=" + showFullScreen);

        // Only the exact string "true" under NoAdsDone stops the ad; currentPageType is recorded
        // either way.
        if (PlayerPrefs.GetString(NoAdsDone) == "true")
        {
            return;
        }
        SendMessage("showRotationAds_Start");
        Zenritro_UnityAdsManager.ShowUnityRewardedAd("video");
        SendMessage("showRotationAds_End");
    }

    public void onVideoRewarded(bool watchedFully)
    {
        GetComponent<CallBAcksVideoInapps>().VideoWatchedCallBacks(watchedFully);
    }
}
