// The truck selection, opened as the main menu's level buttons open it.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test writes the prefs and statics the main menu would leave, opens TruckSelection without a
/// fresh reset, and then checks the shown truck, labels, button tints and the stocks an unlock
/// adds.
/// </summary>
public class TruckSelectionTests
{
	// The level as a level button sets it, the cash as the menu hands it on, and the PlayerPrefs of the menu's first run.
	static void Open(int level, int cash = 1000, bool seen = true)
	{
		// The assignment sets the path, then the file is deleted, so the prefs start empty while
		// the statics are left as they are.
		File.Delete(PlayerPrefs.FilePath = Play.PrefsFile);
		PlayerPrefs.SetInt("totalcash", cash);
		PlayerPrefs.SetInt("trucksunlocked", 1);
		PlayerPrefs.SetInt("totalexpense", 0);
		for (int i = 0; i < 12; i++) PlayerPrefs.SetString("playertruck_" + i + "locked", i == 0 ? "no" : "yes");
		if (seen) PlayerPrefs.SetInt("StartMessageTruck", 1);
		PlayerPrefs.SetInt("gameLevel", level);
		// Set as a level button sets it, because the scene reads the static level as well as the
		// pref.
		MainMenuUI.gamelevel = (MainMenuUI.GameLevel)level;
		MainMenuUI.InitialCashValue = cash;
		CommonFunctions.initAds();
		// Not fresh, because a fresh start would wipe the prefs and statics set above.
		Play.Start("TruckSelection", false);
	}

	static string Labels()
	{
		// Empty slots stay in the join, so a one-weapon truck reads like "MCMG001||Ammo\n100|".
		return string.Join("|", new[] { "lbl_TruckName", "lbl_Resistance", "lbl_Weapon1", "lbl_Weapon2", "lbl_Ammos1", "lbl_Ammos2" }.Select(Play.Text));
	}

