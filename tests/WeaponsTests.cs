// The fight in the GamePlay scene: the truck's guns and fire buttons, the police cars and their guns, the sentry gun,
// and what happens when each is hit. Contacts are delivered as the physics would.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponsTests
{
	// A fight as btnGo starts it, with the ammo stock the store and unlocking left; the intro has run.
	static void Fight(int truck, int bullets = 5, int others = 2)
	{
		// The level follows from the truck index in threes, so trucks 0 to 2 play level 1 and
		// truck 8 plays level 3 (8 / 3 + 1).
		MainMenuUI.gamelevel = (MainMenuUI.GameLevel)(truck / 3 + 1);
		TruckSelection.selectedTruck = (TruckSelection.Truck)truck;
		// These statuses are static and outlive a scene load, so each fight resets them before the
		// scene starts.
		carscript.hollowstatus = carscript.HollowStatus.deactive;
		carscript.jumbostatus = carscript.JumboStatus.deactive;
		PlayerPrefs.FilePath = Play.PrefsFile;
		// Deleting the prefs file means every fight starts with only the stock set here, and no
		// earlier test's counts carry over.
		File.Delete(Play.PrefsFile);
		PlayerPrefs.SetInt("bullets", bullets);
		foreach (string k in new[] { "grenades", "rockets", "missiles" }) PlayerPrefs.SetInt(k, others);
		Play.Start("GamePlay", false);
		Engine.Run(4.5f);
	}
	static GameObject Truck { get { return GameObject.Find("playertruck"); } }
	static createtrack Track { get { return GameObject.Find("scriptObject").GetComponent<createtrack>(); } }
	/// <summary>
	/// The match is on the exact name: pooled shots keep their own name, while prefabs made with
	/// Instantiate carry the "(Clone)" suffix.
	/// </summary>
	static GameObject[] Shots(string name) { return Engine.Live().Where(g => g.name == name).ToArray(); }
	/// <summary>
	/// The pool's first child serves as the contact partner, so the projectile type is known from
	/// the pool it came from.
	/// </summary>
	static GameObject Pooled(string pool) { return GameObject.Find(pool).transform.GetChild(0).gameObject; }
	// An enemy (or obstacle) of the level's set on the road ahead of the truck, as its pool spawns it.
	static GameObject Enemy(int i) { return Ahead(Track.arrEnemies[i]); }
	static GameObject Ahead(GameObject car)
	{
		// Shots fly toward negative z, so 200 units less z than the truck puts the car in the line
		// of fire.
		car.transform.position = Truck.transform.position - new Vector3(0, 0, 200);
		car.SetActiveRecursively(true);
		// One frame lets the car's enable handlers run before the test touches it.
		Engine.Frame();
		return car;
	}
	static int Destroyed { get { return PlayerPrefs.GetInt("enemiesdestroyed"); } }

	[Theory]
	[InlineData(0, "bullet_MG", null, null, null)]
	[InlineData(2, "bullet_SG", null, null, null)]
	[InlineData(8, "bullet_SG", "btnGrenadeLeft", "_grenades/playergrenade", "grenades")]
	[InlineData(5, "bullet_MG", "btnRocketLeft", "_rockets/playerrocket", "rockets")]
	[InlineData(9, "bullet_TG", "btnMissileLeft", "_missiles/playermissile", "missiles")]
	public void FireButtonsShowTheTrucksWeaponsAndFireItsGuns(int truck, string look, string left, string shot, string stock)
	{
		Fight(truck);
		Transform right = GameObject.Find("btnBulletRight").transform;
		// For the MG look the material sits on the button's first child; for the other looks it
		// sits on the button itself.
		Assert.Equal(look, (look == "bullet_MG" ? right.GetChild(0) : right).renderer.sharedMaterial.name);
		// Of the five candidate buttons, exactly the right one plus the truck's left one (if it
		// has one) must be live, in that order.
		Assert.Equal(new[] { "btnBulletRight", left }.Where(b => b != null),
			new[] { "btnBulletRight", "btnBulletLeft", "btnGrenadeLeft", "btnRocketLeft", "btnMissileLeft" }.Where(Play.Live));
		Assert.Equal("5", Play.Text("lblBulletRight"));
		Play.Tap("btnBulletRight");
		Assert.Single(Shots("playerbullet"));
		// The fired bullet moves at 150 units per second toward negative z.
		Assert.Equal(-150, GameObject.Find("_bullets/playerbullet").rigidbody.velocity.z, 3);
		Assert.Equal("4", Play.Text("lblBulletRight"));
		// Every shot also writes the reduced stock back to prefs, so 5 becomes 4 here.
		Assert.Equal(4, PlayerPrefs.GetInt("bullets"));
		if (left != null)
		{
			Assert.Equal("2", Play.Text("lblBulletLeft"));
			Play.Tap(left);
			Assert.True(Play.Live(shot));
			Assert.Equal("1", Play.Text("lblBulletLeft"));
			Assert.Equal(1, PlayerPrefs.GetInt(stock));
			// The right label is still 4, so the left weapon draws on its own stock and not on the
			// bullets.
			Assert.Equal("4", Play.Text("lblBulletRight"));
		}
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AnEmptyGunDoesNotFire()
	{
		// Truck 5 has rockets, but the stock is 1 bullet and 0 of everything else. The first
		// bullet tap fires and the second finds the gun empty.
		Fight(5, 1, 0);
		Play.Tap("btnRocketLeft");
		Play.Tap("btnBulletRight");
		Play.Tap("btnBulletRight");
		Assert.Single(Shots("playerbullet"));
		Assert.Empty(Shots("playerrocket"));
		Assert.Equal("0", Play.Text("lblBulletRight"));
		Assert.Equal("0", Play.Text("lblBulletLeft"));
	}

	[Fact]
	public void AProjectileBurstsOnAHitButNotOnAnObstacle()
	{
		Fight(0);
		Play.Tap("btnBulletRight");
		GameObject shot = GameObject.Find("_bullets/playerbullet"), barricade = Ahead(Track.arrObstacles[0]);
		Engine.Collide(shot, barricade, Vector3.zero);
		// A barricade contact leaves the bullet flying and makes no explosion.
		Assert.True(shot.active);
		Assert.Null(GameObject.Find("smallexplosion"));
		Engine.Collide(shot, Enemy(0), new Vector3(1, 2, -300));
		Assert.False(shot.active);
		// The explosion is placed at the contact point passed to the collision.
		Assert.Equal(new Vector3(1, 2, -300), GameObject.Find("smallexplosion").transform.position);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void APoliceCarDetonatesOnceAndComesBackWhole()
	{
		Fight(0);
		GameObject car = Enemy(0), bullet = Pooled("_bullets");
		// Three hits arrive in the same frame, yet the car may be counted destroyed only once.
		for (int i = 0; i < 3; i++) Engine.Trigger(car, bullet, true);
		Engine.Run(0.3f);
		Assert.Equal(1, Destroyed);
		Assert.False(car.collider.enabled);
		Assert.True(car.audio.isPlaying);
		Assert.True(car.GetComponent<RotateObject>().enabled);
		Assert.Equal(RigidbodyConstraints.None, car.rigidbody.constraints);
		// The upward push shows as 4000 times one frame's time on the y velocity.
		Assert.Equal(4000 * Engine.FrameTime, car.rigidbody.velocity.y, 3);
		Assert.Equal(0.22f, car.renderer.material.color.r);
		GameObject blast = GameObject.Find("smallexplosion");
		Assert.NotNull(blast);
		// A hit on an already detonated car adds nothing to the destroyed count.
		Engine.Trigger(car, bullet, true);
		Engine.Run(0.3f);
		Assert.Equal(1, Destroyed);
		car.SetActiveRecursively(false);
		// Disabling the car and spawning it again must restore the collider, the rotation lock,
		// the colour and the frozen body.
		Enemy(0);
		Assert.True(car.collider.enabled);
		Assert.False(car.GetComponent<RotateObject>().enabled);
		Assert.Equal(1, car.renderer.material.color.r);
		Assert.Equal(RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition, car.rigidbody.constraints);
		// Once the car is back, nothing may move the old blast in the next frame.
		blast.transform.position = Vector3.one;
		Engine.Frame();
		Assert.Equal(Vector3.one, blast.transform.position);
		Assert.Empty(Debug.errors);
	}

	[Theory]
	[InlineData("_bullets", 10)]
	[InlineData("_grenades", 4)]
	[InlineData("_rockets", 2)]
	[InlineData("_missiles", 1)]
	public void EachProjectileTypeTakesItsShareOfResistance(string pool, int hits)
	{
		Fight(0);
		// With resistance 10 the loop checks that the car survives hits - 1 contacts and is
		// wrecked on the last one. One missile is enough, while bullets take ten.
		Track.arrEnemies[0].GetComponent<policecar>().enemyResistance = 10;
		GameObject car = Enemy(0);
		for (int i = 1; i <= hits; i++)
		{
			Assert.Equal(0, Destroyed);
			Engine.Trigger(car, Pooled(pool), true);
			Engine.Run(0.3f);
		}
		Assert.Equal(1, Destroyed);
	}

	[Theory]
	[InlineData(carscript.HollowStatus.deactive, "2", 1)]
	[InlineData(carscript.HollowStatus.running, "3", 0)]
	public void TouchingTheTruckCostsItOneAndWrecksTheCar(carscript.HollowStatus hollow, string life, int destroyed)
	{
		Fight(0);
		GameObject car = Enemy(0);
		carscript.hollowstatus = hollow;
		Engine.Trigger(car, Truck, true);
		Engine.Frame();
		Assert.Equal(life, Play.Text("lblLife"));
		Assert.Equal(destroyed, Destroyed);
		// The static status is put back so later tests start deactive.
		carscript.hollowstatus = carscript.HollowStatus.deactive;
	}

	[Fact]
	public void AVansAdjascentPartsBurstAndAreResetWhenDisabled()
	{
		Fight(0);
		GameObject van = Enemy(2), door = van.transform.Find("door_l").gameObject;
		Vector3 start = door.transform.eulerAngles;
		Engine.Trigger(van, Pooled("_missiles"), true);
		Engine.Run(0.3f);
		Assert.Equal(0.22f, door.renderer.material.color.r);
		Assert.Equal(RigidbodyConstraints.None, door.rigidbody.constraints);
		// The door is thrown back and up by (-1000, 1000, 0) times one frame's time.
		Assert.Equal(new Vector3(-1000, 1000, 0) * Engine.FrameTime, door.rigidbody.velocity);
		Assert.True(door.GetComponent<RotateObject>().enabled);
		// After the missile hit, three small explosions are live at once.
		Assert.Equal(3, Engine.Live().Count(g => g.name == "smallexplosion"));
		Engine.Run(0.5f);
		van.SetActiveRecursively(false);
		// Disabling the van returns the door to its starting rotation, its colour and a fully
		// frozen body.
		Assert.Equal(start, door.transform.eulerAngles);
		Assert.Equal(1, door.renderer.material.color.r);
		Assert.Equal(RigidbodyConstraints.FreezeAll, door.rigidbody.constraints);
		Assert.False(door.GetComponent<RotateObject>().enabled);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AnEnemyGunFiresAtTheTruckUntilTheCarIsWrecked()
	{
		Fight(0);
		GameObject car = Enemy(0);
		MachineGun gun = car.GetComponentInChildren<MachineGun>();
		// The gun starts when the truck enters the car's weaponrange trigger.
		Engine.Trigger(Truck, GameObject.Find("weaponrange"), true);
		Engine.Frame();
		GameObject shot = Shots("enemybullet")[0];
		// The first enemy bullet must point within 5 degrees of the truck.
		Assert.True(Vector3.Angle(shot.rigidbody.velocity, Truck.transform.position - shot.transform.position) < 5);
		Engine.Run(0.9f);
		Assert.False(shot.active);
		// Within 0.9 seconds the bullet has hit, so the truck is down from 3 lives to 2.
		Assert.Equal("2", Play.Text("lblLife"));
		Engine.Trigger(car, Pooled("_missiles"), true);
		Engine.Run(0.3f);
		int left = gun.bulletsLeft;
		Engine.Run(2);
		// After the car is wrecked the gun's bullet count stays the same for two seconds, so it
		// has stopped firing.
		Assert.Equal(left, gun.bulletsLeft);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void APooledProjectileTakesTheNameOfTheGunThatFiresIt()
	{
		Fight(0);
		MachineGun gun = Enemy(0).GetComponentInChildren<MachineGun>();
		// A fire rate of 0 fires every frame, so twenty frames give a burst of shots.
		gun.fireRate = 0;
		gun.StartFiring();
		Engine.Run(20 * Engine.FrameTime);
		gun.StopFiring();
		// After 2.1 seconds no enemy shot may be left. A player tap must then give exactly one
		// playerbullet, so a reused projectile takes the name of the gun that fires it.
		Engine.Run(2.1f);
		Assert.Empty(Shots("enemybullet"));
		Play.Tap("btnBulletRight");
		Assert.Single(Shots("playerbullet"));
	}

	[Fact]
	public void TheSentryGunTurnsToTheTruckAndFiresNoFasterThanItReloads()
	{
		Fight(0);
		GameObject sentry = GameObject.Find("sentrygun");
		RocketLauncher guns = sentry.GetComponent<RocketLauncher>();
		Assert.True(Vector3.Angle(sentry.transform.forward, Truck.transform.position - sentry.transform.position) < 10);
		// The count fired so far assumes a starting load of 100.
		float fired = 100 - guns.ammoCount;
		Engine.Run(3);
		// In three seconds the sentry fires five or six rounds, no faster than it reloads.
		Assert.InRange(100 - guns.ammoCount - fired, 5, 6);
		guns.ammoCount = 0;
		int shots = Shots("sentrybullet(Clone)").Length;
		Engine.Run(1);
		// With no ammo nothing new is fired, so the live shots only expire and their count falls.
		Assert.True(Shots("sentrybullet(Clone)").Length < shots);
		guns.ammoCount = 1;
		sentry.SendMessage("Fire");
		// A single round fired on request leaves along the sentry's forward direction at
		// initialSpeed.
		Assert.True(Vector3.Distance(sentry.transform.forward * guns.initialSpeed, Shots("sentrybullet(Clone)").Single().rigidbody.velocity) < 0.001f);
		Assert.Empty(Debug.errors);
	}

	[Theory]
	[InlineData("sentrybullet", "barricade", false)]
	[InlineData("sentrybullet", "playertruck", true)]
	[InlineData("sentryrocket", "barricade", true)]
	public void SentryShotsExplodeWhereTheyHitAndSlowTheTruck(string projectile, string target, bool stays)
	{
		Fight(0);
		Ahead(Track.arrObstacles[0]);
		GameObject shot = (GameObject)Object.Instantiate(Resources.Load("prefabs/weapons/" + projectile)), hit = GameObject.Find(target);
		int explosions = Shots("sentryexplosion(Clone)").Length;
		Engine.Collide(shot, hit, new Vector3(1, 2, -100));
		Engine.Frame();
		// Any sentry hit sets the truck's speed to 50.
		Assert.Equal(50, carscript.carInitialSpeed);
		// A destroyed Unity object compares as false, so this checks that the shot is gone.
		Assert.False(shot);
		// A sentry bullet knocks out a barricade, but the truck stays active and a rocket leaves
		// the barricade standing.
		Assert.Equal(stays, hit.active);
		Assert.Equal(explosions + 1, Shots("sentryexplosion(Clone)").Length);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void DamageDownToNothingDetonatesTheSentryOnce()
	{
		Fight(0);
		GameObject sentry = GameObject.Find("sentrygun"), smoke = GameObject.Find("sentrygun/smoke");
		sentry.SendMessage("ApplyDamage", 60f);
		Engine.Run(1);
		// 60 damage is not enough, so the sentry has no upward velocity yet.
		Assert.Equal(0, sentry.rigidbody.velocity.y);
		sentry.SendMessage("ApplyDamage", 60f);
		sentry.SendMessage("ApplyDamage", 60f);
		Engine.Run(1);
		// After 180 damage in total the sentry has been pushed up once, by 2000 times one frame's
		// time.
		Assert.Equal(2000 * Engine.FrameTime, sentry.rigidbody.velocity.y, 3);
		Assert.Equal(0.585f, sentry.renderer.material.color.r);
		Assert.True(sentry.GetComponent<RotateObject>().enabled);
		Assert.True(sentry.audio.isPlaying);
		// The smoke is detached from the sentry when it detonates.
		Assert.Null(smoke.transform.parent);
		Assert.Empty(Debug.errors);
	}
}
