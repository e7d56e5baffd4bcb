// The GamePlay scene: a fight as the truck selection starts it, the truck, the road, spawns, pickups, power-ups,
// damage, game over, the scenery and what follows the truck. Contacts are delivered as the physics would.
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class GamePlayTests
{
	// A fight as btnGo starts it on a first run: the level and truck chosen, the ads and PlayerPrefs the menu sets up;
	// then it runs that many seconds (the intro takes 4.2).
	static carscript Fight(float seconds = 4.5f, MainMenuUI.GameLevel level = MainMenuUI.GameLevel.Level1_Mafia, int truck = 0)
	{
		// Input is static and outlives each test, so tilt and orientation are zeroed here;
		// TiltAndArrowsSteerWithinTheRoad sets its own values after Fight returns.
		Input.acceleration = Vector3.zero;
		Input.deviceOrientation = DeviceOrientation.Unknown;
		// truck is an index cast to TruckSelection.Truck; the rows in this class use 0, 3, 4 and
		// 11.
		Play.Start("GamePlay", true, () =>
		{
			MainMenuUI.gamelevel = level;
			TruckSelection.selectedTruck = (TruckSelection.Truck)truck;
			CommonFunctions.initAds();
		});
		// These keys are written before Engine.Run advances any time. The 1000 in totalcash and
		// totalearning is the base that CashAddsTwentyAndHides expects to reach 1020, and the base
		// from which the first test measures earnings.
		PlayerPrefs.SetInt("gameLevel", (int)level);
		foreach (string k in new[] { "totalcash", "totalearning" }) PlayerPrefs.SetInt(k, 1000);
		foreach (string k in new[] { "enemiesdestroyed", "totalfights", "totalexpense" }) PlayerPrefs.SetInt(k, 0);
		PlayerPrefs.SetInt("trucksunlocked", 1);
		PlayerPrefs.SetFloat("longestfight", 0);
		Engine.Run(seconds);
		return GameObject.Find("playertruck").GetComponent<carscript>();
	}
	/// <summary>
	/// The scene's createtrack holds the pools and the enemy and obstacle arrays that the tests
	/// take objects from.
	/// </summary>
	static createtrack Track { get { return GameObject.Find("scriptObject").GetComponent<createtrack>(); } }
	/// <summary>
	/// Takes "container/child", such as "_powerItems/power_strom". The container is found by name,
	/// and the child is looked up under its transform.
	/// </summary>
	static GameObject Pooled(string path) { string[] p = path.Split('/'); return GameObject.Find(p[0]).transform.Find(p[1]).gameObject; }
	/// <summary>
	/// Counts only direct children whose GameObject is active, such as the spawned items under
	/// _obstacles. Deeper descendants are not counted.
	/// </summary>
	static int Active(string container) { return GameObject.Find(container).transform.Cast<Transform>().Count(t => t.gameObject.active); }
	/// <summary>
	/// Instantiates the Resources prefab at the given point with no rotation, as a pickup or marker
	/// placed on the road.
	/// </summary>
	static GameObject Load(string path, Vector3 at) { return (GameObject)Object.Instantiate(Resources.Load(path), at, Quaternion.identity); }
	/// <summary>
	/// The other party is a bare new GameObject. Only its name changes between calls, so the name
	/// is what selects the damage in HitsCostLife.
	/// </summary>
	static void Hit(carscript car, string by) { Engine.Collide(car.gameObject, new GameObject(by), car.transform.position); }
	/// <summary>
	/// Camera.mainCamera is null during the intro, as AFightLoadsTheTruckRunsTheIntroThenDrives
	/// asserts. So Cam is read only after a Fight longer than the 4.2 s intro.
	/// </summary>
	static Vector3 Cam { get { return Camera.mainCamera.transform.position; } }

	// Nothing delivered by hand: the physics brings the cash, the police cars and their shots to the truck.
	[Fact]
	public void AFightFromGoPicksUpCashTakesHitsAndEnds()
	{
		// Starts one scene earlier, at TruckSelection, and taps through the start message and
		// btnGo. The fight is therefore set up by the game's own screens rather than by Fight's
		// lambda.
		Input.acceleration = Vector3.zero;
		Play.Start("TruckSelection", true, () => { MainMenuUI.gamelevel = MainMenuUI.GameLevel.Level1_Mafia; CommonFunctions.initAds(); });
		PlayerPrefs.SetInt("totalcash", 1000);
		Play.Tap("btnOkStartMessage");
		Play.Tap("btnGo");
		// The sentry's shots chase the truck from behind its start and explode on it in the first seconds.
		bool blast = false;
		// Runs at most 150 frames. A sentryexplosion clone within 5 units of the truck ends the
		// search early.
		for (int f = 0; f < 150 && !blast; f++)
		{
			Engine.Frame();
			Vector3 truck = GameObject.Find("playertruck").transform.position;
			blast = Engine.Live().Any(g => g.name == "sentryexplosion(Clone)" && Vector3.Distance(g.transform.position, truck) < 5);
		}
		Assert.True(blast, "no sentry shot reached the truck");
		// Up to 120 one-second runs, stopping as soon as carscript.isGameOver is set; lblLife must
		// then read 0.
		for (int s = 0; s < 120 && !carscript.isGameOver; s++) Engine.Run(1);
		Assert.Equal("0", Play.Text("lblLife"));
		Assert.True(PlayerPrefs.GetFloat("longestfight") > 0);
		int earned = PlayerPrefs.GetInt("totalcash") - 1000;
		// Each cash pickup adds 20 (see CashAddsTwentyAndHides), so earnings must be a positive
		// multiple of 20; for example, three pickups give 60.
		Assert.True(earned > 0 && earned % 20 == 0, "earned " + earned);
		Assert.Empty(Debug.errors);
	}

	/// <summary>
	/// isGameOver is set true first, so the later False shows the fight cleared it. At 0.3 s the
	/// intro still runs: the alarm plays and there is no main camera. At 4.3 s, past the 4.2 s
	/// intro, the main camera has taken over. The rows pair a level and truck index with its
	/// starting life of 3, 5 or 10.
	/// </summary>
	[Theory]
	[InlineData(MainMenuUI.GameLevel.Level1_Mafia, 0, "3")]
	[InlineData(MainMenuUI.GameLevel.Level2_Mobster, 4, "5")]
	[InlineData(MainMenuUI.GameLevel.Level4_Robber, 11, "10")]
	public void AFightLoadsTheTruckRunsTheIntroThenDrives(MainMenuUI.GameLevel level, int truck, string life)
	{
		carscript.isGameOver = true;
		carscript car = Fight(0.3f, level, truck);
		Assert.True(GameObject.Find("sounds/snd_military_alarm").audio.isPlaying);
		Assert.Null(Camera.mainCamera);
		Assert.Equal(car.transform, GameObject.Find("startingscenario_cam").GetComponent<ObjectLookAt>().target);
		Engine.Run(4);
		Assert.False(carscript.isGameOver);
		Assert.False(GameObject.Find("startingscenario_cam").camera.enabled);
		Assert.Equal("Main Camera", Camera.mainCamera.name);
		Assert.Equal(80, carscript.carInitialSpeed);
		Assert.Equal(life, Play.Text("lblLife"));
		float z = car.transform.position.z, run = carscript.runDistance;
		Engine.Run(1);
		// At speed 80, one second moves the truck 80 along -z; both values are compared to one
		// decimal.
		Assert.Equal(-80, car.transform.position.z - z, 1);
		Assert.True(carscript.runDistance > run);
		Assert.Empty(Debug.errors);
	}

	// Heading (degrees, -180..180) a moment after the tilt, then x and heading once the truck has run 4 s.
	[Theory]
	[InlineData(DeviceOrientation.LandscapeLeft, 0.5f, KeyCode.None, -20, 6.5f, -5)]
	[InlineData(DeviceOrientation.LandscapeRight, 0.5f, KeyCode.None, 20, -6.5f, 5)]
	[InlineData(DeviceOrientation.LandscapeRight, 0.03f, KeyCode.None, 0, 0, 0)]
	[InlineData(DeviceOrientation.LandscapeRight, 0.7f, KeyCode.None, 0, 0, 0)]
	[InlineData(DeviceOrientation.Unknown, 0, KeyCode.LeftArrow, 0, 4, 0)]
	[InlineData(DeviceOrientation.Unknown, 0, KeyCode.RightArrow, 0, -4, 0)]
	public void TiltAndArrowsSteerWithinTheRoad(DeviceOrientation o, float tilt, KeyCode key, float heading, float x, float edgeHeading)
	{
		// Rows with tilts of 0.03 and 0.7 expect no turn and no drift at all. A tilt of 0.5 turns
		// the truck 20 degrees, with the sign set by LandscapeLeft or LandscapeRight. The arrow
		// rows keep the heading straight and end at x = ±4.
		carscript car = Fight();
		Input.deviceOrientation = o;
		// A unit vector: a tilt of 0.5 gives z = -sqrt(0.75) ≈ -0.866, so gravity keeps its full
		// length whatever the row.
		Input.acceleration = new Vector3(0, tilt, -(float)System.Math.Sqrt(1 - tilt * tilt));
		if (key != KeyCode.None) Input.keys.Add(key);
		Engine.Run(0.1f);
		// Maps the 0..360 euler y into -180..180. For example, 340 gives (340+540)%360-180 = -20,
		// while 20 stays 20.
		Assert.Equal(heading, (car.transform.eulerAngles.y + 540) % 360 - 180, 1);
		Engine.Run(4);
		Assert.Equal(x, car.transform.position.x, 2);
		Assert.Equal(edgeHeading, (car.transform.eulerAngles.y + 540) % 360 - 180, 1);
	}

	/// <summary>
	/// After 14.5 s the three patches sit 520 apart, at -1040, -1560 and -2080, in an order
	/// different from their names.
	/// </summary>
	[Fact]
	public void RoadPatchesBehindTheCameraMoveAhead()
	{
		Fight(14.5f);
		Assert.Equal(new[] { -1560f, -2080f, -1040f }, new[] { "track_jungle", "track_jungle1", "track_jungle2" }.Select(n => GameObject.Find(n).transform.position.z));
	}

	// Busy: the primary gun holds 30 and a power-up runs, so no ammo and no power-up come.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ObstaclesEnemiesCashPowerUpsAndAmmoComeOnTime(bool busy)
	{
		// Timeline from the start of the fight: nothing at 4 s, one obstacle at 5.1 s, one cash at
		// 6.1 s, and two obstacles with no enemy at 10.1 s. One enemy follows at 15.1 s, and at
		// 20.1 s the ammo and a power-up appear unless busy.
		carscript car = Fight(4);
		Assert.Equal(0, Active("_cashCollectibles") + Active("_obstacles"));
		Engine.Run(1.1f);
		Assert.Equal(1, Active("_obstacles"));
		Engine.Run(1);
		Assert.Equal(1, Active("_cashCollectibles"));
		Engine.Run(4);
		Assert.Equal(new[] { 2, 0 }, new[] { Active("_obstacles"), Active("_enemies") });
		Engine.Run(5);
		Assert.Equal(1, Active("_enemies"));
		if (busy) { car.listOfWeapons[0].GetComponent<MachineGun>().bulletsLeft = 30; carscript.jumbostatus = carscript.JumboStatus.running; }
		Engine.Run(5);
		Assert.Equal(!busy, GameObject.Find("ammo_bullet_MG(Clone)") != null);
		Assert.Equal(busy ? 0 : 1, Active("_powerItems"));
		// jumbostatus is static and would carry into later tests, so it is set back to deactive.
		carscript.jumbostatus = carscript.JumboStatus.deactive;
	}

	[Theory]
	[InlineData("lowdiff", 5)]
	[InlineData("middiff", 3.5f)]
	[InlineData("highdiff", 2.5f)]
	public void CrossingADifficultyMarkerChangesTheObstaclesRate(string marker, float period)
	{
		// The marker prefab is triggered on the truck at its own position. Up to 200 frames then
		// record Time.time in each frame where the count of active obstacles and enemies rises.
		// The gap between the first two rises must match the row's period to one decimal, such as
		// 5 s for lowdiff.
		carscript car = Fight();
		Engine.Trigger(car.gameObject, Load("prefabs/obstacles/" + marker, car.transform.position), true);
		var spawns = new System.Collections.Generic.List<float>();
		for (int n = 0, f = 0; f < 200; f++)
		{
			Engine.Frame();
			int now = Active("_obstacles") + Active("_enemies");
			if (now > n) spawns.Add(Time.time);
			n = now;
		}
		Assert.Equal(period, spawns[1] - spawns[0], 1);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CashAddsTwentyAndHides(bool hasTotalcash)
	{
		// 6.2 s is just past the first cash spawn at about 6.1 s, so _cashCollectibles/cash is
		// active.
		carscript car = Fight(6.2f);
		if (!hasTotalcash) PlayerPrefs.DeleteKey("totalcash");
		int points = carscript.collectedPoints;
		GameObject cash = GameObject.Find("_cashCollectibles/cash");
		Engine.Trigger(car.gameObject, cash, true);
		Assert.Equal(points + 20, carscript.collectedPoints);
		Assert.Equal(1020, PlayerPrefs.GetInt("totalearning"));
		// With the key deleted, totalcash reads back 0 after the pickup, while totalearning still
		// goes from 1000 to 1020.
		Assert.Equal(hasTotalcash ? 1020 : 0, PlayerPrefs.GetInt("totalcash"));
		Assert.False(cash.active);
	}

	[Fact]
	public void StormSpeedsShakesWidensThenBlinksAndNarrows()
	{
		// Within 2 s the speed is 150, the light flickers and thunder plays. The storm effect sits
		// at ground level under the truck, the camera is off its usual height of 7, and the field
		// of view is 101. At 12.2 s all of that ends and the truck blinks; by 17.2 s the storm is
		// over and the view is back at 60.
		carscript car = Fight();
		Engine.Trigger(car.gameObject, Pooled("_powerItems/power_strom"), true);
		Engine.Run(2);
		Assert.Equal(150, carscript.carInitialSpeed);
		Assert.True(GameObject.Find("Directional_light").GetComponent<lightflicker>().enabled);
		Assert.True(GameObject.Find("sounds/snd_thunder").audio.isPlaying);
		Assert.Equal(new Vector3(car.transform.position.x, 0, car.transform.position.z), GameObject.Find("stormeffect").transform.position);
		Assert.NotEqual(7, Cam.y);
		Assert.Equal(101, Camera.mainCamera.fieldOfView);
		Engine.Run(10.2f);
		Assert.Equal(80, carscript.carInitialSpeed);
		Assert.Null(GameObject.Find("stormeffect"));
		Assert.False(GameObject.Find("Directional_light").GetComponent<lightflicker>().enabled);
		Assert.Equal(carscript.StromStatus.blinking, carscript.stromstatus);
		// Runs 15 frames, noting in each whether any renderer of the truck is off; a single such
		// frame is enough.
		Assert.Contains(Enumerable.Range(0, 15).Select(i => { Engine.Frame(); return car.GetComponentsInChildren<Renderer>().Any(r => !r.enabled); }).ToList(), b => b);
		Engine.Run(5);
		Assert.Equal(carscript.StromStatus.deactive, carscript.stromstatus);
		Assert.Equal(60, Camera.mainCamera.fieldOfView);
	}

	[Fact]
	public void HollowSeesThroughAndJumboGrowsForTwelveSeconds()
	{
		// At 1.5 s both power-ups show: the hollow materials and a scale of 6.5. At 12.5 s the
		// body has its own material again, and at 14.5 s the scale is back to 5.
		carscript car = Fight();
		Engine.Trigger(car.gameObject, Pooled("_powerItems/power_hollow"), true);
		Engine.Trigger(car.gameObject, Pooled("_powerItems/power_jumbo"), true);
		Engine.Run(1.5f);
		Assert.Equal("hollowbody", GameObject.Find("playertruck/body").renderer.sharedMaterial.name);
		Assert.Equal("hollowtyre", GameObject.Find("playertruck/RR").renderer.sharedMaterial.name);
		Assert.Equal(6.5f, car.transform.localScale.x, 2);
		Engine.Run(11);
		Assert.Equal("body (Instance)", GameObject.Find("playertruck/body").renderer.sharedMaterial.name);
		Engine.Run(2);
		Assert.Equal(5, car.transform.localScale.x, 2);
	}

	// A second pickup at 6 s doesn't restart it; no damage while it runs (12 s) or blinks (3 s).
	[Theory]
	[InlineData("power_strom")]
	[InlineData("power_hollow")]
	[InlineData("power_jumbo")]
	public void APowerUpIsNotRestartedAndShieldsTillItsBlinkingEnds(string power)
	{
		// The power-up is picked up at 0 s and again at 6 s. At 12.2 s it must already blink,
		// which it would not if the second pickup had restarted its 12 s. Hits at 6 s and 12.2 s
		// leave the life at 3; the hit at 15.2 s, after the 3 s blink, takes it to 2.
		carscript car = Fight();
		Engine.Trigger(car.gameObject, Pooled("_powerItems/" + power), true);
		Engine.Run(6);
		Engine.Trigger(car.gameObject, Pooled("_powerItems/" + power), true);
		Hit(car, "enemybullet");
		Engine.Run(6.2f);
		// The three statuses are joined into one string, so the check holds whichever power-up is
		// blinking.
		Assert.Contains("blinking", "" + carscript.stromstatus + carscript.hollowstatus + carscript.jumbostatus);
		Hit(car, "enemybullet");
		Assert.Equal(3, carscript.cntPlayerLife);
		Engine.Run(3);
		Hit(car, "enemybullet");
		Assert.Equal("2", Play.Text("lblLife"));
	}

	[Theory]
	[InlineData("ammo_bullet_MG", "Weapon_Primary", "lblBulletRight")]
	[InlineData("ammo_grenade", "Weapon_Secondary", "lblBulletLeft")]
	public void AmmoPickupsAddTenToTheirWeapon(string ammo, string weapon, string label)
	{
		// Level2 with truck 4, whose Weapon_Primary and Weapon_Secondary both carry a MachineGun;
		// each label must then show the new count.
		carscript car = Fight(4.5f, MainMenuUI.GameLevel.Level2_Mobster, 4);
		MachineGun gun = GameObject.Find("playertruck/" + weapon).GetComponent<MachineGun>();
		int before = gun.bulletsLeft;
		GameObject pickup = Load("prefabs/power/" + ammo, car.transform.position);
		Engine.Trigger(car.gameObject, pickup, true);
		Assert.Equal(before + 10, gun.bulletsLeft);
		Assert.Equal("" + gun.bulletsLeft, Play.Text(label));
		Assert.False(pickup.active);
		Assert.Empty(Debug.errors);
	}

	[Theory]
	[InlineData("enemybullet", "9")]
	[InlineData("enemygrenade", "7")]
	[InlineData("enemyrocket", "5")]
	[InlineData("policecar", "9")]
	public void HitsCostLife(string by, string life)
	{
		// Level4 with truck 11 starts with 10 lives (see
		// AFightLoadsTheTruckRunsTheIntroThenDrives). So the rows mean a bullet or police car
		// costs 1 life, a grenade 3 and a rocket 5.
		carscript car = Fight(4.5f, MainMenuUI.GameLevel.Level4_Robber, 11);
		if (by == "policecar")
		{
			// The police car comes from the level's enemy array and is activated before the
			// trigger.
			GameObject police = Track.arrEnemiesLevel4[0];
			police.SetActiveRecursively(true);
			Engine.Trigger(car.gameObject, police, true);
		}
		else Hit(car, by);
		Assert.Equal(life, Play.Text("lblLife"));
		// A further second runs, so errors logged after the hit also fail the test.
		Engine.Run(1);
		Assert.Empty(Debug.errors);
	}

	[Theory]
	[InlineData(0f, true)]
	[InlineData(100f, false)]
	public void AtNoLifeTheTruckBlowsUpAndAllStops(float longest, bool kept)
	{
		// shown is static, so it is cleared before the fight to count only this test's
		// interstitials.
		P31.Ads.HZInterstitialAd.shown.Clear();
		carscript car = Fight();
		XmlDocument ads = new XmlDocument();
		// Ad settings with gameover set to heyzap; after the fight, exactly one interstitial,
		// "default", must have been shown.
		ads.LoadXml("<main><android><isbannerad>yes</isbannerad><isfullad>yes</isfullad><gameover>heyzap</gameover></android></main>");
		CommonFunctions.setAdSettings(ads.SelectNodes("main/android"));
		PlayerPrefs.SetFloat("longestfight", longest);
		Hit(car, "enemymissile");
		Assert.Equal("0", Play.Text("lblLife"));
		// With a stored record of 0, a new record of runDistance times 5.399568e-4 is written;
		// with 100, the stored 100 stays.
		Assert.Equal(kept ? carscript.runDistance * 5.399568e-4f : longest, PlayerPrefs.GetFloat("longestfight"));
		Assert.Equal(new Vector3(car.transform.position.x, 3, car.transform.position.z), GameObject.Find("playerexplosion").transform.position);
		Assert.Contains(car.cameraShot, c => c.camera.enabled);
		// Truck position, camera and the count of active cash are captured now. 9.6 s later they
		// must be unchanged, so nothing moves or spawns once the game is over.
		Vector3 at = car.transform.position, cam = Cam;
		int cash = Active("_cashCollectibles");
		Engine.Run(1.6f);
		Assert.Null(GameObject.Find("playerexplosion"));
		Assert.NotNull(GameObject.Find("fireafterexplosion(Clone)"));
		Engine.Run(8);
		Assert.DoesNotContain(car.cameraShot, c => c.camera.enabled);
		Assert.Equal(new[] { "default" }, P31.Ads.HZInterstitialAd.shown);
		Assert.Equal(at, car.transform.position);
		Assert.Equal(cam, Cam);
		Assert.Equal(cash, Active("_cashCollectibles"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void LevelsSetTheirSceneryAndAnArmedBridgeChangesIt()
	{
		// Level2 with truck 3. Each round adds 5000 to runDistance and runs one frame, which must
		// switch the bridge collider on. Entering the bridge sets ground3 to the next of dry,
		// grass and snow ground and starts the water effect; leaving it stops the effect.
		Fight(4.5f, MainMenuUI.GameLevel.Level2_Mobster, 3);
		Assert.Equal("sky_level2", RenderSettings.skybox.name);
		Assert.True(GameObject.Find("snow").particleEmitter.emit);
		GameObject bridge = GameObject.Find("bridge");
		foreach (string ground in new[] { "dryground", "grassground", "snowground" })
		{
			Assert.False(bridge.collider.enabled);
			carscript.runDistance += 5000;
			Engine.Frame();
			Assert.True(bridge.collider.enabled);
			Engine.Trigger(GameObject.Find("playertruck"), bridge, true);
			Assert.StartsWith(ground, GameObject.Find("ground3").renderer.material.name);
			Assert.True(GameObject.Find("playertruck/body/FX_Water").particleEmitter.emit);
			Engine.Trigger(GameObject.Find("playertruck"), bridge, false);
			Assert.False(GameObject.Find("playertruck/body/FX_Water").particleEmitter.emit);
			// One more frame before the next round, which first checks that the collider is off
			// again.
			Engine.Frame();
		}
		// After three bridges, the third road patch carries the Level2 road and no Level1 road.
		Assert.NotNull(GameObject.Find("track_jungle2/Level2/road"));
		Assert.Null(GameObject.Find("track_jungle2/Level1/road"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void CameraButtonTogglesTheViewUntilTheFightEnds()
	{
		// The first tap moves the camera to height 8, at the truck's z + 15, with x left of -6.
		// The second tap brings it back to height 7. Once the missile ends the fight, a tap leaves
		// Smoothfollow.cam at 0.
		carscript car = Fight();
		Play.Tap("btnCamera");
		Assert.Equal(new[] { 8, car.transform.position.z + 15 }, new[] { Cam.y, Cam.z });
		Assert.True(Cam.x < -6);
		Play.Tap("btnCamera");
		Assert.Equal(7, Cam.y);
		Hit(car, "enemymissile");
		Play.Tap("btnCamera");
		Assert.Equal(0, Smoothfollow.cam);
	}

	[Fact]
	public void FollowersKeepWithTheTruckAndTheRoadsideMoves()
	{
		carscript car = Fight();
		// The police car and barrel start 200 along -z from the camera, the way the truck drives,
		// and the wall at height 5. After a second the wall keeps that height and sits 300 along
		// -z from the truck. The barrel rides 60 behind the police car in z at x = -3, with its
		// drum turned 180 degrees about z.
		GameObject police = Track.arrEnemies[0], barrel = Track.arrObstacles[1];
		police.transform.position = barrel.transform.position = new Vector3(0, 0, Cam.z - 200);
		police.SetActiveRecursively(true);
		barrel.SetActiveRecursively(true);
		GameObject.Find("wall").transform.position = new Vector3(0, 5, 0);
		Engine.Run(1);
		Assert.Equal(car.transform.position.z - 300, GameObject.Find("wall").transform.position.z, 1);
		Assert.Equal(5, GameObject.Find("wall").transform.position.y);
		Assert.InRange(GameObject.Find("playertruck/body").transform.localPosition.z, 0.36f, 0.4f);
		Assert.Equal(new Vector3(-3, 0, police.transform.position.z + 60), barrel.transform.position);
		Assert.Equal(180, barrel.transform.Find("drum").eulerAngles.z, 1);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AChopperRisesAsTheTruckComesUnlessInAStorm(bool storm)
	{
		// The chopper is placed 200 along -z from the camera and activated, then its startachopper
		// child is triggered by the truck. 3.1 s later it has risen to height 4 with its sound
		// playing, or stays at 0 in silence during a storm. Once the missile ends the fight, one
		// frame stops the sound.
		carscript car = Fight();
		GameObject chopper = Track.arrObstacles[2];
		chopper.transform.position = new Vector3(0, 0, Cam.z - 200);
		chopper.SetActiveRecursively(true);
		if (storm) carscript.stromstatus = carscript.StromStatus.running;
		Engine.Trigger(car.gameObject, chopper.transform.Find("startachopper").gameObject, true);
		Engine.Run(3.1f);
		Assert.Equal(storm ? 0 : 4, chopper.transform.position.y, 2);
		Assert.Equal(!storm, chopper.GetComponent<Chopper>().chopperSound.isPlaying);
		Hit(car, "enemymissile");
		Engine.Frame();
		Assert.False(chopper.GetComponent<Chopper>().chopperSound.isPlaying);
	}

	[Fact]
	public void PassedOrTimedOutThingsRetire()
	{
		carscript car = Fight();
		// Cam + 60 in z is behind the camera, since the truck drives toward -z.
		Vector3 behind = Cam + new Vector3(0, 0, 60);
		GameObject cash = Pooled("_cashCollectibles/cash"), shell = Track.shellPool.Spawn(behind, Quaternion.identity, true);
		cash.transform.position = behind;
		cash.SetActiveRecursively(true);
		GameObject marker = Load("prefabs/obstacles/middiff", behind);
		GameObject blast = Track.smallExpPool.SpawnRandom(car.transform.position, Quaternion.identity);
		// After this ammo pickup a cylinder15(Clone) with a +10 child is found. By 0.5 s the cash
		// and shell behind the camera are inactive, the marker is destroyed and the +10 has risen.
		// By 1.2 s the explosion is inactive and the +10 is gone while its cylinder remains; by
		// 1.7 s the cylinder is gone too.
		Engine.Trigger(car.gameObject, Load("prefabs/power/ammo_bullet_MG", car.transform.position), true);
		GameObject points = GameObject.Find("cylinder15(Clone)/+10");
		float y = points.transform.position.y;
		Engine.Run(0.5f);
		Assert.False(cash.active || shell.active);
		Assert.True(marker == null);
		Assert.True(points.transform.position.y > y);
		Engine.Run(0.7f);
		Assert.False(blast.active);
		Assert.True(points == null);
		Assert.NotNull(GameObject.Find("cylinder15(Clone)"));
		Engine.Run(0.5f);
		Assert.Null(GameObject.Find("cylinder15(Clone)"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void APoolHandsOutFreeObjectsInTurnAndTakesThemBack()
	{
		// Fight(0.1) stops well inside the intro, and every child of _bullets must still be
		// inactive.
		Fight(0.1f);
		GameObjectPool pool = Track.bulletPool;
		GameObject[] all = GameObject.Find("_bullets").transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
		Assert.DoesNotContain(all, b => b.active);
		// One Spawn per child returns the children in their own order, each once. With all of them
		// in use, both Spawn and SpawnRandom give null.
		Assert.Equal(all, all.Select(b => pool.Spawn(Vector3.zero, Quaternion.identity, true)).ToArray());
		Assert.Null(pool.Spawn(Vector3.zero, Quaternion.identity, true));
		Assert.Null(pool.SpawnRandom(Vector3.zero, Quaternion.identity));
		// Returning all[3] makes it the only free bullet, so SpawnRandom must pick it, activate it
		// and place it at Vector3.one.
		pool.Destroy(all[3]);
		Assert.Same(all[3], pool.SpawnRandom(Vector3.one, Quaternion.identity));
		Assert.True(all[3].active);
		Assert.Equal(Vector3.one, all[3].transform.position);
	}
}
