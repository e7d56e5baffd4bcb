using UnityEngine;

/// <summary>
/// A gun on the truck or on an enemy: keeps its ammo and fires its shots.
/// </summary>
public class MachineGun : MonoBehaviour
{
	public int bulletsLeft;

	public void AddBullets(int count)
	{
		bulletsLeft += count;
	}

	public void StartFiring()
	{
	}

	public void StopFiring()
	{
	}
}