	// The live trucks.
	static string[] Shown() { return GameObject.Find("Cylinder").GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name).ToArray(); }

	static Color Tint(string button) { return GameObject.Find(button).renderer.material.GetColor("_TintColor"); }

	/// <summary>
	/// Tints are compared exactly, so these must match the scene's values.
	/// </summary>
	static readonly Color disabled = new Color(0.195f, 0.195f, 0.195f), normal = new Color(1, 1, 1);

	[Theory]
	[InlineData(1, "Mafia_Clinton", "Mafia - Clinton|Resistance: 3|MCMG001||Ammo\n100|", null)]
	[InlineData(2, "Mobster_Firview", "Mobster - Firview|Resistance: 5|MFTG004||Ammo\n100|", "4000")]
	[InlineData(3, "Bandit_Jackson", "Bandit - Jackson|Resistance: 6|BJTG007|BJGL007|Ammo\n100|Ammo\n50", "7000")]
	[InlineData(4, "robber_Centerville", "Robber - Centerville|Resistance: 7|RCTG010|RCML010|Ammo\n100|Ammo\n20", "10000")]
	public void OpensOnTheLevelsFirstTruckDroppedIn(int level, string truck, string labels, string price)
	{
		Open(level);
		// Half a second lets the first truck finish dropping to y -18.
		Engine.Run(0.5f);
		Assert.Equal(new[] { truck }, Shown());
		Assert.Equal(-18f, GameObject.Find(truck).transform.position.y, 3);
		Assert.True(Play.Live("TruckChangeEffect(Clone)"));
		Assert.True(GameObject.Find("sounds/truckfall").audio.isPlaying);
		Assert.Equal(labels, Labels());
		// Only a locked truck shows the sphere and its price; level 1's first truck starts
		// unlocked.
		Assert.Equal(price != null, Play.Live("Locked_Sphere"));
		if (price != null) Assert.Equal(price, Play.Text("lbl_UnlockValue"));
		Assert.Equal("1000", Play.Text("lbl_TotalCash"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void NextAndPrevWalkTheLevelsThreeTrucks()
	{
		Open(2);
		// On the first truck Prev is tinted disabled, and tapping it keeps the same truck.
		Assert.Equal(disabled, Tint("btnPrev"));
		Play.Tap("btnPrev");
		Assert.Equal("Mobster - Firview", Play.Text("lbl_TruckName"));
		Play.Tap("btnNext");
		Play.Tap("btnNext");
		// Two Nexts reach the level's third and last truck, so Next is then disabled.
		Assert.Equal(disabled, Tint("btnNext"));
		Assert.Equal(normal, Tint("btnPrev"));
		Play.Tap("btnPrev");
		Play.Tap("btnPrev");
		Assert.Equal("Mobster - Firview", Play.Text("lbl_TruckName"));
		Assert.Equal(disabled, Tint("btnPrev"));
		Assert.Equal(normal, Tint("btnNext"));
		// Three Nexts from the first truck end on the third; the last tap changes nothing.
		for (int i = 0; i < 3; i++) Play.Tap("btnNext");
		Assert.Equal("Mobster - Salem|Resistance: 6|MSMG006|MSRL006|Ammo\n100|Ammo\n30", Labels());
		Assert.Equal(new[] { "Mobster_Salem" }, Shown());
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TapToUnlockBuysTheTruckWithCash()
	{
		Open(1, 5000);
		Play.Tap("btnNext");
		Play.Tap("TapToUnlock");
		// Mafia - Franklin costs 2000, so 5000 cash can pay for it.
		Assert.Equal(" You are going to purchase\n\n Mafia - Franklin\n\n with 2000 cash", Play.Text("InAppPopup/msg"));
		// While the offer is up, the truck buttons take no taps.
		Assert.False(Engine.Tap("btnNext"));
		Play.Tap("btnOk");
		Assert.Equal("3000", Play.Text("lbl_TotalCash"));
		Assert.False(Play.Live("Locked_Sphere"));
		var p = PlayerPrefs.All;
		// 5000 - 2000 leaves 3000, trucks unlocked goes from 1 to 2, and the truck's 100 ammo goes
		// to bullets.
		Assert.Equal(new object[] { 3000, 2000, 2, "no", 100 }, new[] { "totalcash", "totalexpense", "trucksunlocked", "playertruck_1locked", "bullets" }.Select(k => p[k]));
		Assert.Empty(Debug.errors);
	}

	[Theory]
	[InlineData(1000, "btnOk", "Ooops!!!\n\nYou don't have\n\nenough cash", false)]
	[InlineData(5000, "btnCancel", " You are going to purchase\n\n Mafia - Franklin\n\n with 2000 cash", true)]
	public void UnlockWithoutCashOrCancelledChangesNothing(int cash, string button, string msg, bool cancelShown)
	{
		Open(1, cash);
		Play.Tap("btnNext");
		Play.Tap("TapToUnlock");
		Assert.Equal(msg, Play.Text("InAppPopup/msg"));
		// A cash shortfall (1000 against 2000) shows only OK; a real offer shows Cancel too.
		Assert.Equal(cancelShown, Play.Live("btnCancel"));
		Play.Tap(button);
		Assert.Equal(cash.ToString(), Play.Text("lbl_TotalCash"));
		Assert.True(Play.Live("Locked_Sphere"));
		// The bullets key is never written when the purchase doesn't go through.
		Assert.Equal(new object[] { cash, 0, 1, "yes", false }, new object[] { PlayerPrefs.GetInt("totalcash"), PlayerPrefs.GetInt("totalexpense"),
			PlayerPrefs.GetInt("trucksunlocked"), PlayerPrefs.GetString("playertruck_1locked"), PlayerPrefs.HasKey("bullets") });
		// Once the popup is closed, Next takes taps again.
		Assert.True(Engine.Tap("btnNext"));
		Assert.Empty(Debug.errors);
	}

	// The truck's ammo joins the stock: weapon 1 to bullets, weapon 2 by its code; a stock already kept grows.
	[Theory]
	[InlineData(2, 1, "grenades", 0, 100, 50)]
	[InlineData(2, 2, "rockets", 10, 150, 40)]
	[InlineData(3, 0, "grenades", 10, 150, 60)]
	[InlineData(4, 0, "missiles", 0, 100, 20)]
	public void UnlockAddsTheTrucksAmmoByWeaponCode(int level, int nexts, string stock, int kept, int bullets, int stockAfter)
	{
		Open(level, 20000);
		// Seeds 50 bullets and the kept stock, so the rows check that an unlock adds to stock
		// already there.
		if (kept > 0) { PlayerPrefs.SetInt("bullets", 50); PlayerPrefs.SetInt(stock, kept); }
		for (int i = 0; i < nexts; i++) Play.Tap("btnNext");
		Play.Tap("TapToUnlock");
		Play.Tap("btnOk");
		// Worked from the rows: Salem (MSRL006, Ammo 30) takes rockets from 10 to 40, and Jackson
		// (BJGL007, Ammo 50) takes grenades from 10 to 60, while bullets go from 50 to 150.
		Assert.Equal(bullets, PlayerPrefs.GetInt("bullets"));
		Assert.Equal(stockAfter, PlayerPrefs.GetInt(stock));
		// Only the stock named by the truck's second weapon is written.
		Assert.Equal(new[] { stock }, new[] { "grenades", "rockets", "missiles" }.Where(PlayerPrefs.HasKey));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void GoStartsTheFightOnlyWithAnUnlockedTruck()
	{
		Open(2);
		// Stands for a choice left from earlier, one that a locked truck must not replace.
		TruckSelection.selectedTruck = TruckSelection.Truck.Gangster_Winchester;
		// The shown Firview is locked, so Go plays the click but stays in TruckSelection and keeps
		// the old choice.
		Assert.True(Engine.Tap("btnGo"));
		Assert.True(GameObject.Find("sounds/buttonclick").audio.isPlaying);
		Engine.Run(1);
		Assert.Equal("TruckSelection", Application.loadedLevelName);
		Assert.Equal(TruckSelection.Truck.Gangster_Winchester, TruckSelection.selectedTruck);
		// Unlocking truck 4 in the prefs lets the next truck, Mobster - Marion, start the fight.
		PlayerPrefs.SetString("playertruck_4locked", "no");
		Play.Tap("btnNext");
		Assert.Empty(Debug.errors);
		Play.Tap("btnGo");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.Equal(TruckSelection.Truck.Mobster_Marion, TruckSelection.selectedTruck);
	}

	[Fact]
	public void BackGoesToTheMainMenu()
	{
		Open(1);
		Assert.Empty(Debug.errors);
		Play.Tap("btnBack");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheStartMessageShowsOnceAndBlocksTheButtons()
	{
		Open(1, seen: false);
		Engine.Run(1);
		// When not yet seen, the message sits at local y 13 over a transparent cover that blocks
		// Next.
		Assert.Equal(13f, GameObject.Find("StartMessagePopup").transform.localPosition.y, 3);
		Assert.True(GameObject.Find("_transperantBg").renderer.enabled);
		Assert.False(Engine.Tap("btnNext"));
		Play.Tap("btnOkStartMessage");
		Assert.Equal(1, PlayerPrefs.GetInt("StartMessageTruck"));
		Assert.False(GameObject.Find("_transperantBg").renderer.enabled);
		Assert.True(Engine.Tap("btnNext"));
		Play.Start("TruckSelection", false);
		Engine.Run(1);
		Assert.False(GameObject.Find("_transperantBg").renderer.enabled);
		// Once seen, a later start leaves the message parked at y 100 with no cover.
		Assert.Equal(100f, GameObject.Find("StartMessagePopup").transform.localPosition.y, 3);
		Assert.True(Engine.Tap("btnNext"));
		Assert.Empty(Debug.errors);
	}

	// Aspect rounded to two decimals: up to 1.5, 1.6 to 1.7, and the rest keeps the scene's places.
	[Theory]
	[InlineData(960, 640, -30f)]
	[InlineData(800, 480, -32.87f)]
	[InlineData(1020, 600, -32.87f)]
	[InlineData(1240, 800, -36f)]
	[InlineData(1136, 640, -36f)]
	public void LayoutFollowsTheScreenAspect(int width, int height, float x)
	{
		Screen.width = width; Screen.height = height;
		// The screen is restored in finally, before the asserts; the positions were already laid
		// out by Open.
		try { Open(1); }
		finally { Screen.width = 960; Screen.height = 640; }
		// 960/640 = 1.50 gives -30, 800/480 = 1.67 and 1020/600 = 1.70 give -32.87, while 1240/800
		// = 1.55 and 1136/640 = 1.78 keep -36.
		Assert.Equal(x, GameObject.Find("lbl_Weapon1").transform.position.x, 3);
		Assert.Equal(x, GameObject.Find("btnPrev").transform.position.x, 3);
	}
}
