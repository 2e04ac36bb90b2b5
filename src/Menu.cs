/*
 * Title screen: resets session flags, gives 500 starting coins when the stored total is zero, and
 * on Next either asks for a player name or goes to the Upgrade scene. Its static fields carry
 * purchase and round state to the other scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour 
{
	public GameObject title;
	public AudioClip buttonsound;
	public GameObject t1;
	public GameObject t2;
	public GameObject namepanel;
	public string playername;
	public Text nametext;
	public Text totalcoinsdisplay;
	public static bool doublepoints;
	public static bool unlockfromlc;
	public static bool unlocklvlfromgift;
	public static int currentlvl;
	/// <summary>
	/// Key under which the level-1 help screen is marked as seen.
	/// </summary>
	public static string firstvisit="firstvisit";
	void Start()
	{	
	doublepoints=false;
	GameConfigs2018.mee.showRotationAds(1,AdsPageType.menu);
		currentlvl=0;
		namepanel.SetActive(false);
		// The title elements appear one second after the scene starts.
		Invoke("Check",1);
		playername=PlayerPrefs.GetString("PlayerName");
		nametext.text=playername;
		if(PlayerPrefs.GetInt("TotalCoins")==0){
			PlayerPrefs.SetInt("TotalCoins",500);
		}
	}
	void Update()
	{
		totalcoinsdisplay.text=PlayerPrefs.GetInt("TotalCoins").ToString();
	}
	void Check()
	{
		title.SetActive(true);
		t1.SetActive(true);
		t2.SetActive(true);
	}
	public void NextPage()
	{
		PlayButtonSound();
		Invoke("Next",0.5f);
	}
	void Next()
	{
		print(playername);
		// With no stored name, the name panel opens instead of leaving the menu.
		if(playername==string.Empty)
		{
			namepanel.SetActive(true);
		}
		else
		{
			OpenUpgrade();
		}
	}
	void OpenSettings()
	{
		SceneManager.LoadScene("SettingsPage");
	}
	public void SettingsPage()
	{
		PlayButtonSound();
		Invoke("OpenSettings",0.5f);
	}
	void PlayButtonSound()
	{
		GetComponent<AudioSource>().clip=buttonsound;
		GetComponent<AudioSource>().Play();
	}
	public void Okay()
	{
		if(nametext.text!=null)
		{
			// Saves the typed name, which the round scene shows in its results and rankings.
			PlayerPrefs.SetString("PlayerName",nametext.text);
			PlayButtonSound();
			Invoke("OpenUpgrade",0.5f);
		}
	}
	void OpenUpgrade()
	{
		SceneManager.LoadScene("Upgrade");
	}
	
}
