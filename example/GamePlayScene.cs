// The GamePlay scene, as the host builds it, and the prefabs its scripts load by path: the player trucks, the pickups,
// the difficulty markers and the power-up effects.
using UnityEngine;

public static partial class Scenes
{
	static void GamePlay()
	{
		// Twelve trucks, three per level folder: the folder is the GameLevel name for t / 3 + 1
		// and the file is numbered from one, so t = 4 gives level value 2 and "5_playertruck".
		for (int t = 0; t < 12; t++)
			Engine.RegisterPrefab("prefabs/playertrucks/" + (MainMenuUI.GameLevel)(t / 3 + 1) + "/" + (t + 1) + "_playertruck", PlayerTruck(t));
		GamePlayPrefabs();

		// Camera depths: main 0, intro 1, the game-play UI 2, and the crash camera 3, kept off;
		// every police car gets this one crash camera.
		Camera main = Cam("Main Camera", "MainCamera");
		main.transform.position = new Vector3(0, 7, -5);
		Camera intro = Cam("startingscenario_cam", "Untagged", 1);
		intro.transform.position = new Vector3(14, 3, -60);
		intro.gameObject.AddComponent<ObjectLookAt>();
		Camera crashCam = Cam("crash_cam", "Untagged", 3);
		crashCam.enabled = false;
		GameObject light = Obj("Directional_light");
		light.AddComponent<Light>();
		GameObject sounds = Obj("sounds");
		foreach (string s in new[] { "bg1", "bg2", "bg3", "btnclick", "collect_ammo", "collect_coin", "collect_jumbo", "collect_nitro",
			"military_alarm", "military_CoverMe", "military_DoOrLeft", "military_GetDown", "military_GoGoGo", "military_letsfight",
			"military_TargetAngage", "military_TheyEverywhere" })
			Sound("snd_" + s, sounds, 2);
		// The flicker goes on the light after the other sounds are built, with its thunder under
		// the same sounds root, and waits switched off.
		lightflicker flicker = light.AddComponent<lightflicker>();
		flicker.auThunder = Sound("snd_thunder", sounds, 2);
		flicker.enabled = false;
		Quad("playerexplosion").AddComponent<ParticleEmitter>();
		Obj("wall", null, 0, 0, -300).AddComponent<WallSmoothfollow>();

		// The road: three patches that createtrack recycles, each with a road set per level; the start patch behind them.
		GameObject[] patches = new GameObject[3];
		// Patches at z 0, -520 and -1040, named track_jungle, track_jungle1 and track_jungle2; in
		// each, Off switches off the road quad itself, not its Level object.
		for (int i = 0; i < 3; i++)
		{
			patches[i] = Obj("track_jungle" + (i == 0 ? "" : "" + i), null, 0, 0, -520 * i);
			Quad("ground" + (i == 0 ? "" : "" + i), patches[i]);
			for (int l = 1; l <= 3; l++) Off(Quad("road", Obj("Level" + l, patches[i])));
		}
		// The start patch sits at z 520, its ground and roads under a child named "0"; its roads
		// stay active with hidden renderers, unlike the patches' switched-off roads.
		GameObject start = Obj("0", Obj("track_jungle3", null, 0, 0, 520));
		Quad("ground3", start);
		for (int l = 1; l <= 3; l++) Quad("road", Obj("Level" + l, start)).renderer.enabled = false;
		// The bridge sits on the last patch, at z -1040: a trigger across the road holding sky
		// materials for four levels and grounds for three.
		GameObject bridge = Obj("bridge", patches[2]);
		bridge.tag = "tagBridgeStart";
		bridge.AddComponent<BoxCollider>().isTrigger = true;
		bridge.transform.localScale = Across;
		ChangeRoadEnv env = bridge.AddComponent<ChangeRoadEnv>();
		env.matSkyLevel1 = new Material("sky_level1"); env.matSkyLevel2 = new Material("sky_level2");
		env.matSkyLevel3 = new Material("sky_level3"); env.matSkyLevel4 = new Material("sky_level4");
		env.matGroundJungle = new Material("grassground"); env.matGroundSnow = new Material("snowground"); env.matGroundDry = new Material("dryground");
		// Rain and snow ride on the main camera and start with emitting off (Emitter).
		env.rain = Emitter("rain", main.gameObject);
		env.snow = Emitter("snow", main.gameObject);

		// The game-play UI on its camera: the camera button, the fire buttons, life and ammo.
		GameObject gui = Cam("camGUI", "Untagged", 2).gameObject;
		// Away from the road, out of the way of the shots that fly along it.
		gui.transform.position = new Vector3(0, 1000, 0);
		// One glow pair is shared by Smoothfollow and Shoot, so both swap between the same two
		// material instances.
		Material glowOn = new Material("glow_on"), glowOff = new Material("glow_off");
		Smoothfollow follow = main.gameObject.AddComponent<Smoothfollow>();
		follow.camColliders = Button("btnCamera", gui);
		follow.matGlowOn = glowOn; follow.matGlowOff = glowOff;
		ObserverCollider bulletRight = Button("btnBulletRight", gui);
		Quad("bullet", bulletRight.gameObject);
		ObserverCollider bulletLeft = Button("btnBulletLeft", gui), grenade = Button("btnGrenadeLeft", gui);
		ObserverCollider rocket = Button("btnRocketLeft", gui), missile = Button("btnMissileLeft", gui);

		GameObject script = Obj("scriptObject");
		Shoot shoot = script.AddComponent<Shoot>();
		// The camera button is not in this list; the order is right bullet, left bullet, grenade,
		// rocket, missile.
		shoot.allColliders = new[] { bulletRight, bulletLeft, grenade, rocket, missile };
		shoot.matGlowOn = glowOn; shoot.matGlowOff = glowOff;
		shoot.trBulletRight = bulletRight.transform; shoot.trBulletLeft = bulletLeft.transform; shoot.trGrnadeLeft = grenade.transform;
		shoot.trRocketLeft = rocket.transform; shoot.trMissileLeft = missile.transform;
		shoot.matMGBullet = new Material("bullet_MG"); shoot.matSGBullet = new Material("bullet_SG"); shoot.matTGBullet = new Material("bullet_TG");
		GamePlayUI ui = script.AddComponent<GamePlayUI>();
		ui.tmLife = Label("lblLife", gui);
		ui.tmBulletRight = Label("lblBulletRight", gui);
		ui.tmBulletLeft = Label("lblBulletLeft", gui);

		// createtrack's pools: the containers of pooled children, and the level sets of enemies and obstacles.
		createtrack track = script.AddComponent<createtrack>();
		track.trackPatch = patches;
		// Eight cash pickups, each pooled and tagged tagCash.
		Pool("_cashCollectibles", 8, "cash", "tagCash");
		GameObject powers = Obj("_powerItems");
		// One of each power pickup, pooled and tagged tagPowers.
		foreach (string p in new[] { "power_strom", "power_hollow", "power_jumbo" }) Pickup(p, powers, "tagPowers", true);
		// Twenty bullets and six of each heavier shot; each quad is named from its type without
		// underscores, so player_bullet gives "playerbullet".
		Projectiles("_bullets", 20, playerBullet.bulletType.player_bullet);
		Projectiles("_grenades", 6, playerBullet.bulletType.player_grenade);
		Projectiles("_rockets", 6, playerBullet.bulletType.player_rocket);
		Projectiles("_missiles", 6, playerBullet.bulletType.player_missile);
		GameObject explosions = Obj("_explosions");
		// Six pooled small explosions, each retired after one second.
		for (int i = 0; i < 6; i++)
		{
			GameObject e = Quad("smallexplosion", explosions);
			e.AddComponent<ParticleEmitter>();
			AutoDestroy d = e.AddComponent<AutoDestroy>();
			d.time = 1; d.isFromPool = true; d.isExplosion = true;
		}
		GameObject shells = Obj("_bulletShell");
		for (int i = 0; i < 10; i++) Quad("shell", shells).AddComponent<AutoDestruct>();

		// The enemy and obstacle containers wait 1000 along z, away from the patches.
		GameObject enemies = Obj("_enemies", null, 0, 0, 1000), obstacles = Obj("_obstacles", null, 0, 0, 1000);
		// One explosion prefab, loaded by path, shared by every police car and van door.
		GameObject explosion = (GameObject)Resources.Load("prefabs/Effects/explosions/explosion");
		// Each call builds three new cars, two plain police cars and one van with doors, so no two
		// levels share an object: twelve cars over four levels.
		System.Func<GameObject[]> enemySet = () => new[] { PoliceCar(enemies, false, crashCam, explosion), PoliceCar(enemies, false, crashCam, explosion), PoliceCar(enemies, true, crashCam, explosion) };
		track.arrEnemies = enemySet(); track.arrEnemiesLevel2 = enemySet(); track.arrEnemiesLevel3 = enemySet(); track.arrEnemiesLevel4 = enemySet();
		// Level 1: a still barricade, a barrel moving along -x, and the chopper; level 2's barrel
		// moves along x, level 3's along -x.
		track.arrObstacles = new[] { Obstacle("barricade", obstacles, ""), Obstacle("barrel", obstacles, "-x"), Chopper(obstacles) };
		track.arrObstaclesLevel2 = new[] { Obstacle("barricade", obstacles, ""), Obstacle("barrel", obstacles, "x") };
		track.arrObstaclesLevel3 = new[] { Obstacle("barricade", obstacles, ""), Obstacle("barrel", obstacles, "-x") };

		Obj("AddTruck").AddComponent<AddTruck>();
		Weapons();
	}

