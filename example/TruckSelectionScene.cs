// The TruckSelection scene, as the host builds it.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static void TruckSelection()
	{
		Cam("Main Camera", "MainCamera");
		Cam("camGUI", "Untagged", 1);
		GameObject root = Obj("TruckSelection");
		TruckSelection ts = root.AddComponent<TruckSelection>();
		// The twelve trucks in Truck enum order, waiting above the view; Start drops the shown one to y -18.
		GameObject cylinder = Obj("Cylinder", root);
		ts.trTrucks = System.Enum.GetNames(typeof(TruckSelection.Truck)).Take(12).Select(n => Quad(n, cylinder, 0, 35, 70).transform).ToArray();
		ts.matGlowOn = new Material("glow_on");
		ts.matGlowOff = new Material("glow_off");
		ts.matBtnWhite = new Material("btn_white");
		ts.matBtnBlack = new Material("btn_black");

		// The labels and buttons at their places for the widest screens; Start moves them for narrower ones.
		GameObject gui = Obj("GUI");
		ts.tmTotalCash = Label("lbl_TotalCash", Quad("icon_cash", gui, -40.5f, 22.46f, 1));
		ts.tmTruckName = Label("lbl_TruckName", gui);
		ts.tmResistance = Label("lbl_Resistance", gui);
		ts.tmResistance.transform.position = new Vector3(35.5f, 24.3f, 1);
		ts.tmWeapon1 = Label("lbl_Weapon1", gui);
		ts.tmWeapon1.transform.position = new Vector3(-36f, 7f, 1);
		ts.tmWeapon2 = Label("lbl_Weapon2", gui);
		ts.tmWeapon2.transform.position = new Vector3(36f, 7f, 1);
		ts.tmAmmos1 = Label("lbl_Ammos1", gui);
		ts.tmAmmos1.transform.position = new Vector3(-36f, 2.5f, 1);
		ts.tmAmmos2 = Label("lbl_Ammos2", gui);
		ts.tmAmmos2.transform.position = new Vector3(36f, 2.5f, 1);
		ObserverCollider back = Button("btnBack", gui), go = Button("btnGo", Quad("Go", gui)), next = Button("btnNext", gui), prev = Button("btnPrev", gui);
		Quad("glow", next.gameObject);
		Quad("glow", prev.gameObject);
		(ts.trBackbtn = back.transform).position = new Vector3(-36f, 16f, 1);
		(ts.trGobtn = go.transform.parent).position = new Vector3(36f, 16f, 1);
		(ts.trNextbtn = next.transform).position = new Vector3(36f, -12f, 1);
		(ts.trPreviousbtn = prev.transform).position = new Vector3(-36f, -12f, 1);

		// The sphere over a locked truck: its price and the tap to unlock it.
		GameObject locked = Quad("Locked_Sphere", null, 0, 0, 60);
		ts.tmUnlockValue = Label("lbl_UnlockValue", locked);
		ObserverCollider unlock = Button("TapToUnlock", locked);

		// The popups wait off screen; the dark background shows while one is up.
		GameObject popup = Obj("Popup");
		Quad("_transperantBg", popup).renderer.enabled = false;
		ts.goInAppPopup = Quad("InAppPopup", popup, -100);
		Label("title", ts.goInAppPopup);
		Label("msg", ts.goInAppPopup);
		ObserverCollider ok = PopupButton("btnOk", ts.goInAppPopup, "OK"), cancel = PopupButton("btnCancel", ts.goInAppPopup, "Cancel");
		ts.goStartMessagePopup = Quad("StartMessagePopup", popup, 0, 100);
		Label("msg", ts.goStartMessagePopup);
		ObserverCollider okStart = PopupButton("btnOkStartMessage", ts.goStartMessagePopup, "OK");
		ts.allColliders = new[] { back, go, next, prev, unlock, ok, cancel, okStart };

		Quad("loading").renderer.enabled = false;
		Obj("achievement_box");
		GameObject sounds = Obj("sounds");
		Sound("buttonclick", sounds, 0.2f);
		Sound("truckfall", sounds);
	}

	// A popup button that darkens while held: its label is its first child.
	static ObserverCollider PopupButton(string name, GameObject popup, string text)
	{
		ObserverCollider b = Button(name, popup, "tagBtnColorChange");
		Label("lbl", b.gameObject, text);
		return b;
	}
}
