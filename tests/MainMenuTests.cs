// The main menu, each part by taps in the example's MainMenu scene, and the rules they rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using P31.Ads;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts MainMenu through Menu or Play.Start, drives it with taps and frame time, then
/// checks PlayerPrefs, labels, popup positions and Debug.errors. The tests share one PlayerPrefs
/// file and the game's statics, so each test depends on the fresh start at its beginning for a
/// clean state.
/// </summary>
public class MainMenuTests
{
	// A new start at MainMenu after an earlier run (first-run message closed) with that cash, online or not.
	static MainMenuUI Menu(int cash = 1000, bool online = false, Action prefs = null)
	{
		// A fresh start deletes the PlayerPrefs file and resets the statics, so the prefs set
		// below land in an empty file.
		Play.Start("MainMenu");
		// Marks the first-run message as already closed. Without this, the message blocks every
		// menu tap.
		PlayerPrefs.SetInt("StartMessage", 1);
		PlayerPrefs.SetInt("totalcash", cash);
		// Runs after the cash is set and before the second start, so the extra prefs are read the
		// way a later run would read them.
		if (prefs != null) prefs();
		// Not fresh, so the statics and the prefs file are kept and the menu loads from them.
		Play.Start("MainMenu", false);
		// Set after the scene has started. Until then the menu is offline, and the store and
		// social tests rely on that to get "No internet connection".
		if (online) Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		return GameObject.Find("MainMenuUI").GetComponent<MainMenuUI>();
	}
	/// <summary>
	/// Taps in the order given. Each tap is asserted to land and is followed by nearly a second of
	/// frame time.
	/// </summary>
	static void Taps(params string[] names) { foreach (string n in names) Play.Tap(n); }
	/// <summary>
	/// A key that was never set reads as 0, and the zero stocks expected in the store tests rely on
	/// this.
	/// </summary>
	static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	static string Msg { get { return Play.Text("InAppPopup/msg"); } }
	static string Title { get { return Play.Text("InAppPopup/title"); } }
	/// <summary>
	/// Shown popups sit at x 0. Closed ones are parked at -30 (InAppPopup, CreditPopup) or -100
	/// (SocialPopup).
	/// </summary>
	static float X(string popup) { return GameObject.Find(popup).transform.position.x; }

	[Fact]
	public void FirstRunMessageBlocksTheMenuUntilClosedAndNotShownLater()
	{
		Play.Start("MainMenu");
		// Engine.Tap returns false because the first-run message covers the level buttons.
		Assert.False(Engine.Tap("btnBeginner"));
		Play.Tap("btnOkStartMessage");
		Assert.Equal(1, Pref("StartMessage"));
		Assert.True(GameObject.Find("btnBeginner").collider.enabled);
		Play.Start("MainMenu", false);
		// One second lets the popup's slide finish before its position is read.
		Engine.Run(1);
		Assert.True(GameObject.Find("btnBeginner").collider.enabled);
		// A y of 25 (to one decimal place) is where the closed message rests.
		Assert.Equal(25, GameObject.Find("StartMessagePopup").transform.position.y, 1);
		Assert.Empty(Debug.errors);
	}

	[Theory]
	[InlineData("btnBeginner", 1)]
	[InlineData("btnAma", 2)]
	[InlineData("btnPro", 3)]
	[InlineData("btnMaster", 4)]
	public void LevelButtonSetsTheLevelAndLoadsTruckSelection(string button, int level)
	{
		Menu();
		// Taken before the tap, because by then TruckSelection is loaded.
		Renderer loading = GameObject.Find("loading").renderer;
		Play.Tap(button);
		// Compared by number: btnAma must give (GameLevel)2 and store gameLevel 2.
		Assert.Equal((MainMenuUI.GameLevel)level, MainMenuUI.gamelevel);
		Assert.Equal(level, Pref("gameLevel"));
		Assert.True(loading.enabled);
		Assert.Equal("TruckSelection", Application.loadedLevelName);
	}

