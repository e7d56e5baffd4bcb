// The MainMenu scene, as the host builds it: the menu (level choice, cash, stats boxes, store boxes, buttons), the store
// (an active root whose parts wait switched off: tabs, cash, ammo, and the truck list the store camera scrolls), the popups
// (off-screen until slid in) and the sounds. MainMenuUI sits on a root of its own, so it runs in the store too.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void MainMenu()
	{
		MainMenuUI ui = Obj("MainMenuUI").AddComponent<MainMenuUI>();
		// Depths: main camera -1, selection 0, store 1, so the store camera draws last.
		ui.camMain = Cam("Main Camera", "MainCamera", -1);
		ui.camMain.transform.position = new Vector3(0, 0, -10);
		ui.camSelection = Cam("SelectionCamera");
		ui.camStore = Cam("StoreCamera", "Untagged", 1);
		// The store camera looks at x 100, y -2.75, where the truck list and its background sit.
		ui.camStore.transform.position = new Vector3(100, -2.75f, -10);
		ui.matGlowOn = new Material("glow_on"); ui.matGlowOff = new Material("glow_off");
		ui.matBtnWhite = new Material("btn_white"); ui.matBtnBlack = new Material("btn_black"); ui.matWhite = new Material("white");
		// The background music, 60 seconds and looping, sits at the root rather than under sounds.
		Sound("bgmusic", null, 60).loop = true;
		GameObject sounds = Obj("sounds");
		Sound("buttonclick", sounds, 0.3f);
		Sound("swipe", sounds, 0.5f);
		Quad("loading").renderer.enabled = false;
		Quad("achievement_box");
		// Buttons join one of two lists, all for the menu, the tabs and most popup buttons, shop
		// for the store's buttons and the in-app popup; each list becomes one of MainMenuUI's
		// collider arrays at the end.
		List<ObserverCollider> all = new List<ObserverCollider>(), shop = new List<ObserverCollider>();
		System.Func<string, GameObject, List<ObserverCollider>, GameObject> btn = (name, parent, list) =>
		{
			// btnOk, btnCancel and any name with "_btn_" get tagBtnColorChange; otherwise buttons
			// in all get tagButtonClickable and the rest Untagged. So "0_btn_Cash" gets
			// tagBtnColorChange, "btnStore" tagButtonClickable, and "btn_truck3" in shop Untagged.
			ObserverCollider b = Button(name, parent, name == "btnOk" || name == "btnCancel" || name.Contains("_btn_") ? "tagBtnColorChange" : list == all ? "tagButtonClickable" : "Untagged");
			list.Add(b);
			return b.gameObject;
		};

		// ---- the menu ----
		GameObject menu = Obj("MainMenu");
		Label("lbl_TotalCash", Quad("icon_cash", menu));
		GameObject levels = Obj("LevelSelection", menu);
		ui.txt = Label("lbl_SelectLevel", levels);
		string[] levelButtons = { "btnBeginner", "btnAma", "btnPro", "btnMaster" };
		ui.tLevel = new Transform[4]; ui.tLevelPaging = new Transform[4]; ui.tMatPaging = new Material[4];
		// Index i pairs level button i with paging quad and material paging_(i + 1).
		for (int i = 0; i < 4; i++)
		{
			ui.tLevel[i] = btn(levelButtons[i], levels, all).transform;
			ui.tLevelPaging[i] = Quad("paging_" + (i + 1), levels).transform;
			ui.tMatPaging[i] = new Material("paging_" + (i + 1));
		}
		// Six stats boxes, one stat each, scaled in one at a time (StatsBoxEffect).
		GameObject stats = Obj("Stats", menu);
		string[] statNames = { "TrucksUnlocked", "EnemiesDestroyed", "LongestFight", "TotalFights", "TotalEarning", "TotalExpense" };
		GameObject[] statBoxes = new GameObject[6];
		TextMesh[] statLabels = new TextMesh[6];
		for (int i = 0; i < 6; i++)
		{
			statBoxes[i] = Quad("statsbox_" + (i + 1), stats);
			// Zero width, so each box starts invisible.
			statBoxes[i].transform.localScale = new Vector3(0, 3.5f, 0.01f);
			statLabels[i] = Label("lbl_" + statNames[i], statBoxes[i]);
		}
		ui.goStatsbox1 = statBoxes[0]; ui.goStatsbox2 = statBoxes[1]; ui.goStatsbox3 = statBoxes[2];
		ui.goStatsbox4 = statBoxes[3]; ui.goStatsbox5 = statBoxes[4]; ui.goStatsbox6 = statBoxes[5];
		ui.statTrucksUnlocked = statLabels[0]; ui.statEnemiesDestroyed = statLabels[1]; ui.statLongestFight = statLabels[2];
		ui.statTotalFights = statLabels[3]; ui.statTotalEarning = statLabels[4]; ui.statTotalExpense = statLabels[5];
		// Three store boxes, scaled in one at a time (StoreBoxEffect).
		GameObject[] storeBoxes = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			storeBoxes[i] = Quad("storebox_" + (i + 1), menu);
			storeBoxes[i].transform.localScale = new Vector3(1, 0, 0.01f);
		}
		ui.goStorebox1 = storeBoxes[0]; ui.goStorebox2 = storeBoxes[1]; ui.goStorebox3 = storeBoxes[2];
		foreach (string name in new[] { "btnStore", "btnInfo", "btnSound", "btnSoundMute", "btnTwitter", "btnFacebook", "btnMoreGames", "btnGamecenter", "btnLeaderboard", "btnPlayStory" })
			btn(name, menu, all);
		// Find looks only at menu's direct children, where btn placed both sound buttons.
		ui.trSound = menu.transform.Find("btnSound");
		ui.trSoundMute = menu.transform.Find("btnSoundMute");

		// ---- the store ----
		GameObject store = Obj("Store");
		ui.tmTotalCashValue_atStore = Label("lbl_TotalCash", Quad("icon_cash", store));
		// The store's tabs: the label of the part shown is hidden.
		ui.trCash_lbl = Label("lbl_Cash", btn("0_btn_Cash", store, all), "Cash").transform;
		ui.trAmmos_lbl = Label("lbl_Ammos", btn("1_btn_Ammos", store, all), "Ammo").transform;
		ui.trTrucks_lbl = Label("lbl_Trucks", btn("2_btn_Trucks", store, all), "Trucks").transform;
		// The back button's own material is replaced by the shared glow-off material.
		btn("btnBackStore", store, shop).renderer.sharedMaterial = ui.matGlowOff;
		ui.goStoreCash = Obj("1_Cash_Inapp", store);
		for (int i = 1; i <= 7; i++) btn("btn" + i, ui.goStoreCash, shop);
		btn("btn_removeads", Obj("cash_removeads", ui.goStoreCash), shop);
		btn("btn_restore", ui.goStoreCash, shop);
		ui.goStoreAmmo = Obj("2_Ammos", store);
		foreach (string name in new[] { "btn_bullets", "btn_grenades", "btn_rockets", "btn_missiles", "btn_bullets_grenades", "btn_bullets_rockets", "btn_bullets_missile", "btn_allAmmos" })
			btn(name, ui.goStoreAmmo, shop);
		// The truck list, away from the menu, seen by the store camera: six boxes of two cards, 4 units apart.
		ui.goStoreTrucks = Obj("3_Trucks", store, 100);
		ui.goStoreBg = Quad("bg", ui.goStoreTrucks, 0, -2.75f, 1);
		ui.goStoreBg.transform.localScale = new Vector3(16, 10, 0.01f);
		ui.trStoreUI = new Transform[6];
		for (int i = 0; i < 6; i++)
		{
			// Box i sits at y -4i: 0, -4, down to -20.
			GameObject box = Quad("box_" + i, ui.goStoreTrucks, 0, -4 * i);
			box.transform.localScale = new Vector3(16, 3.5f, 0.01f);
			ui.trStoreUI[i] = box.transform;
			for (int n = 2 * i; n < 2 * i + 2; n++)
			{
				// Cards n = 2i and 2i + 1, the even one at x -0.25 and the odd one at 0.25, so box
				// 2 holds trucks 4 and 5.
				GameObject card = Obj("Truck_" + n, box, n % 2 == 0 ? -0.25f : 0.25f);
				Label("lbl_TruckName", card); Label("lbl_Resistance", card); Label("lbl_WeaponName1", card); Label("lbl_ammos1", card, "Ammo:");
				// Second-weapon labels only where the truck's entry is not "null", the same test
				// PlayerTruck uses for its secondary gun.
				if (CommonFunctions.getGameDictionaryData("playertruck_" + n + "weapon2") != "null") { Label("lbl_WeaponName2", card); Label("lbl_ammos2", card, "Ammo:"); }
				GameObject buy = btn("btn_truck" + n, card, shop);
				Label("lbl_price", buy);
				Quad("cash_icon", buy);
			}
		}
		// The list's top and bottom points, 17.5 apart in y; the top matches the store camera's x
		// and y.
		ui.vStoreUI_Top = new Vector3(100, -2.75f, 0);
		ui.vStoreUI_Btm = new Vector3(100, -20.25f, 0);
		// Switches off each direct child of the store, its cash icon and tabs included; the store
		// root itself stays active.
		foreach (Transform part in store.transform) Off(part.gameObject);

		// ---- the popups ----
		GameObject popup = Obj("Popup");
		Quad("_transperantBg", popup).renderer.enabled = false;
		// Popups start off screen: three at x -30, the social one at -100, the start message 25
		// up.
		ui.goInAppPopup = Obj("InAppPopup", popup, -30);
		Label("title", ui.goInAppPopup); Label("msg", ui.goInAppPopup);
		// The label's parent is the new button, which moves to x 0.2 below the message; Cancel
		// mirrors it at -0.2.
		Label("lbl", btn("btnOk", ui.goInAppPopup, shop), "OK").transform.parent.localPosition = new Vector3(0.2f, -1, 0);
		Label("lbl", btn("btnCancel", ui.goInAppPopup, shop), "Cancel").transform.parent.localPosition = new Vector3(-0.2f, -1, 0);
		ui.goCreditPopup = Quad("CreditPopup", popup, -30);
		btn("btnCreditClose", ui.goCreditPopup, all);
		ui.goStatsPopup = Obj("StatsPopup", popup, -30);
		ui.statTitles = Label("lbl_Titles", ui.goStatsPopup); ui.statValues = Label("lbl_Values", ui.goStatsPopup);
		btn("btnStatsClose", ui.goStatsPopup, all);
		ui.goSocialPopup = Obj("SocialPopup", popup, -100);
		Label("title", ui.goSocialPopup); Label("msg", ui.goSocialPopup);
		btn("btnSocialOk", ui.goSocialPopup, all);
		ui.goStartMessagePopup = Obj("StartMessagePopup", popup, 0, 25);
		btn("btnOkStartMessage", ui.goStartMessagePopup, all);
		// Copied once every button exists; a button added to the lists after this would not reach
		// MainMenuUI.
		ui.allColliders = all.ToArray();
		ui.storeColliders = shop.ToArray();
	}
}
