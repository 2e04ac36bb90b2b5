/*
 * Settings screen that toggles game sound through AudioListener.volume and links to other scenes.
 * The static soundenabled keeps its value across scene loads in one session but is not written to
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPage : MonoBehaviour 
{
	public AudioClip buttonsound;
	public Text coinstext;
	public Text soundtext;
public Text totalcoinsdisplay;
	public static bool soundenabled=true;
	void Start()
	{
		coinstext.text=PlayerPrefs.GetInt("TotalCoins").ToString();
		CheckSound();
	}
	void Update()
	{
totalcoinsdisplay.text=PlayerPrefs.GetInt("TotalCoins").ToString();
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
		if(name1=="Sound")
		{
			// Flips the flag, then CheckSound applies the volume and label.
			soundenabled=!soundenabled;
			CheckSound();
		}
		if(name1=="Upgrade")
		{
			Invoke("Upgrade",0.5f);
		}
	}
	void Upgrade()
	{
		Application.LoadLevel("Upgrade");
	}
	void PreviousPage()
	{
		Application.LoadLevel("Menu");
	}
	void PlayButtonSound()
	{
		GetComponent<AudioSource>().clip=buttonsound;
		GetComponent<AudioSource>().Play();
	}
	void CheckSound()
	{
		if(!soundenabled)
		{
			AudioListener.volume=0;
			soundtext.text="Sound Off";
		}
		if(soundenabled)
		{
			AudioListener.volume=1;
			soundtext.text="Sound On";
		}
	}
}
