/*
 * Checks arena selection, buying locked arenas with coins, and in-app purchases made through the
 * store, level selection and the IAB manager. Arena unlocks are read back from the PlayerPrefs
 * keys LevelsUnlocked1 to LevelsUnlocked6 through Open, and car unlocks from Car1 to Car15.
 * Purchases fail unless GoogleIAB.testPays is set, so the unpaid and paid paths are tested
 * separately.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
	/// <summary>
	/// An arena counts as open only when its key holds exactly 1; a key that was never set reads 0.
	/// </summary>
	static bool Open(int arena) => PlayerPrefs.GetInt("LevelsUnlocked" + arena) == 1;

	[Fact]
	public void LevelSelectionShowsEachArenaWithinOneToSix()
	{
		Play("load LevelSelection");
		Assert.True(Open(1));
		// Range(2, 5) covers arenas 2 to 6, and all of them are locked in a new game.
		Assert.DoesNotContain(Enumerable.Range(2, 5), Open);
		Play("click LevelSelection.Right");
		Assert.Equal("Derby Arena #2", Find<Text>("Arena").text);
		Assert.Equal("Arena 2", Find<Image>("ArenaPicture").sprite.name);
		Assert.Equal("Locked", Find<Text>("Locked").text);
		Assert.Equal("$6000", Find<Text>("Price").text);
		// From arena 2, five Right clicks go one past 6 and six Left clicks go one past 1, so the
		// label is checked staying at each end of the range.
		for (int i = 0; i < 5; i++) Play("click LevelSelection.Right");
		Assert.Equal("Derby Arena #6", Find<Text>("Arena").text);
		for (int i = 0; i < 6; i++) Play("click LevelSelection.Left");
		Assert.Equal("Derby Arena #1", Find<Text>("Arena").text);
		Assert.Contains("BUY=com.example.derby.unlocklevels", Play("click LevelSelection.ButtonActions Unlockall"));
		Play("click LevelSelection.ButtonActions Back", "wait 1");
		Assert.Equal("Upgrade", Engine.scene);
	}

	[Fact]
	public void NextPlaysAnOpenArenaAndBuysALockedOneWithCoins()
	{
		Play("load LevelSelection", "click LevelSelection.ButtonActions Next", "wait 1");
		Assert.Equal("Level 1", Engine.scene);
		// With 7000 coins, Next on the locked arena 2 charges its 6000 price, leaving 1000,
		// unlocks it and stays on LevelSelection; only the following Next loads Level 2.
		PlayerPrefs.SetInt("TotalCoins", 7000);
		Play("load LevelSelection", "click LevelSelection.Right", "click LevelSelection.ButtonActions Next", "wait 1");
		Assert.Equal(1000, PlayerPrefs.GetInt("TotalCoins"));
		Assert.True(Open(2));
		Assert.Equal("LevelSelection", Engine.scene);
		Play("click LevelSelection.ButtonActions Next", "wait 1");
		Assert.Equal("Level 2", Engine.scene);
	}

	[Fact]
	public void ALockedArenaStaysLockedWithTooFewCoins()
	{
		// The starting 500 coins are below the 6000 price, so the coins, the lock and the label
		// stay unchanged.
		Play("load LevelSelection", "click LevelSelection.Right", "click LevelSelection.ButtonActions Next", "wait 1");
		Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
		Assert.False(Open(2));
		Assert.Equal("Locked", Find<Text>("Locked").text);
	}

	[Fact]
	public void TheStoreAsksForEachProductAndAnUnpaidPurchaseUnlocksNothing()
	{
		Play("load Store");
		Assert.All(Enumerable.Range(0, 4), i => Assert.Equal("buy", Find<Text>("Price" + i).text));
		for (int i = 0; i < 4; i++)
		{
			// Each product click prints the BUY id at the same index of inappIds_All, followed by
			// a failure line and a failure toast.
			string said = Play("click Store.StoreActions " + i, "wait 1");
			Assert.Contains("BUY=" + GameConfigs2018.mee.inappIds_All[i], said);
			Assert.Contains("purchaseFailed=", said);
			Assert.Contains("showUnityMsg(Purchase failed..!)", said);
		}
		// Joining the three flags checks in one assertion that none was set, since an unset
		// PlayerPrefs string reads empty.
		Assert.Equal("", PlayerPrefs.GetString(GameConfigs2018.NoAdsDone) + PlayerPrefs.GetString("unlocklevels") + PlayerPrefs.GetString(GameConfigs2018.unlockallcarsdone));
		Assert.True(Find<Button>("Item3").interactable);
		Play("click Store.ButtonActions Back", "wait 1");
		Assert.Equal("Upgrade", Engine.scene);
	}

	[Fact]
	public void PaidStorePurchasesUnlockAtOnceAndTurnTheirButtonsOff()
	{
		GoogleIAB.testPays = true;
		Play("load Store", "click Store.StoreActions 0", "wait 1");
		// Product 0 turns off only its own button; after products 1 and 2 are also bought, every
		// arena and all fifteen cars are open and Item3 is off as well.
		Assert.False(Find<Button>("Item0").interactable);
		Assert.True(Find<Button>("Item3").interactable);
		Play("click Store.StoreActions 1", "click Store.StoreActions 2", "wait 1");
		Assert.True(Enumerable.Range(1, 6).All(Open));
		Assert.True(Enumerable.Range(1, 15).All(i => PlayerPrefs.GetInt("Car" + i) == 1));
		Assert.False(Menu.unlockfromlc);
		Assert.False(Find<Button>("Item3").interactable);
	}

	[Fact]
	public void PaidPurchasesElsewhereOpenLevelsCarsAndResumesAndRemoveAdsUnlessFromAPromo()
	{
		GoogleIAB.testPays = true;
		// Unlockall from level selection opens every arena and also sets the remove-ads flag.
		Play("load LevelSelection", "click LevelSelection.ButtonActions Unlockall");
		Assert.True(Enumerable.Range(1, 6).All(Open));
		Assert.Equal("true", PlayerPrefs.GetString(GameConfigs2018.NoAdsDone));
		// Clearing the flag and setting fromPromo shows which purchases set remove-ads: product 2
		// unlocks car 15 without setting it, while product 4 sets free resumes and does set it.
		PlayerPrefs.SetString(GameConfigs2018.NoAdsDone, "");
		GameConfigs2018.fromPromo = true;
		Play("load Upgrade");
		Zenritro_IABManager.mee.BUY(2);
		Assert.Equal(1, PlayerPrefs.GetInt("Car15"));
		Assert.Equal("", PlayerPrefs.GetString(GameConfigs2018.NoAdsDone));
		Zenritro_IABManager.mee.BUY(4);
		Assert.Equal("true", PlayerPrefs.GetString("freeResumesPurchased"));
		Assert.Equal("true", PlayerPrefs.GetString(GameConfigs2018.NoAdsDone));
	}
}
