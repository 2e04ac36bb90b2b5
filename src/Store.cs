/*
 * Store screen whose four buttons each start one purchase. Price labels come from PlayerPrefs
 * keyed by each in-app id, showing "buy" when none is stored. Update disables the buttons for
 * purchases already marked done.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour {
	public static Store mee;
	public AudioClip buttonsound;
	public Text coinstext;
	public Text[] priceTexts;
	public Button[] Storeicons;
	void Start ()
	{
		mee=this;
		coinstext.text=PlayerPrefs.GetInt("TotalCoins").ToString();
		for (int i=0;i<priceTexts.Length;i++) {
			// GameConfigs2018.mee.inappIds_All needs at least as many ids as there are price
			// labels.
			priceTexts[i].text=PlayerPrefs.GetString (GameConfigs2018.mee.inappIds_All[i],"buy");
		}
	}
	
	// Update is called once per frame
	void Update () {
		checkbuttonactive();
	}
	public void StoreActions(int item)
	{
		PlayButtonSound();
		if(item==0)
		{
			Zenritro_IABManager.mee.BUY(0);
		}
		if(item==1)
		{
			// Marks a level unlock as coming from the store, unlike the level screen's button,
			// which clears this flag.
			Menu.unlocklvlfromgift=true;
			Zenritro_IABManager.mee.BUY(1);
		}
		if(item==2)
		{
			Menu.unlockfromlc=true;
			Zenritro_IABManager.mee.BUY(2);
		}
		if(item==3)
		{
			Zenritro_IABManager.mee.BUY(3);
		}
		print("buy"+item);
	}
	public void ButtonActions(string name1)
	{
		PlayButtonSound();		
		if(name1=="Back")
		{
			Invoke("PreviousPage",0.5f);
		}
		if(name1=="Moregames")
		{
			Application.OpenURL("market://search?q=pub:Example Studio");
		}
	}
	void PreviousPage()
	{
		Application.LoadLevel("Upgrade");
	}
	void PlayButtonSound()
	{
		GetComponent<AudioSource>().clip=buttonsound;
		GetComponent<AudioSource>().Play();
	}
	void checkbuttonactive()
	{
		if(PlayerPrefs.GetString (GameConfigs2018.NoAdsDone)=="true")
		{
			Storeicons[0].interactable=false;
		}
		if(PlayerPrefs.GetString (GameConfigs2018.unlockallcarsdone)=="true")
		{
			Storeicons[2].interactable=false;
		}
		if(PlayerPrefs.GetString ("unlocklevels")=="true")
		{
			Storeicons[1].interactable=false;
		}
		// When both levels and cars are unlocked, buttons 1 to 3 are disabled together; this check
		// repeats every frame.
		if(PlayerPrefs.GetString ("unlocklevels")=="true" && PlayerPrefs.GetString (GameConfigs2018.unlockallcarsdone)=="true")
		{
			Storeicons[1].interactable=false;
			Storeicons[2].interactable=false;
			Storeicons[3].interactable=false;
		}
	}
}
