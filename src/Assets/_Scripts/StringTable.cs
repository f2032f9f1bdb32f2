/*
 * Maps text keys to fixed English strings for the UI and its messages.
 */
using System.Collections.Generic;

public static class StringTable {
	/// <summary>
	/// Uses the default comparer, so lookups are case-sensitive and "UI_LEVEL" is not found.
	/// </summary>
	static readonly Dictionary<string, string> mTable = new Dictionary<string, string> {
		{ "ui_level", "Level" },
		{ "ui_training", "Training" },
		{ "catname1", "Tom" },
		{ "catname2", "Kitty" },
		{ "catname3", "Tiger" },
		{ "info_S", "Speed: how fast the ball rolls." },
		{ "info_F", "Friction: how well the ball grips." },
		{ "info_D", "Drag: how quickly the ball slows down." },
		{ "info_not_enough_gems", "Not enough gems!" },
		{ "info_not_enoughgems_gostore", "Not enough gems. Go to the store?" },
		{ "info_unlock_level", "Unlock all levels?" },
		{ "info_valid_gems", "Friend code accepted!" },
		{ "info_invalid_code", "Invalid friend code!" },
		{ "info_rateme", "Do you like the game? Rate it!" },
		{ "info_backtomenu", "Back to the menu?" },
		{ "info_retry", "Retry this level?" },
		{ "info_revial", "Revive for one gem?" },
		{ "info_timeup", "Time is up!" },
	};

	public static string GetString( string key ) {
		string s;
		// A missing key comes back unchanged: GetString("ui_level") gives "Level" and
		// GetString("abc") gives "abc". A null key makes TryGetValue throw ArgumentNullException.
		return mTable.TryGetValue( key, out s ) ? s : key;
	}
}
