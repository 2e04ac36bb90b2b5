/*
 * Static helpers that call Java methods on one Android MainActivity class through Unity's
 * AndroidJavaClass. They cover toasts, installed-app checks, local notifications, promo codes and
 * a JNI thread test.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class Zenritro_Utils2018 : MonoBehaviour
{
    public static string[] localNotifList = { "Your derby car is waiting for you in ", "Free coins are waiting for you in ", "Come back and smash more cars in " };

    // Use this for initialization
    void Start()
    {
        
    }

	public static string gameName = "Game 2018";  

    /// <summary>
    /// The toast appears on the device when fortester is false, or when it is true and
    /// GameConfigs2018.isTester is set. The message is logged either way.
    /// </summary>
    public static void jarToast(string msgg,bool fortester = false,bool noEditorAlert=false)
	{
        if (!fortester)
        {
            jarclass("showUnityMsg", msgg);

        }else if(GameConfigs2018.isTester)
        {
            jarclass("showUnityMsg", msgg);

        }
        Debug.Log("jartoast=" + msgg);
		

	}
	
	public static void jarclass(string method,string msgg)
	{
		
		
		
		AndroidJavaClass jc = new AndroidJavaClass ("com.example.passmsg.MainActivity");
		jc.CallStatic(method,msgg);
		
		
		
		Debug.Log("JarClass Method="+method+" LogMsg="+msgg);
	}


    public static bool isGameInstalled( string gamePackageID)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.example.passmsg.MainActivity");

        // The Java side returns a string, and only exactly "true" counts as installed.
        string isIn = jc.CallStatic<string>("isInstalled",gamePackageID);

        if(isIn == "true")
            return true;


        return false;
    }

    static void createLocalNotif(string message, string Titlee, long timeInMSecs)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.example.passmsg.MainActivity");

        jc.CallStatic("createLocalNotification", message, Titlee, timeInMSecs);
    }


    public static void StartLocalNotifications()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.example.passmsg.MainActivity");
        string localNotifValues = jc.CallStatic<string>("getLocalNotifValues");

        // get coins from local notify.

        if (localNotifValues != null && localNotifValues.Length > 1)
        {
            // The first run of digits is taken as the coin count, so "You won 50 coins" gives 50.
            // With no digits, Match.Value is empty, TryParse fails, coins stays 0 and nothing is
            // added.
            int coins = 0;

            Int32.TryParse(Regex.Match(localNotifValues, @"\d+").Value,out coins);

            if (coins > 0)
            {
                Debug.Log("coins#######" + coins);

                // SendMessage goes to GameConfigs2018.mee's GameObject and reaches any component
                // there that has an AddCoinsCallBack method.
                GameConfigs2018.mee.SendMessage("AddCoinsCallBack", coins);

            }
        }


        // Cancelling runs before scheduling so that earlier schedules do not pile up. Three
        // notifications with random messages are then created at 86400000, 172800000 and 259200000
        // ms, which are one, two and three days.
        jc.CallStatic("CancleAllLocalNotifs");

        createLocalNotif(localNotifList[UnityEngine.Random.Range(0, localNotifList.Length)] + gameName, gameName, 86400000);
        createLocalNotif(localNotifList[UnityEngine.Random.Range(0, localNotifList.Length)] + gameName, gameName, 172800000);
        createLocalNotif(localNotifList[UnityEngine.Random.Range(0, localNotifList.Length)] + gameName, gameName, 259200000);
    }

    
    public string LocalIPAddress()
    {
        string localIP = string.Empty;

        return localIP;
    }

    public static void ShowEditorAlert(string msg)
    {
        

    }

	public static string promoCode1 = "happy_2";
	public static string promoCode2 = "levels_4";
	public static string promoCode3 = "bribevia393_3";

	public static void usePromoCode(string message)
	{
		Debug.Log ("-->> promo is="+promoCode1 );
		
		
		AndroidJavaClass jc = new AndroidJavaClass ("com.example.passmsg.MainActivity");
		jc.CallStatic ("showPromoCode", message, "xyzzyx");
		
	}

    public static void StartBelowWithTread()
    {
        System.Threading.Thread thread = new System.Threading.Thread(ListenThread);
        // A foreground thread keeps the process from exiting until the thread finishes.
        thread.IsBackground = false;

        thread.Start();

    }


    public static void ListenThread()
    {
        // A thread not created by Unity must attach to the JVM before any Java call and detach
        // before it ends.
        AndroidJNI.AttachCurrentThread();
    
    
    AndroidJavaObject o = new AndroidJavaObject("java.lang.String", "some_string");
            int hash = o.Call<int>("hashCode");
        Debug.Log(hash);
    AndroidJNI.DetachCurrentThread();
    }
}
