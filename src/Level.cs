using UnityEngine;

public static class Level {

	public static int loadGame;	// read by LoadGameplay: 1 restarts the drive, 0 the main menu

	/// <summary>
	/// A key never set reads as 0, so a fresh player has no coins.
	/// </summary>
	public static int GetCoins() { return PlayerPrefs.GetInt( "coins" ); }
	public static void SetCoins( int coins ) { PlayerPrefs.SetInt( "coins", coins ); }
	public static void SetFbScoreShared( int shared ) { PlayerPrefs.SetInt( "fb_score_shared", shared ); }
	public static int GetFbLogin() { return PlayerPrefs.GetInt( "fb_login" ); }
	public static int GetSpeed() { return PlayerPrefs.GetInt( "speed" ); }	// 0 km/h, 1 mph
}
