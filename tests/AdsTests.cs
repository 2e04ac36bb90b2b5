/*
 * Checks the ads, rewarded videos and exit popup by running host commands through GameTest.Play
 * and searching the printed text, PlayerPrefs and the scene objects. Each test starts from the new
 * game that the GameTest constructor builds, so the coin total starts at 500. Some checks read or
 * set static GameConfigs2018 state directly before running the commands that depend on it, such as
 * the reward type, the cloud data dictionary and the exit popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest
{
	[Fact]
	public void EachPageShowsAnAdUntilRemoveAdsIsBought()
	{
		// One pass goes through the menu, level selection, a round, its restart screen and back to
		// the menu, so every page name below should appear in both an ad start message and an ad
		// end message.
		string said = Play("wait 1", "load LevelSelection", "click LevelSelection.ButtonActions Next", "wait 1", "click GameManager.ShowRestart", "load Menu", "click Zenritro_QuickTools.onClickThis");
		foreach (string page in new[] { "menu", "upgradeOrLevelSelection", "ingame", "lc" })
		{
			Assert.Contains("showRotationAds_Start=" + page, said);
			Assert.Contains("showRotationAds_End = " + page, said);
		}
		// Split returns one more piece than there are matches, so subtracting one counts the video
		// ads shown during the pass, and six are expected.
		Assert.Equal(6, said.Split("Unity Ads: video ad shown").Length - 1);
		// Once the remove-ads flag reads true, loading pages must print no ad message at all.
		PlayerPrefs.SetString(GameConfigs2018.NoAdsDone, "true");
		Assert.DoesNotContain("Unity Ads", Play("load Menu", "load LevelSelection"));
	}

	[Fact]
	public void AWatchedVideoPaysCoinsOnceOrTwiceAndASkippedOneNothing()
	{
		Play("wait 1");
		// A normal rewarded video adds 100 to the starting 500, giving 600, and the VideoReward
		// object stays in the scene.
		Assert.Contains("Coins added... 100", Play("click Zenritro_UnityAdsManager.ShowUnityRewardedAd"));
		Assert.Equal(600, PlayerPrefs.GetInt("TotalCoins"));
		Assert.True(GameObject.Find("VideoReward"));
		// Switching to the double reward type makes the next video add 200, giving 800, and
		// VideoReward is then gone.
		GameConfigs2018.currentRewardDetrails = GTARewardType.videoRewardCoinsDouble;
		Play("click Zenritro_UnityAdsManager.ShowUnityRewardedAd");
		Assert.Equal(800, PlayerPrefs.GetInt("TotalCoins"));
		Assert.False(GameObject.Find("VideoReward"));
		// Passing false to onVideoRewarded, which the test treats as a skipped video, leaves the
		// total at 800.
		GameConfigs2018.mee.onVideoRewarded(false);
		Assert.Equal(800, PlayerPrefs.GetInt("TotalCoins"));
	}

	[Fact]
	public void TheExitPopupAsksToQuitShowsMoreGamesAndOpensTheirLinks()
	{
		// Escape on the first scene opens the popup in its quit form, with Yes, No and two images
		// named after the exit files.
		Play("wait 1", "key Escape");
		Assert.Equal("Do you want to Quit?", Find<Text>("Headline").text);
		Assert.True(GameObject.Find("Yes") && GameObject.Find("No"));
		Assert.Equal("exit1.png", Find<Image>("Image1").sprite.name);
		Assert.Equal("exit2.png", Find<Image>("Image2").sprite.name);
		// Each image button prints an OpenURL line for its own store link, so the two links are
		// checked one at a time.
		Assert.Contains("OpenURL: market://details?id=com.example.derbytwo", Play("click ExitNewUI.OnClickImg1"));
		Assert.Contains("OpenURL: market://details?id=com.example.stuntcars", Play("click ExitNewUI.goto2"));
		// No closes the popup, and two Escape presses in a row leave Landscape absent again.
		Play("click ExitNewUI.OnNoClick");
		Assert.False(GameObject.Find("Landscape"));
		Play("key Escape", "key Escape");
		Assert.False(GameObject.Find("Landscape"));
		// ONorOff with true shows the same popup as a more-games list, with Close in place of Yes
		// and No.
		Play("click ExitNewUI.ONorOff true");
		Assert.Equal("More games", Find<Text>("Headline").text);
		Assert.True(GameObject.Find("Close"));
		Assert.False(GameObject.Find("Yes") || GameObject.Find("No"));
		Assert.Contains("Application.Quit", Play("key Escape", "key Escape", "click ExitNewUI.OnYesClick"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void AnExitImageThatCannotBeReadIsLeftOut()
	{
		Play("wait 1");
		ExitNewUI exit = GameConfigs2018.mee.exitNewUI;
		// Entries are separated by semicolons, and the name, image path and link inside each entry
		// by commas; the first image path cannot be read.
		GameConfigs2018.finalDataDictionary["exitimages"] = "Gone,CloudData/gone.png,market://gone;Derby Two,CloudData/exit1.png,market://derbytwo";
		exit.loadAllExitImages();
		// The images load over frames, so a short wait is needed before the failure message is
		// printed.
		Assert.Contains("Not Loaded..CloudData/gone.png", Play("wait 0.1"));
		// The count stays at four, and no entry carries the link of the image that failed to load.
		Assert.Equal(4, exit.allExitImagesAndlinks.Count);
		Assert.DoesNotContain(exit.allExitImagesAndlinks, e => e.myLink == "market://gone");
	}

	[Fact]
	public void WithoutCloudDataThePopupStillAsksToQuit()
	{
		Scenes.NewGame();
		// The cloud URL is changed after NewGame and before any frame runs, so the first load
		// fails and prints its message.
		GameConfigs2018.mee.cloudDataUrl = "CloudData/none.txt";
		Assert.Contains("Cloud data not loaded..", Play("wait 1", "key Escape"));
		// After the failed load, exitimages holds the string false and no exit entries exist, yet
		// Escape still opens the quit form.
		Assert.Equal("false", GameConfigs2018.finalDataDictionary["exitimages"]);
		Assert.Empty(GameConfigs2018.mee.exitNewUI.allExitImagesAndlinks);
		Assert.Equal("Do you want to Quit?", Find<Text>("Headline").text);
	}
}
