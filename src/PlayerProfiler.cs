using UnityEngine;

/// <summary>
/// The player's reached achievements, kept in PlayerPrefs and saved at once.
/// </summary>
public static class PlayerProfiler {

	public static bool GetAchieve(int index){
		return PlayerPrefs.GetInt ("achieve" + index) == 1;
	}

	public static void SetAchieve(int index){
		PlayerPrefs.SetInt ("achieve" + index, 1);
		PlayerPrefs.Save ();
	}
}
