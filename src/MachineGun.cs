using UnityEngine;

/// <summary>
/// A gun on the truck or on an enemy: keeps its ammo and fires its shots, projectiles taken from
/// createtrack's pools. The truck's guns are the selected truck's weapons in the game dictionary
/// (Weapon_Primary weapon1, Weapon_Secondary weapon2) with the stock kept in PlayerPrefs; an enemy
/// gun fires enemy projectiles at the truck while StartFiring runs.
/// </summary>
public class MachineGun : MonoBehaviour
{
	public int bulletsLeft = 100;
	public string weaponCode = "MG";
	public float speed = 150f;
	public float fireRate = 0.5f;
	private bool isPlayer;
	private static readonly string[] stocks = { "bullets", "grenades", "rockets", "missiles" };

	void Awake()
	{
		isPlayer = transform.parent && transform.parent.GetComponent<carscript>();
		if (!isPlayer) return;
		weaponCode = CommonFunctions.getGameDictionaryData("playertruck_" + (int)TruckSelection.selectedTruck + (name == "Weapon_Primary" ? "weapon1" : "weapon2")).Substring(2, 2);
		bulletsLeft = PlayerPrefs.GetInt(stocks[Kind(weaponCode)]);
	}

	// The kind of projectile a weapon code fires: 0 bullet (MG, TG, SG), 1 grenade (GL), 2 rocket (RL), 3 missile (ML).
	public static int Kind(string code)
	{
		switch (code)
		{
			case "GL": return 1;
			case "RL": return 2;
			case "ML": return 3;
		}
		return 0;
	}

	public void AddBullets(int count)
	{
		bulletsLeft += count;
	}

	void Fire_Primary()
	{
		Fire();
	}

	void Fire_Secondary()
	{
		Fire();
	}

	void Fire()
	{
		GameObject truck = GameObject.Find("playertruck");
		if (bulletsLeft <= 0 || !truck) return;
		GameObject scriptObject = GameObject.Find("scriptObject");
		createtrack track = scriptObject.GetComponent<createtrack>();
		int kind = Kind(weaponCode);
		GameObject shot = new[] { track.bulletPool, track.grenadesPool, track.rocketsPool, track.missilesPool }[kind].Spawn(transform.position, transform.rotation, true);
		if (!shot) return;
		bulletsLeft--;
		// The enemy types follow the player's four in playerBullet.bulletType; the name is the type's, as hit targets read it.
		playerBullet.bulletType type = (playerBullet.bulletType)(kind + (isPlayer ? 0 : 4));
		shot.GetComponent<playerBullet>().bullettype = type;
		shot.name = type.ToString().Replace("_", "");
		Vector3 direction = isPlayer ? transform.forward : (truck.transform.position - transform.position).normalized;
		shot.transform.rotation = Quaternion.LookRotation(direction);
		shot.rigidbody.velocity = direction * speed;
		if (isPlayer)
		{
			PlayerPrefs.SetInt(stocks[kind], bulletsLeft);
			scriptObject.SendMessage(name == "Weapon_Primary" ? "BulletCounterRight" : "BulletCounterLeft");
		}
	}

	public void StartFiring()
	{
		InvokeRepeating("Fire_Primary", 0, fireRate);
	}

	public void StopFiring()
	{
		CancelInvoke("Fire_Primary");
	}
}
