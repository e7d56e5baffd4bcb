using UnityEngine;

/// <summary>
/// The game-play UI on scriptObject: shows the truck's life and the ammo of its two weapons.
/// carscript sends LifebarMinus when the truck is hit and the bullet counters when ammo is picked up.
/// </summary>
public class GamePlayUI : MonoBehaviour {
	public TextMesh tmLife;
	public TextMesh tmBulletRight;
	public TextMesh tmBulletLeft;

	void Start(){
		tmLife.text=carscript.cntPlayerLife.ToString();
		BulletCounterRight();
		BulletCounterLeft();
	}
	void LifebarMinus(int damage){
		tmLife.text=(carscript.cntPlayerLife>0?carscript.cntPlayerLife:0).ToString();
	}
	void BulletCounterRight(){
		tmBulletRight.text=BulletsLeft(GameObject.Find("playertruck/Weapon_Primary"));
	}
	void BulletCounterLeft(){
		tmBulletLeft.text=BulletsLeft(GameObject.Find("playertruck/Weapon_Secondary"));
	}
	// A truck with one weapon has no Weapon_Secondary: its counter stays empty.
	string BulletsLeft(GameObject weapon){
		return weapon?weapon.GetComponent<MachineGun>().bulletsLeft.ToString():string.Empty;
	}
}
