/*
 * Turns rewarded-video results and Prime31 GooglePurchase results into saved game state, mostly
 * PlayerPrefs keys that other screens read. Video rewards branch on
 * GameConfigs2018.currentRewardDetrails and pay out through AddCoinsCallBack, which keeps the
 * running total under TotalCoins. Purchases are matched by product id and write unlock flags plus
 * the numbered Car and LevelsUnlocked keys. The static GameConfigs2018.fromPromo decides whether
 * an unlock also turns ads off, and it is cleared after every purchase. The remaining handlers
 * only log or show a toast.
 */
using UnityEngine;
using Prime31;

public class CallBAcksVideoInapps : MonoBehaviour
{
    /// <summary>
    /// A partial view grants nothing. The coins type pays only while WatchVideoPop.Instance exists,
    /// and with Menu.doublepoints set it calls GameManager.ins.Updatescore instead of paying coins.
    /// The doubled type pays even without the popup: a videoRewardCoinsToAdd of 50 adds 100. Any
    /// other reward type does nothing.
    /// </summary>
    public void VideoWatchedCallBacks(bool watchedFully = true)
    {
        if (!watchedFully)
        {
            return;
        }

        if (GameConfigs2018.currentRewardDetrails == GTARewardType.videoRewardCoins)
        {

            if (WatchVideoPop.Instance)
            {
                print("---- watch video enable");

                if (Menu.doublepoints)
                {
                    GameManager.ins.Updatescore();
                }
                else
                {
                    AddCoinsCallBack(GameConfigs2018.mee.videoRewardCoinsToAdd);
                    WatchVideoPop.Instance.gameObject.SetActive(true);
                    print(PlayerPrefs.GetInt("TotalCoins") + "video Call");
                }
            }
        }
        else if (GameConfigs2018.currentRewardDetrails == GTARewardType.videoRewardCoinsDouble)
        {

            AddCoinsCallBack(GameConfigs2018.mee.videoRewardCoinsToAdd * 2);

            if (WatchVideoPop.Instance)
            {
                WatchVideoPop.Instance.CloseMe();
            }
        }
    }

    public void InappSuccessCallBacks(GooglePurchase purchase)
    {
        bool unlockdone = false;

        // Ids are compared in order against inappIds_All[0] to [4] and then discountID, and the
        // first match wins, so reaching a later index needs inappIds_All to hold that many
        // entries. An unmatched id changes nothing except clearing fromPromo.
        if (purchase.productId == GameConfigs2018.mee.inappIds_All[0])
        {
            Debug.Log("Removed Ads.done.");
            PlayerPrefs.SetString(GameConfigs2018.NoAdsDone, "true");
        }
        //Changed here to dynamically set 
        else if (purchase.productId == GameConfigs2018.mee.inappIds_All[1])
        {

            PlayerPrefs.SetString("unlocklevels", "true");
            for (int i = 0; i < 6; i++)
            {

                PlayerPrefs.SetInt("LevelsUnlocked" + (i + 1), 1);
            }

            // The gift path only writes prefs. Any other path calls LevelSelection.mee's callback,
            // so that instance must exist then.
            if (Menu.unlocklvlfromgift)
            {
                for (int i = 0; i < 6; i++)
                {

                    PlayerPrefs.SetInt("LevelsUnlocked" + (i + 1), 1);
                }
            }
            else
            {
                LevelSelection.mee.Unlockalllevelscallback();
            }
            unlockdone = true;
        }
        else if (purchase.productId == GameConfigs2018.mee.inappIds_All[2])
        {
            PlayerPrefs.SetString(GameConfigs2018.unlockallcarsdone, "true");
            // On the lc path the keys Car1 to Car15 are written here and the flag is cleared, so
            // the next car purchase takes the other branch. Otherwise CarSelection.mee, which must
            // exist, is handed the purchase through its callback.
            if (Menu.unlockfromlc)
            {
                for (int i = 0; i < 15; i++)
                {
                    PlayerPrefs.SetInt("Car" + (i + 1), 1);
                }
                if (GameManager.ins)
                    GameManager.ins.checkunlockallbtn();
                Menu.unlockfromlc = false;
            }
            else
            {
                CarSelection.mee.Unlockallcarscallback();
            }
            unlockdone = true;
        }
        else if (purchase.productId == GameConfigs2018.mee.inappIds_All[3])
        {
            PlayerPrefs.SetString(GameConfigs2018.unlockallcarsdone, "true");
            PlayerPrefs.SetString("unlocklevels", "true");

            print("Unlock your product here");

            for (int i = 0; i < 15; i++)
            {
                PlayerPrefs.SetInt("Car" + (i + 1), 1);
            }


            for (int i = 0; i < 6; i++)
            {

                PlayerPrefs.SetInt("LevelsUnlocked" + (i + 1), 1);
            }

            unlockdone = true;

        }
        else if (purchase.productId == GameConfigs2018.mee.inappIds_All[4])
        {
            print("Unlock your product here");
            PlayerPrefs.SetString("freeResumesPurchased", "true");
            unlockdone = true;
        }
        else if (purchase.productId == GameConfigs2018.discountID)
        {
            PlayerPrefs.SetString(GameConfigs2018.unlockallcarsdone, "true");
            PlayerPrefs.SetString("unlocklevels", "true");

            print("Unlock your product here");

            for (int i = 0; i < 15; i++)
            {
                PlayerPrefs.SetInt("Car" + (i + 1), 1);
            }

            for (int i = 0; i < 6; i++)
            {

                PlayerPrefs.SetInt("LevelsUnlocked" + (i + 1), 1);
            }

            unlockdone = true;
        }


        // Every matched product except the first sets unlockdone, so those purchases also turn ads
        // off unless fromPromo is set. The first product sets the no-ads flag directly.
        if (unlockdone && !GameConfigs2018.fromPromo)
        {
            PlayerPrefs.SetString(GameConfigs2018.NoAdsDone, "true");
        }
        GameConfigs2018.fromPromo = false;
    }
    //=================banner and fs Ads event functions=======================


    public void showRotationAds_Start()
    {
        Debug.Log("showRotationAds_Start=" + GameConfigs2018.currentPageType);
        
    }

    public void showRotationAds_End()
    {
        Debug.Log("showRotationAds_End = " + GameConfigs2018.currentPageType);
        
    }
    /// <summary>
    /// A missing TotalCoins key reads as 0, so 50 coins on a fresh install saves 50, and a balance
    /// of 200 becomes 250. Non-positive amounts skip the toast but are still added, so a negative
    /// value lowers the total.
    /// </summary>
    public void AddCoinsCallBack(int addedcoins)
    {
        if (addedcoins > 0)
        {

            Zenritro_Utils2018.jarToast("Coins added... " + addedcoins);

        }
        print(PlayerPrefs.GetInt("TotalCoins"));
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + addedcoins);

    }



    public void onPlayfabLoggedIn(string playFabID)
    {
        Debug.Log("playfabID=" + playFabID);
    }


    public void onDownloadGameRewardEvent()
    {
        Debug.Log("Implement OnDownloadgame reward here..!");
        Zenritro_Utils2018.jarToast("rewarded for gamedownload..!");
    }
}
