// The MainMenu scene, as the host builds it.
using UnityEngine;

public static partial class Scenes
{
	static void MainMenu()
	{
	}
}
