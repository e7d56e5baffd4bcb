using UnityEngine;

/// <summary>
/// A set of scene objects reused in place of new ones: an inactive object is free. Spawn takes
/// them in turn, SpawnRandom at random; Destroy hands one back.
/// </summary>
public class GameObjectPool
{
	private GameObject[] objects;
	private int next;

	public GameObjectPool(GameObject[] objects, bool startInactive)
	{
		this.objects = objects;
		if (startInactive)
		{
			foreach (GameObject go in objects)
				go.SetActiveRecursively(false);
		}
	}

	public GameObject Spawn(Vector3 position, Quaternion rotation, bool recursive)
	{
		for (int i = 0; i < objects.Length; i++)
		{
			GameObject go = objects[(next + i) % objects.Length];
			if (!go.active)
			{
				next = (next + i + 1) % objects.Length;
				return Place(go, position, rotation, recursive);
			}
		}
		return null;
	}

	public GameObject SpawnRandom(Vector3 position, Quaternion rotation)
	{
		System.Collections.Generic.List<GameObject> free = new System.Collections.Generic.List<GameObject>();
		foreach (GameObject go in objects)
		{
			if (!go.active)
				free.Add(go);
		}
		if (free.Count == 0)
			return null;
		return Place(free[Random.Range(0, free.Count)], position, rotation, true);
	}

	public void Destroy(GameObject go)
	{
		go.SetActiveRecursively(false);
	}

	private GameObject Place(GameObject go, Vector3 position, Quaternion rotation, bool recursive)
	{
		go.transform.position = position;
		go.transform.rotation = rotation;
		if (recursive)
			go.SetActiveRecursively(true);
		else
			go.active = true;
		return go;
	}
}
