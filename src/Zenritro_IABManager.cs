/*
 * Starts in-app purchases by index into GameConfigs2018's product ids and routes the billing
 * events it subscribes to in Awake. A success goes to CallBAcksVideoInapps on the same object; a
 * failure is logged and shown as a toast.
 */
using UnityEngine;
using Prime31;

public class Zenritro_IABManager : MonoBehaviour
{
    public static Zenritro_IABManager mee;

    void Awake()
    {
        mee = this;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent += purchaseFailed;
    }

    public void BUY(int i)
    {
        Debug.Log("BUY=" + GameConfigs2018.mee.inappIds_All[i]);
        GoogleIAB.purchaseProduct(GameConfigs2018.mee.inappIds_All[i]);
    }

    void purchaseSucceeded(GooglePurchase purchase)
    {
        GetComponent<CallBAcksVideoInapps>().InappSuccessCallBacks(purchase);
    }

    void purchaseFailed(string error, int response)
    {
        Debug.Log("purchaseFailed=" + error + " response=" + response);
        Zenritro_Utils2018.jarToast("Purchase failed..!");
    }
}
