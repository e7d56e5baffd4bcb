// Stand-in for the Prime31 Heyzap and AdMob Android plug-ins (not their code), written from how the
// game's scripts call them. Plain: each call logs and is recorded so a test can see what was asked.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class Heyzap
	{
		public const int FLAG_NO_OPTIONS = 0;
		// What was asked: the achievement ids unlocked, the leaderboards shown, how often the
		// achievements were shown.
		public static readonly List<string> unlocked = new List<string>();
		public static readonly List<string> leaderboardsShown = new List<string>();
		public static int achievementsShown;

		public static void start(int flags)
		{
			Debug.Log("Heyzap.start");
		}

		public static void unlockAchievements(string[] achievementIds)
		{
			Debug.Log("Heyzap.unlockAchievements " + string.Join(", ", achievementIds));
			unlocked.AddRange(achievementIds);
		}

		public static void showLeaderboards(string level)
		{
			Debug.Log("Heyzap.showLeaderboards " + level);
			leaderboardsShown.Add(level);
		}

		public static void showAchievements()
		{
			Debug.Log("Heyzap.showAchievements");
			achievementsShown++;
		}
	}
}

namespace P31.Ads
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void start(int flags)
		{
			Debug.Log("HeyzapAds.start");
		}
	}

	public static class HZInterstitialAd
	{
		// The place tags of the interstitials shown.
		public static readonly List<string> shown = new List<string>();

		public static void show(string tag)
		{
			Debug.Log("HZInterstitialAd.show " + tag);
			shown.Add(tag);
		}
	}

	public enum AdMobAndroidAd
	{
		Banner
	}

	public enum AdMobAdPlacement
	{
		BottomCenter
	}

	public static class AdMobAndroid
	{
		// True while a banner is up (between createBanner and destroyBanner).
		public static bool bannerShown;

		public static void init(string publisherId)
		{
			Debug.Log("AdMobAndroid.init");
		}

		public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
		{
			Debug.Log("AdMobAndroid.createBanner " + type + " " + placement);
			bannerShown = true;
		}

		public static void destroyBanner()
		{
			Debug.Log("AdMobAndroid.destroyBanner");
			bannerShown = false;
		}
	}
}
