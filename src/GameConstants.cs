/*
 * Holds process-wide mutable state as static fields shared by all scripts and scenes: the current
 * level and character, counters, fixed key names, store links and gameplay flags. Values persist
 * until code changes them or the process ends, and nothing in this class resets them.
 */
using UnityEngine;

public static class GameConstants {
	
	/// <summary>
	/// Selects which per-level branch runs in DestinationPoint and which goal text DialogScript
	/// shows.
	/// </summary>
	public static int activeLevel = 1;
	public static int parkingCount = 0;
	public static int bombCount = 0;
	public static int rateUsCount = 0;
	public static int toggleAdCheck = 1;
	public static int hitCount = 0;
	public static int privacyCount = 1;
	/// <summary>
	/// The value 1 selects the player and carControls branch in DestinationPoint, and 2 the
	/// pizzaBike and bikeCanvas branch; any other value skips both.
	/// </summary>
	public static int activeCharacter = 1;

	public static int [] riderCount = {1,1,2,1,2,2,3,2,3,2,3,1,4,5,5};
	public static string unlockedLevels = "unlockedLevels";
	public static string privacy = "privacy";
	public static string removeAds = "removeAds";
	public static string rateUs = "rateUs";
	public static string ambulance = "ambulance";
	public static string heli = "heli";
	public static string bus3 = "bus3";
	public static string currency = "currency";
	public static string fuel = "fuel";
	public static string startCheck = "startCheck";

	public static string AdmobRewardedVideoID = "ADMOB_ANDROID_REWARDED_VIDEO_ID";
	public static string AdmobIOSRewardedVideoID = "ADMOB_IOS_REWARDED_VIDEO_ID";
	public static string UnityAndroidAdID = "UNITY_ANDROID_GAME_ID";
	public static string UnityIOSAdID = "UNITY_IOS_GAME_ID";


	public static string packageName = "com.samplestudio.pizza.bike.delivery.car.driver";
	public static string marketingPackageName = "com.samplestudio.driving.academy.parking.simulator";
	public static string moreAppsLink = "https://play.google.com/store/apps/developer?id=Sample+Studio";

	/// <summary>
	/// Static initializers run in textual order, so packageName must stay declared above this line,
	/// or the link would be built without it.
	/// </summary>
	public static string rateUsLink = "https://play.google.com/store/apps/details?id="+packageName;
	public static string marketingLink = "https://play.google.com/store/apps/details?id="+marketingPackageName;


	public static bool isLevelComplete = false ;
	public static bool isLevelFail = false ;
	public static int enemyDeadCount = 0;

	public static bool isHeliActive = false;
	public static bool isHeliInAir = false;

	/// <summary>
	/// Set in order by DestinationPoint.startDeliveryScene, one per intermediate stop; together
	/// they choose which cutscene and dialog message the next stop plays.
	/// </summary>
	public static bool firstObjectiveCleared = false;
	public static bool secondObjectiveCleared = false;
	public static bool thirdObjectiveCleared = false;

	public static bool hitonetime = false;
	public static bool nearEnemy = false;
}
