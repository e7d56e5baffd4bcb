// The start: the intro reaches MainMenu and shows the first run's state; a second run finds the same PlayerPrefs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void IntroReachesMainMenuWithTheFirstRunsState()
	{
		Dictionary<string, object> first = null;
		foreach (bool fresh in new[] { true, false })
		{
			Play.Start("Intro", fresh);
			Engine.Run(8);
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Equal("1000", Play.Text("MainMenu/icon_cash/lbl_TotalCash"));
			Assert.Equal("Select Level", Play.Text("LevelSelection/lbl_SelectLevel"));
			Assert.Equal(new[] { "1", "0", "0.00M", "0", "$1000", "$0" },
				new[] { "TrucksUnlocked", "EnemiesDestroyed", "LongestFight", "TotalFights", "TotalEarning", "TotalExpense" }.Select(s => Play.Text("lbl_" + s)));
			Assert.Equal(1000, PlayerPrefs.GetInt("totalcash"));
			Assert.Equal(1, PlayerPrefs.GetInt("gameLevel"));
			for (int t = 0; t < 12; t++) Assert.Equal(t == 0 ? "no" : "yes", PlayerPrefs.GetString("playertruck_" + t + "locked"));
			if (first != null) Assert.Equal(first, new Dictionary<string, object>(PlayerPrefs.All));
			first = new Dictionary<string, object>(PlayerPrefs.All);
			Assert.Empty(Debug.errors);
		}
		// The first-run message stays up on the second run too (nothing was tapped); its button slides it away.
		Assert.False(GameObject.Find("btnBeginner").collider.enabled);
		Play.Tap("btnOkStartMessage");
		Assert.Equal(25, GameObject.Find("StartMessagePopup").transform.position.y, 1);
		Assert.True(GameObject.Find("btnBeginner").collider.enabled);
	}
}
