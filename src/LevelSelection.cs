/*
 * Lets the player browse six arenas, shows each one's lock state and coin price, and on Next
 * either loads the "Level N" scene or buys the arena with coins. Unlock flags live in PlayerPrefs
 * under "LevelsUnlocked" plus the level number; they are seeded once, and the "unlocklevels" flag
 * opens every arena. The static levelselected is what the round scene reads to pick its computer
 * cars.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour 
{		
	/// <summary>
	/// Coin price and first-run lock flag per arena, by level-1; only arena 1 is free and open.
	/// </summary>
	int[] rates=new int[]{0,6000,10000,15000,25000,28000};
	int[] locks=new int[]{1,0,0,0,0,0};
	public static LevelSelection mee;
	public static int levelselected=1;
	public AudioClip buttonsound;	
	public Image limg;
	public Sprite[] levelimages;
	public Text leveltext;
	public Sprite unselect;
	public Sprite select;
	public int level=1;	
	public Text lockedtext;
	public Text totalcoinstext;
	public int totcoins;	
	public GameObject lockimg;
	public GameObject unlockalllevelsbtn;
	public GameObject ratetext;
	void Start()
	{
		GameConfigs2018.mee.showRotationAds(1,AdsPageType.upgradeOrLevelSelection);
		mee=this;
		// The "gg" key makes the lock seeding happen only on the first run.
		if(PlayerPrefs.GetInt("gg")<=0)
		{
			for(int i=0;i<locks.Length;i++)
			{
				PlayerPrefs.SetInt("LevelsUnlocked"+(i+1),locks[i]);
			}
			PlayerPrefs.SetInt("gg",1);
		}
		totcoins=PlayerPrefs.GetInt("TotalCoins");
		
		totalcoinstext.text=totcoins.ToString();
		level=levelselected;
		leveltext.text="Derby Arena #"+levelselected.ToString();
		limg.sprite=levelimages[levelselected-1];
		CheckLevelPosition();
	}
	void Update()
	{
		totcoins=PlayerPrefs.GetInt("TotalCoins");
		totalcoinstext.text=totcoins.ToString();
	}
	void CheckLevelPosition()
	{
		if(PlayerPrefs.GetString("unlocklevels")=="true")
		{
			unlockalllevelsbtn.gameObject.SetActive(false);
			for(int i=0;i<locks.Length;i++)
			{
				PlayerPrefs.SetInt("LevelsUnlocked"+(i+1),1);
			}
		}
		print(PlayerPrefs.GetInt("LevelsUnlocked"+2)+"Levels");
		// Example: arena 3 while locked shows "$10000".
		if(PlayerPrefs.GetInt("LevelsUnlocked"+level)==0)
		{
			lockimg.SetActive(true);
			lockedtext.text="Locked";
			print("locked");
			unlockalllevelsbtn.gameObject.SetActive(true);
			ratetext.SetActive(true);
			ratetext.GetComponent<Text>().text="$"+rates[level-1].ToString();
		}
		else
		{
			lockimg.SetActive(false);
			lockedtext.text=string.Empty;
			print("unlocked");
			ratetext.SetActive(false);
		}
	}
	public void Right()
	{
		// Keeps level between 1 and 6, matching the six entries in rates and locks.
		if(level<6){
			level=level+1;
			limg.sprite=levelimages[level-1];
			leveltext.text="Derby Arena #"+level.ToString();
		}
		CheckLevelPosition();		
	}
	public void Left()
	{
		if(level>1)
		{
			level=level-1;
			limg.sprite=levelimages[level-1];
			leveltext.text="Derby Arena #"+level.ToString();
		}
		CheckLevelPosition();		
	}
	public void ButtonActions(string name1)
	{
		PlayButtonSound();
		if(name1=="Moregames")
		{
			Application.OpenURL("market://search?q=pub:Example Studio");
		}
		if(name1=="Next")
		{
			Invoke("NextPage",0.5f);		
		}
		if(name1=="Back")
		{
			Invoke("PreviousPage",0.5f);
		}
		if(name1=="Unlockall")
		{
			Menu.unlocklvlfromgift=false;
			Zenritro_IABManager.mee.BUY(1);
		}
	}
	void NextPage()
	{
		// Set before the check so the round scene uses this arena even after buying it here.
		levelselected=level;
		if(PlayerPrefs.GetInt("LevelsUnlocked"+levelselected)==1)
		{
			string nextlevel="Level "+level.ToString();
			Application.LoadLevel(nextlevel);
			print("nextpage");
		}
		else
		{
			// Buying only unlocks and deducts coins; a second Next loads the arena.
			if(totcoins>=rates[level-1])
			{
				PlayerPrefs.SetInt("LevelsUnlocked"+levelselected,1);
				PlayerPrefs.SetInt("TotalCoins",(totcoins-rates[level-1]));
				totcoins=PlayerPrefs.GetInt("TotalCoins");
				totalcoinstext.text=totcoins.ToString();
				CheckLevelPosition();
			}
			print("dont open");
		}
	}
	void PlayButtonSound()
	{
		GetComponent<AudioSource>().clip=buttonsound;
		GetComponent<AudioSource>().Play();
	}
	void PreviousPage()
	{
		Application.LoadLevel("Upgrade");
	}
	public void Unlockalllevelscallback()
	{
		// Writes every flag, sets "unlocklevels" so CheckLevelPosition hides the button, and
		// refreshes the display.
		for(int i=0;i<locks.Length;i++)
		{
			PlayerPrefs.SetInt("LevelsUnlocked"+(i+1),1);
			PlayerPrefs.SetString("unlocklevels","true");
			CheckLevelPosition();
		}
	}
}
