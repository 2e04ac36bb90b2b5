/*
 * Walks the menu flow through host commands: the first start, the name prompt, the settings page
 * and the object that outlives scene loads. Each assertion reads PlayerPrefs, the current scene
 * name or a named UI object right after the commands that change it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstStartAsksForANameThenPlayGoesToTheGarage()
	{
		// A new game shows 500 coins in the show dump and stores the same value in PlayerPrefs.
		Assert.Contains("Coins: \"500\"", Play("wait 2", "show"));
		Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
		// With no saved name, NextPage opens NamePanel; Okay saves the typed name and moves on to
		// Upgrade, and a later NextPage goes straight there.
		Play("click Menu.NextPage", "wait 1");
		Assert.True(GameObject.Find("NamePanel"));
		Play("type Name Bob", "click Menu.Okay", "wait 1");
		Assert.Equal("Bob", PlayerPrefs.GetString("PlayerName"));
		Assert.Equal("Upgrade", Engine.scene);
		Play("load Menu", "click Menu.NextPage", "wait 1");
		Assert.Equal("Upgrade", Engine.scene);
	}

	[Fact]
	public void SettingsTurnsTheSoundOffAndOnAndLeads()
	{
		// Sound toggles both its label and AudioListener.volume between 1 and 0, and each toggle
		// is checked after a single click.
		Play("click Menu.SettingsPage", "wait 1");
		Assert.Equal("Sound On", Find<Text>("Sound").text);
		Play("click SettingsPage.ButtonActions Sound");
		Assert.Equal("Sound Off", Find<Text>("Sound").text);
		Assert.Equal(0, AudioListener.volume);
		Play("click SettingsPage.ButtonActions Sound");
		Assert.Equal(1, AudioListener.volume);
		Assert.Contains("OpenURL: market://", Play("click SettingsPage.ButtonActions Moregames"));
		Play("click SettingsPage.ButtonActions Upgrade", "wait 1");
		Assert.Equal("Upgrade", Engine.scene);
		Play("load SettingsPage", "click SettingsPage.ButtonActions Back", "wait 1");
		Assert.Equal("Menu", Engine.scene);
	}

	[Fact]
	public void ThePersistentObjectOutlivesEverySceneLoad()
	{
		// Both objects are taken before leaving, so the later checks show that the instance and
		// its ad, purchase and callback parts survive while the Menu object is destroyed.
		GameConfigs2018 configs = GameConfigs2018.mee;
		GameObject menu = GameObject.Find("Menu");
		Play("click Menu.SettingsPage", "wait 1", "load Store", "load LevelSelection");
		Assert.True(configs && configs.GetComponent<CallBAcksVideoInapps>() && Zenritro_IABManager.mee && Zenritro_UnityAdsManager.mee);
		Assert.Same(configs, GameConfigs2018.mee);
		Assert.False(menu);
	}
}
