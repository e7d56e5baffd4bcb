// The weapons' part of the GamePlay scene: the obstacles' container tagged
// (the truck's projectiles read the tag off the root of what they hit), and a sentry gun in the road's middle with its
// shoot_point, its bullet launcher, and what it takes to be destroyed. It stands behind the truck's start, since its shots fly
// along -z as the truck drives and chase it; they last 0.8 s, so they reach the truck only in the intro. A rocket
// launcher's rocket is a prefab beside it:
// on the same sentry its rockets would leave the shoot_point with the bullets and hit them.
using UnityEngine;

public static partial class Scenes
{
	static void Weapons()
	{
		GameObject.Find("_obstacles").tag = "tagObstacles";

		GameObject explosion = Quad("sentryexplosion");
		explosion.AddComponent<ParticleEmitter>();
		AutoDestroy d = explosion.AddComponent<AutoDestroy>();
		d.time = 1; d.isExplosion = true;
		Engine.RegisterPrefab("prefabs/Effects/explosions/sentryexplosion", explosion);
		GameObject bullet = SentryProjectile("sentrybullet", 0.8f);
		bullet.tag = "tagBullet";
		bullet.AddComponent<sentryBullets>().explosion = explosion;
		Engine.RegisterPrefab("prefabs/weapons/sentrybullet", bullet);
		// A rocket carries its own view, the Camera its hit switches off for the main camera.
		GameObject rocket = SentryProjectile("sentryrocket", 3);
		rocket.AddComponent<Rocket>().explosion = explosion;
		Camera view = Cam("Camera");
		view.enabled = false;
		view.transform.parent = rocket.transform;
		Engine.RegisterPrefab("prefabs/weapons/sentryrocket", rocket);

		GameObject sentry = Quad("sentrygun", null, 0, 0, 40);
		sentry.transform.rotation = Quaternion.Euler(0, 180, 0);
		sentry.AddComponent<BoxCollider>();
		sentry.AddComponent<SentryGun>();
		sentry.AddComponent<RocketLauncher>().projectile = bullet.rigidbody;
		sentry.AddComponent<DamageReceiver>().detonationDelay = 0.5f;
		Spin(sentry, "y", 360);
		sentry.GetComponent<RotateObject>().enabled = false;
		sentry.AddComponent<AudioSource>().clip = new AudioClip { name = "snd_sentry_explode", length = 2 };
		Sound("shoot_point", sentry, 0.3f).transform.localPosition = new Vector3(0, 1, 2);
		Emitter("smoke", sentry);
	}

	static GameObject SentryProjectile(string name, float life)
	{
		GameObject go = Quad(name);
		go.AddComponent<BoxCollider>();
		go.AddComponent<Rigidbody>();
		go.AddComponent<AutoDestroy>().time = life;
		return go;
	}
}