	[Fact]
	public void SoundOffAfterTheClickHoldsOnNextStartAndMuteButtonTurnsItOn()
	{
		Menu();
		// Engine.Tap runs no frames, so the volume is still 1 right after the tap and the mute
		// lands within the next second.
		Engine.Tap("btnSound");
		Assert.Equal(1, AudioListener.volume);
		Engine.Run(1);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, Pref("GameSound"));
		// GameSound 0 is kept in the prefs, so the next start stays muted and shows the mute
		// button in place of btnSound.
		Play.Start("MainMenu", false);
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Play.Live("btnSound"));
		Play.Tap("btnSoundMute");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(1, Pref("GameSound"));
		Assert.True(Play.Live("btnSound"));
		Assert.Empty(Debug.errors);
	}

	// Which one box of these is scaled in (along y or x); the others are scaled away.
	static int Shown(GameObject[] boxes, bool y)
	{
		// A scale above 0.01 counts as shown; Assert.Single then requires exactly one box to be
		// visible.
		GameObject[] shown = boxes.Where(b => (y ? b.transform.localScale.y : b.transform.localScale.x) > 0.01f).ToArray();
		Assert.Single(shown);
		return Array.IndexOf(boxes, shown[0]);
	}

	[Fact]
	public void CreditsBlockTheMenuBoxesTakeTurnsStatsReadFromPrefs()
	{
		// Set between the two starts, so the stats labels are filled from these values.
		MainMenuUI ui = Menu(prefs: () => { PlayerPrefs.SetFloat("longestfight", 12.5f); PlayerPrefs.SetInt("enemiesdestroyed", 7); PlayerPrefs.SetInt("totalexpense", 250); });
		// A float of 12.5 reads as "12.50M" (two decimals plus M), and an expense of 250 reads as
		// "$250".
		Assert.Equal(new[] { "12.50M", "7", "$250" }, new[] { ui.statLongestFight.text, ui.statEnemiesDestroyed.text, ui.statTotalExpense.text });
		GameObject[] store = { ui.goStorebox1, ui.goStorebox2, ui.goStorebox3 };
		GameObject[] stats = { ui.goStatsbox1, ui.goStatsbox2, ui.goStatsbox3, ui.goStatsbox4, ui.goStatsbox5, ui.goStatsbox6 };
		Play.Tap("btnInfo");
		Assert.Equal(0, X("CreditPopup"), 2);
		// While the credits are out, the store button can't take a tap.
		Assert.False(Engine.Tap("btnStore"));
		Play.Tap("btnCreditClose");
		Assert.Equal(-30, X("CreditPopup"), 2);
		Assert.True(GameObject.Find("btnStore").collider.enabled);
		int storeBox = Shown(store, true), statsBox = Shown(stats, false);
		// After three seconds each group has moved on by one box, wrapping round: store box 2 goes
		// to 0, and stats box 5 goes to 0.
		Engine.Run(3);
		Assert.Equal((storeBox + 1) % 3, Shown(store, true));
		Assert.Equal((statsBox + 1) % 6, Shown(stats, false));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AmmoPacksTakeTheirPriceAndAddExactlyThatPack()
	{
		Menu(2000);
		// From 2000: missiles are cancelled, and bullets are bought for 1000, leaving 1000. The
		// grenade offer then asks for the last 1000.
		Taps("btnStore", "1_btn_Ammos", "btn_missiles", "btnCancel", "btn_bullets", "btnOk", "btn_grenades");
		Assert.Equal(" You are going to purchase\n\n 200 - Grenades \n\n with 1000 cash", Msg);
		// Grenades take the cash to 0, so the rockets offer can only answer "Ooops!!!".
		Taps("btnOk", "btn_rockets");
		Assert.StartsWith("Ooops!!!", Msg);
		Play.Tap("btnOk");
		// Expense 2000 is the two packs of 1000. Bullets gain 1000 and grenades 200; the cancelled
		// and refused packs add nothing.
		Assert.Equal(new[] { 0, 2000, 1000, 200, 0, 0 }, new[] { "totalcash", "totalexpense", "bullets", "grenades", "rockets", "missiles" }.Select(Pref));
		Assert.Equal("0", Play.Text("Store/icon_cash/lbl_TotalCash"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TruckStoreShowsTheCardsAndUnlocksTheTruckBought()
	{
		MainMenuUI ui = Menu(6000);
		// Cleared so that only this test's unlock shows in the list.
		Heyzap.unlocked.Clear();
		Play.Tap("btnStore");
		Assert.Equal(new[] { "Mobster - Marion", "Resistnace: 5", "Weapon: MMMG005", "Ammo: 100", "Weapon: MMGL005", "Ammo: 50", "5000" },
			new[] { "lbl_TruckName", "lbl_Resistance", "lbl_WeaponName1", "lbl_ammos1", "lbl_WeaponName2", "lbl_ammos2", "btn_truck4/lbl_price" }.Select(l => Play.Text("Truck_4/" + l)));
		// Truck 0 starts unlocked, so it has no price, no cash icon and no tap.
		Assert.Equal("Unlocked", Play.Text("btn_truck0/lbl_price"));
		Assert.False(Play.Live("btn_truck0/cash_icon") || Engine.Tap("btn_truck0"));
		Play.Tap("btn_truck4");
		Assert.Equal("You are going to purchase\n\n Mobster - Marion\n\n with 5000 cash", Msg);
		Play.Tap("btnOk");
		// 6000 - 5000 leaves 1000, and trucks unlocked goes from 1 to 2. The card's two ammo
		// counts, 100 and 50, go to bullets and grenades.
		Assert.Equal(new[] { 1000, 2, 5000, 100, 50 }, new[] { "totalcash", "trucksunlocked", "totalexpense", "bullets", "grenades" }.Select(Pref));
		Assert.Equal("no", PlayerPrefs.GetString("playertruck_4locked"));
		Assert.Equal("2", ui.statTrucksUnlocked.text);
		Assert.Equal("Unlocked", Play.Text("btn_truck4/lbl_price"));
		Assert.False(Play.Live("btn_truck4/cash_icon"));
		Assert.Equal(new[] { "R8D" }, Heyzap.unlocked);
		// With 1000 left, truck 5 can't be bought, and its lock string stays "yes".
		Taps("btn_truck5");
		Assert.StartsWith("Ooops!!!", Msg);
		Play.Tap("btnOk");
		Assert.Equal(1000, Pref("totalcash"));
		Assert.Equal("yes", PlayerPrefs.GetString("playertruck_5locked"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void DragScrollsTheTruckListWithinItsBoundsAndBuysNothing()
	{
		MainMenuUI ui = Menu(5000);
		Play.Tap("btnStore");
		// The store camera scrolls between these two y bounds.
		Assert.Equal(-2.75, ui.vStoreUI_Top.y, 0.05);
		Assert.Equal(-20.25, ui.vStoreUI_Btm.y, 0.05);
		Transform cam = ui.camStore.transform;
		// Dragging upward on screen, from 200 to 400 in 10 steps, moves the camera down the list.
		Engine.Drag("btn_truck1", new Vector3(480, 200), new Vector3(480, 400), 10);
		Assert.True(cam.position.y < -5);
		// After ten seconds the camera has come to rest on the bottom bound.
		Engine.Run(10);
		Assert.Equal(ui.vStoreUI_Btm.y, cam.position.y, 0.05);
		Engine.Drag("btn_truck10", new Vector3(480, 400), new Vector3(480, 200), 10);
		Engine.Run(10);
		Assert.Equal(ui.vStoreUI_Top.y, cam.position.y, 0.05);
		// A drag that starts on a truck button opens no purchase popup and takes no cash.
		Assert.Equal(-30, X("InAppPopup"), 2);
		Assert.Equal(5000, Pref("totalcash"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void CashPacksNeedTheNetworkAndAPaidAnswer()
	{
		Menu();
		Taps("btnStore", "0_btn_Cash", "btn1");
		Assert.Equal("No internet connection", Msg);
		Play.Tap("btnOk");
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		// Now online, the tap lands and waits for the billing answer with no buttons to press.
		Assert.True(Engine.Tap("btn2"));
		Assert.StartsWith("Please Wait...", Msg);
		Assert.False(Play.Live("btnOk") || Play.Live("btnCancel"));
		// GoogleIAB.testPaid is still false, so the answer is a failure and the cash stays at
		// 1000.
		Engine.Run(1);
		Assert.Equal("Purchase Failed", Title);
		Play.Tap("btnOk");
		Assert.Equal(1000, Pref("totalcash"));
		// Reset in finally, so that a failed assert can't leave other tests with paid answers.
		GoogleIAB.testPaid = true;
		try
		{
			// Bought twice: the first was consumed, or the second would be "already owned".
			Taps("btn3");
			Assert.Equal("Purchase Done", Title);
			Taps("btnOk", "btn3", "btnOk");
		}
		finally { GoogleIAB.testPaid = false; }
		// 1000 plus two packs makes 15000, so each btn3 pack adds 7000.
		Assert.Equal(15000, Pref("totalcash"));
		Assert.Equal("15000", Play.Text("Store/icon_cash/lbl_TotalCash"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void RestoreGetsTheBillingAnswerAndCloses()
	{
		Menu();
		Taps("btnStore", "0_btn_Cash", "btn_restore");
		Assert.Equal("No internet connection", Msg);
		Play.Tap("btnOk");
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		// Restore also needs the network. It shows a titled wait with no buttons until the answer
		// arrives.
		Assert.True(Engine.Tap("btn_restore"));
		Assert.Equal("Restore Transaction", Title);
		Assert.False(Play.Live("btnOk") || Play.Live("btnCancel"));
		Engine.Run(1);
		Assert.Equal("Purchase Failed", Title);
		Play.Tap("btnOk");
		// Closing the popup parks it again and gives btn_restore its collider back.
		Assert.Equal(-30, X("InAppPopup"), 2);
		Assert.True(GameObject.Find("btn_restore").collider.enabled);
		Assert.Equal(1000, Pref("totalcash"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void BackFromTheStoreShowsTheMenuWithTheCurrentCash()
	{
		Menu();
		// Spending the 1000 on bullets before going back makes the menu's cash label show the new
		// 0.
		Taps("btnStore", "1_btn_Ammos", "btn_bullets", "btnOk", "btnBackStore");
		Assert.False(Play.Live("Store/2_Ammos"));
		Assert.Equal("0", Play.Text("MainMenu/icon_cash/lbl_TotalCash"));
		Assert.Empty(Debug.errors);
	}

	// Offline, the harmless mistake; online, a failed login (the test's own call), then signed in and shared.
	[Theory]
	[InlineData("btnTwitter", "Twitter login failed", "Message has been\n\n posted successfully")]
	[InlineData("btnFacebook", "Facebook login failed", null)]
	public void SocialButtonsSignInAndShareOnline(string button, string failed, string posted)
	{
		Menu();
		Play.Tap(button);
		Assert.Equal("No internet connection", Play.Text("SocialPopup/msg"));
		Play.Tap("btnSocialOk");
		Assert.Equal(-100, X("SocialPopup"), 2);
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		// Both flags are set, so the same steps serve whichever button the row taps.
		TwitterAndroid.testLoginFails = FacebookAndroid.testLoginFails = true;
		Play.Tap(button);
		Assert.Equal(failed, Play.Text("SocialPopup/msg"));
		Assert.Equal(0, X("SocialPopup"), 2);
		Play.Tap("btnSocialOk");
		Assert.Equal(-100, X("SocialPopup"), 2);
		// After the popup is closed, the menu takes taps again.
		Assert.True(GameObject.Find("btnBeginner").collider.enabled);
		TwitterAndroid.testLoginFails = FacebookAndroid.testLoginFails = false;
		// Collects the arguments of either share event; Assert.Single then requires exactly one
		// share across both.
		List<object> shared = new List<object>();
		TwitterManager.requestDidFinishEvent += shared.Add;
		FacebookManager.shareDialogSucceededEvent += shared.Add;
		Play.Tap(button);
		Assert.Single(shared);
		Assert.True(TwitterAndroid.isLoggedIn() || FacebookAndroid.isSessionValid());
		// The Facebook row passes null, so only Twitter checks a posted popup.
		if (posted != null)
		{
			Assert.Equal(posted, Play.Text("SocialPopup/msg"));
			Assert.Equal(0, X("SocialPopup"), 2);
		}
		Assert.Empty(Debug.errors);
	}

	[Theory]
	[InlineData("heyzap", 1)]
	[InlineData("leadbolt", 0)]
	public void MoreGamesShowsTheMainMenuAdOfTheNetworkSetAndLeaderboardsOpen(string network, int heyzapAds)
	{
		Menu();
		// These records are static, so they are cleared to count only this test's calls.
		HZInterstitialAd.shown.Clear(); Heyzap.leaderboardsShown.Clear(); Heyzap.achievementsShown = 0;
		// All the places, as the other scenes read theirs from the same settings.
		XmlDocument xml = new XmlDocument();
		// The mainmenu entry takes the row's network; the other scenes' entries are fixed to
		// leadbolt.
		xml.LoadXml("<main><android><isbannerad>yes</isbannerad><isfullad>yes</isfullad><mainmenu>" + network + "</mainmenu><truckselection>leadbolt</truckselection><gameover>leadbolt</gameover></android></main>");
		CommonFunctions.setAdSettings(xml.SelectNodes("main/android"));
		Taps("btnMoreGames", "btnGamecenter", "btnLeaderboard");
		// With heyzap the menu shows one interstitial; with leadbolt it shows none.
		Assert.Equal(heyzapAds, HZInterstitialAd.shown.Count);
		Assert.Equal(new[] { "f22" }, Heyzap.leaderboardsShown);
		Assert.Equal(1, Heyzap.achievementsShown);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void PlayStoryForgetsStoryPlayedDropsTheMusicAndLoadsStory()
	{
		Menu(prefs: () => PlayerPrefs.SetInt("StoryPlayed", 1));
		GameObject music = GameObject.Find("bgmusic");
		Play.Tap("btnPlayStory");
		// A destroyed Unity object tests false, so the music object is gone as soon as the tap is
		// handled.
		Assert.False(music);
		// StoryPlayed forgotten: the story plays instead of going straight back to the menu.
		Engine.Run(2);
		Assert.Equal("Story", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BackKeyQuitsOnTheMenuOnly(bool inStore)
	{
		Menu();
		if (inStore) Play.Tap("btnStore");
		Input.keys.Add(KeyCode.Escape);
		Engine.Frame();
		// One frame with Escape held quits only from the menu; in the store, the quit flag stays
		// false.
		Assert.Equal(!inStore, Application.quit);
	}

	[Theory]
	[InlineData("1_btn_Ammos", "btn_bullets", 1000, true)]
	[InlineData("1_btn_Ammos", "btn_bullets", 999, false)]
	[InlineData("2_btn_Trucks", "btn_truck1", 2000, true)]
	[InlineData("2_btn_Trucks", "btn_truck1", 1999, false)]
	public void StoreSellsAtExactlyThePrice(string part, string item, int cash, bool sold)
	{
		Menu(cash);
		Taps("btnStore", part, item, "btnOk");
		// At exactly the price (1000 for bullets, 2000 for truck 1) the cash goes to 0. One short
		// leaves it unchanged.
		Assert.Equal(sold ? 0 : cash, Pref("totalcash"));
	}

	[Theory]
	[InlineData("smt.dabbler", "Rgd", "Dabbler")]
	[InlineData("smt.vaccum", "R89", "Cash Vacuum")]
	[InlineData("smt.robber", "R84", "The Robber")]
	[InlineData("smt.unknown", null, "")]
	public void AchievementIdsAndNames(string key, string id, string name)
	{
		Assert.Equal(name, CommonFunctions.GetAchievementName(key));
		// An unknown key gives an empty name, but its ID lookup throws KeyNotFoundException.
		if (id == null) Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => CommonFunctions.GetAchievementID(key));
		else Assert.Equal(id, CommonFunctions.GetAchievementID(key));
	}

	[Fact]
	public void LevelNumberIsTheNumberAfterThePrefix()
	{
		// As these asserts expect, the second argument is where the number starts: "level_" is six
		// characters, so 6 leaves "12", while 5 leaves "_12", which throws FormatException.
		Assert.Equal(12, CommonFunctions.getLevelNumber("level_12", 6));
		Assert.Throws<FormatException>(() => CommonFunctions.getLevelNumber("level_12", 5));
	}
}