	// A player truck as AddTruck loads it: its guns as its first children (the secondary before the primary, as Shoot
	// reads them), the body with its water spray, the four wheels, the storm glow, the camera shots of its end.
	static GameObject PlayerTruck(int t)
	{
		// Numbered from one, so t = 0 gives "1_playertruck", the same file name used at
		// registration.
		GameObject truck = Obj((t + 1) + "_playertruck");
		truck.tag = "Player";
		truck.transform.localScale = new Vector3(5, 5, 5);
		truck.AddComponent<BoxCollider>();
		truck.AddComponent<Rigidbody>();
		// The key counts from zero (t = 0 reads "playertruck_0weapon2"); only the string "null"
		// means no second gun. Built before the primary, so it is the first child when present.
		GameObject secondary = CommonFunctions.getGameDictionaryData("playertruck_" + t + "weapon2") == "null" ? null : Gun("Weapon_Secondary", truck);
		GameObject primary = Gun("Weapon_Primary", truck);
		GameObject body = Quad("body", truck);
		body.AddComponent<objectshake>();
		Emitter("FX_Water", body);
		Material tyre = new Material("tyre");
		// The four wheels drop their own materials for one shared tyre material.
		foreach (string w in new[] { "FL", "FR", "RL", "RR" }) Quad(w, truck).renderer.sharedMaterial = tyre;
		Quad("power1", truck);
		carscript car = truck.AddComponent<carscript>();
		// Here the primary comes first, the reverse of the child order; a missing secondary leaves
		// a one-gun list.
		car.listOfWeapons = secondary ? new[] { primary, secondary } : new[] { primary };
		// The guns face the road ahead at the front of the truck (which drives along -z), their shots clear of its box.
		foreach (GameObject gun in car.listOfWeapons) { gun.transform.localRotation = Quaternion.Euler(0, 180, 0); gun.transform.localPosition = new Vector3(0, 0, -1.8f); }
		car.matHollowbody = new Material("hollowbody");
		car.matHollowtyre = new Material("hollowtyre");
		// Two end shots at depth 3, parented to the truck and switched off.
		car.cameraShot = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			Camera shot = Cam("camShot" + i, "Untagged", 3);
			shot.transform.parent = truck.transform;
			shot.enabled = false;
			car.cameraShot[i] = shot.gameObject;
		}
		return truck;
	}

	// A trigger across the road, whose edges are at x 6.5 and -6.5.
	static readonly Vector3 Across = new Vector3(13, 5, 1);

	static GameObject Gun(string name, GameObject parent)
	{
		GameObject gun = Obj(name, parent);
		gun.AddComponent<MachineGun>();
		Quad("muzzle_flash", gun);
		return gun;
	}

	static GameObject Emitter(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<ParticleEmitter>().emit = false;
		return go;
	}

	/// <summary>
	/// Returns the object it was given so calls can nest, as in Off(Trigger(Quad(...))).
	/// </summary>
	static GameObject Trigger(GameObject go)
	{
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	static void Spin(GameObject go, string axis, float speed)
	{
		RotateObject r = go.AddComponent<RotateObject>();
		r.rotaionAxis = axis; r.rotationSpeed = speed;
	}

	// A pickup: spinning, retired when passed (to its pool if it has one).
	static GameObject Pickup(string name, GameObject parent, string tag, bool pooled)
	{
		// Its collider is a trigger and it spins about y at speed 180; pooled is passed on to
		// removeobjects.
		GameObject go = Trigger(Quad(name, parent));
		go.tag = tag;
		Spin(go, "y", 180);
		go.AddComponent<removeobjects>().isFromPool = pooled;
		return go;
	}

	/// <summary>
	/// Fills a new root container with count pooled pickups of one name and tag.
	/// </summary>
	static void Pool(string container, int count, string name, string tag)
	{
		GameObject c = Obj(container);
		for (int i = 0; i < count; i++) Pickup(name, c, tag, true);
	}

	static void Projectiles(string container, int count, playerBullet.bulletType type)
	{
		GameObject c = Obj(container);
		for (int i = 0; i < count; i++)
		{
			GameObject p = Quad(type.ToString().Replace("_", ""), c);
			p.tag = "tagBullet";
			p.AddComponent<BoxCollider>();
			p.AddComponent<Rigidbody>();
			p.AddComponent<playerBullet>().bullettype = type;
			// Pooled, with a two-second AutoDestroy.
			AutoDestroy d = p.AddComponent<AutoDestroy>();
			d.time = 2; d.isFromPool = true;
		}
	}

	// A police car: its gun with the weaponrange trigger ahead of it; with adjascent parts, two doors that burst.
	static GameObject PoliceCar(GameObject parent, bool adjascent, Camera crashCam, GameObject explosion)
	{
		// Starts switched off with a trigger collider; a van when adjascent is set.
		GameObject car = Off(Trigger(Quad(adjascent ? "policevan" : "policecar", parent)));
		// Frozen in position and rotation, so physics never moves it.
		car.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
		car.AddComponent<AudioSource>().clip = new AudioClip { name = "snd_crash", length = 1 };
		// The spin is attached but disabled.
		Spin(car, "y", 360);
		car.GetComponent<RotateObject>().enabled = false;
		car.AddComponent<TrafficCar>();
		car.AddComponent<removeobjects>().isFromPool = true;
		GameObject gun = Gun("gun", car);
		// The truck comes up from behind (+z): the range reaches 50 back from the car, across the road.
		GameObject range = Trigger(Obj("weaponrange", gun, 0, 0, 25));
		range.transform.localScale = new Vector3(13, 5, 50);
		range.AddComponent<weaponrange>();
		policecar pc = car.AddComponent<policecar>();
		pc.weaponList = new[] { gun };
		pc.cameraShot = new[] { crashCam.gameObject };
		pc.explosion = explosion;
		pc.hasAdjascent = adjascent;
		if (adjascent)
			foreach (string door in new[] { "door_l", "door_r" })
			{
				// door_l sits at x -1 and is pushed toward -x and up; door_r mirrors it at x 1,
				// pushed toward +x.
				GameObject part = Quad(door, car, door == "door_l" ? -1 : 1);
				part.AddComponent<BoxCollider>();
				// Frozen on all axes; its z spin is attached but disabled.
				part.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				Spin(part, "z", 360);
				part.GetComponent<RotateObject>().enabled = false;
				AdjascentObject a = part.AddComponent<AdjascentObject>();
				a.ForceDirection = new Vector3(door == "door_l" ? -1 : 1, 1, 0);
				a.explosion = explosion;
			}
		return car;
	}

	static GameObject Obstacle(string name, GameObject parent, string move)
	{
		// Switched off from the start; every obstacle is tagged tagObstacles and pooled.
		GameObject go = Off(Quad(name, parent));
		go.tag = "tagObstacles";
		go.AddComponent<BoxCollider>();
		go.AddComponent<obstacles_number>();
		go.AddComponent<removeobjects>().isFromPool = true;
		// An empty move string makes a still obstacle; otherwise it moves at speed 3 and its drum
		// spins 180 when the direction starts with "-", else -180, so "-x" gives 180 and "x" gives
		// -180.
		if (move != "")
		{
			obstaclesMove m = go.AddComponent<obstaclesMove>();
			m.MoveDirection = move; m.speed = 3;
			Spin(Quad("drum", go), "z", move.StartsWith("-") ? 180 : -180);
		}
		return go;
	}

	// A chopper on the road that rises when the truck enters its startachopper trigger ahead of it.
	static GameObject Chopper(GameObject parent)
	{
		// Built as a still obstacle, then given a rotor 2 up spinning about y at 720.
		GameObject go = Obstacle("chopper", parent, "");
		Spin(Quad("rotor", go, 0, 2), "y", 720);
		// The start trigger lies 60 along z from the chopper, spanning the road.
		GameObject start = Trigger(Obj("startachopper", go, 0, 0, 60));
		start.transform.localScale = Across;
		start.AddComponent<startachopper>();
		// Its camera shot, at depth 3, is parented to the chopper and switched off.
		Camera shot = Cam("chopper_cam", "Untagged", 3);
		shot.transform.parent = go.transform;
		shot.enabled = false;
		Chopper c = go.AddComponent<Chopper>();
		c.firstShot = shot.gameObject;
		c.chopperSound = Sound("snd_chopper", go);
		c.chopperSound.loop = true;
		return go;
	}

	static void GamePlayPrefabs()
	{
		// Six ammo pickups at the root, not pooled, tagged tagAmmos, registered under
		// prefabs/power/.
		foreach (string a in new[] { "ammo_bullet_MG", "ammo_bullet_TG", "ammo_bullet_SG", "ammo_grenade", "ammo_rocket", "ammo_missile" })
			Engine.RegisterPrefab("prefabs/power/" + a, Pickup(a, null, "tagAmmos", false));
		foreach (string d in new[] { "lowdiff", "middiff", "highdiff" })
		{
			// Each marker is a trigger across the road whose removeobjects keeps its default pool
			// setting.
			GameObject marker = Trigger(Obj(d));
			marker.transform.localScale = Across;
			marker.AddComponent<removeobjects>();
			Engine.RegisterPrefab("prefabs/obstacles/" + d, marker);
		}
		// objectPosition on the root, a lightning quad, and a child trigger carrying stormeffect.
		GameObject storm = Obj("stormeffect");
		storm.AddComponent<objectPosition>();
		Quad("lightning", storm);
		Trigger(Obj("stormeffectcoll", storm)).AddComponent<stormeffect>();
		Engine.RegisterPrefab("prefabs/Effects/power/stormeffect", storm);
		Engine.RegisterPrefab("prefabs/Effects/power/jumbo", Follower("jumbo", 2));
		// The ammo effect lasts 1.5 seconds and carries a "+10" label with Points_Number speed 3
		// and destroyTime 1.
		GameObject ammo = Follower("cylinder15", 1.5f);
		Points_Number points = Label("+10", ammo, "+10").gameObject.AddComponent<Points_Number>();
		points.speed = 3; points.destroyTime = 1;
		Engine.RegisterPrefab("prefabs/Effects/power/cylinder15", ammo);
	}

	// An effect that stays with the truck for a time.
	static GameObject Follower(string name, float time)
	{
		// A root quad with objectPosition and an AutoDestroy of the given time.
		GameObject go = Quad(name);
		go.AddComponent<objectPosition>();
		go.AddComponent<AutoDestroy>().time = time;
		return go;
	}
}
