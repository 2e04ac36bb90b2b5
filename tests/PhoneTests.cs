/*
 * Checks the calls the game makes into the Android side, which the host prints as lines that begin
 * with the Java prefix, and the values it reads back from AndroidJavaObject.phone. Tests set
 * entries in that dictionary before the commands that query it.
 */
using UnityEngine;
using Xunit;

public class PhoneTests : GameTest
{
	/// <summary>
	/// Every expected Java line is this prefix followed by the method name and its arguments in
	/// parentheses.
	/// </summary>
	const string Java = "Java com.example.passmsg.MainActivity.";

	[Fact]
	public void AToastGoesToTheJavaSideAndATesterToastOnlyForTesters()
	{
		Assert.Contains(Java + "showUnityMsg(hello)", Play("click Zenritro_Utils2018.jarToast hello"));
		// Printed.Length marks where to start searching, because jarToast is called directly here
		// and not through Play.
		int from = Printed.Length;
		// A tester toast is not sent while isTester is false; once isTester is set, the same call
		// reaches the Java side.
		Zenritro_Utils2018.jarToast("testers", true);
		Assert.DoesNotContain(Java, Printed.Substring(from));
		GameConfigs2018.isTester = true;
		Zenritro_Utils2018.jarToast("testers", true);
		Assert.Contains(Java + "showUnityMsg(testers)", Printed.Substring(from));
	}

	[Fact]
	public void TheNotificationThatOpenedTheGamePaysItsCoinsAndThreeRemindersAreMade()
	{
		// The notification value is set after NewGame and before the first frame; a second new
		// game without that value pays nothing.
		Scenes.NewGame();
		PlayerPrefs.SetInt("TotalCoins", 1000);
		AndroidJavaObject.phone["getLocalNotifValues()"] = "You won 200 coins";
		string said = Play("wait 0.1");
		Assert.Contains("Coins added... 200", said);
		// The 200 from the message is added to the 1000 set above, giving 1200.
		Assert.Equal(1200, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Contains(Java + "CancleAllLocalNotifs()", said);
		// Each reminder line must name one of the localNotifList texts, which are joined here into
		// a regex alternation.
		foreach (string days in new[] { "86400000", "172800000", "259200000" })
			Assert.Matches(Java + @"createLocalNotification\((" + string.Join("|", Zenritro_Utils2018.localNotifList) + ")Game 2018, Game 2018, " + days + @"\)", said);

		Scenes.NewGame();
		Assert.DoesNotContain("Coins added", Play("wait 0.1"));
	}

	[Fact]
	public void InstalledGamesPromoCodesAndAJavaCallFromAThread()
	{
		AndroidJavaObject.phone["isInstalled(com.example.there)"] = "true";
		Assert.Contains("returned True", Play("click Zenritro_Utils2018.isGameInstalled com.example.there"));
		Assert.Contains("returned False", Play("click Zenritro_Utils2018.isGameInstalled com.example.missing"));
		Assert.Contains(Java + "showPromoCode(happy_2, xyzzyx)", Play("click Zenritro_Utils2018.usePromoCode happy_2"));
		// The thread prints on its own schedule, so the test polls Printed for up to 5000 ms
		// instead of reading what Play returned.
		Play("click Zenritro_Utils2018.StartBelowWithTread");
		Assert.True(SpinWait.SpinUntil(() => Printed.Contains("1473490364"), 5000));
	}

	[Fact]
	public void FacebookIsNotInitializedAndNoOneIsSignedIn()
	{
		Assert.Contains(Java + "showUnityMsg(Facebook not initialized)", Play("click Zenritro_QuickTools.FBLogin"));
		Assert.Contains("Facebook: no one is signed in", Play("click Zenritro_QuickTools.FBLogindummy"));
	}
}
