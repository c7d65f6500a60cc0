using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Provides access to level info and progress
/// </summary>
public class LevelsInfo : MonoBehaviour
{
    /// <summary>
    /// Indicates whether the game contains any level
    /// </summary>
    public bool hasLevels;

    /// <summary>
    /// Indicates whether the game has only one levels scene
    /// </summary>
    public bool onlyOneLvlsScene;

    /// <summary>
    /// Indicates whether the game contains any level
    /// </summary>
    public static bool HasLevels;

    /// <summary>
    /// Amount of levels
    /// </summary>
    public int levelsCount;

    /// <summary>
    /// Amount of levels
    /// </summary>
    public static int LevelsCount;

    /// <summary>
    /// Indicates whether levels grid should be built for you (at app start) by script or you built it yourself
    /// </summary>
    public bool customLevelsGrid;

    /// <summary>
    /// Should progress (percents in stars) be shown?
    /// </summary>
    public bool useStars;

    /// <summary>
    /// Should progress (percents in stars) be shown?
    /// </summary>
    public static bool UseStars;

    /// <summary>
    /// An instance of Level prefab. Will be used to build scene when customLevelsGrid is disabled
    /// </summary>
    public Level buttonPrefab;

    /// <summary>
    /// The container for buttons. Will be used to build scene when customLevelsGrid is disabled
    /// </summary>
    public GameObject container;

    /// <summary>
    /// Copied from the inspector in Start. The static loaders depend on it, so a LevelsInfo must
    /// have started before they are used.
    /// </summary>
    private static bool OnlyOneLvlsScene = false;

    /// <summary>
    /// Publishes the inspector values as statics for use by other scenes. If more levels are set
    /// than scenes exist, the count is cut to levelCount minus 1, so with 5 scenes it becomes 4.
    /// </summary>
    private void Start()
    {
        LevelsCount = levelsCount;
        HasLevels = hasLevels;
        if (!onlyOneLvlsScene && LevelsCount > Application.levelCount - 1)
        {
            Debug.LogError("ERROR: 'LevelsCount > Application.levelCount - 1'");
            LevelsCount = levelsCount = Application.levelCount - 1;
        }
        OnlyOneLvlsScene = onlyOneLvlsScene;
        UseStars = useStars;
        if (!customLevelsGrid)
        {
            SetupGrid();
        }
    }

    /// <summary>
    /// Builds levels grid
    /// </summary>
    private void SetupGrid()
    {
        buttonPrefab.useStars = useStars;
        // Buttons are numbered from 1. Level 0 is the main menu scene.
        for (int i = 1; i <= levelsCount; i++)
        {
            Level button = Instantiate(buttonPrefab);
            button.transform.SetParent(container.transform, false);
            // Resets the scale after reparenting so that the layout group's scale does not change
            // the button size.
            button.transform.localScale = new Vector3(1, 1, 1);
            button.name = "level" + i;
            button.levelID = i;
        }
    }

    /// <summary>
    /// Gets the status (lock or unlock) of a level by it's ID
    /// </summary>
    /// <returns><c>true</c> if the level is unlocked</returns>
    /// <param name="levelID">Level I.</param>
    public static bool GetStatus(int levelID)
    {
        string key = "levelStatus" + levelID;
        // Status is stored as the strings "true" or "false". Any other value or a missing key
        // means locked.
        return PlayerPrefs.GetString(key, "false") == "true" ? true : false;
    }

    /// <summary>
    /// Gets the progress of a level by it's ID
    /// </summary>
    /// <returns>The level progress.</returns>
    /// <param name="levelID">Level I.</param>
    public static int GetProgress(int levelID)
    {
        string key = "levelProgress" + levelID;
        // A missing key counts as 0 stars.
        return PlayerPrefs.GetInt(key, 0);
    }

    /// <summary>
    /// Sets the status (lock or unlock) of a level by it's ID
    /// </summary>
    /// <param name="levelID">Level I.</param>
    /// <param name="unlocked">Should the level be unlocked?</param>
    public static void SetStatus(int levelID, bool unlocked)
    {
        var val = unlocked ? "true" : "false";
        PlayerPrefs.SetString("levelStatus" + levelID, val);
        // Saves at once so that an unlock survives an abrupt quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Sets the progress of a level by it's ID
    /// </summary>
    /// <param name="levelID">Level I.</param>
    /// <param name="progress">Progress percents (0..3)</param>
    public static void SetProgress(int levelID, int progress)
    {
        PlayerPrefs.SetInt("levelProgress" + levelID, progress);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Gets the current level
    /// </summary>
    /// <returns>ID of the current level</returns>
    /// <remarks>
    /// The ID of the current level is determined by the name of the loaded level.
    /// The name should support format '<b>D+</b>' where 'D' is any digit.
    /// That is substring*[index 5 to the end of the name]* should be parsable
    /// by the int.Parse() method
    /// </remarks>
    public static int GetCurrentLevel()
    {
        // With a single levels scene, the scene name cannot identify the level, so the number last
        // given to LoadLevel is used. It resets to 0 when the app restarts.
        if (OnlyOneLvlsScene)
        {
            return currentLevel;
        }
        int lvl;
        // The first 5 characters are dropped, so "Level3" gives 3. A name that does not parse
        // gives 0, and a name shorter than 5 characters throws.
        int.TryParse(Application.loadedLevelName.Substring(5), out lvl);
        return lvl;
    }

    /// <summary>
    /// Loads the scene with level information (e.g. 'level2')
    /// </summary>
    /// <param name="level_index">Level I.</param>
    public static void LoadLevel(int level_index)
    {
        // Remembered before loading so that GetCurrentLevel works in single-scene mode.
        currentLevel = level_index;
        if (level_index == 0)
        {
            Application.LoadLevel(0);
        }
        else
        {
            if (OnlyOneLvlsScene)
            {
                // Every level shares the scene "Level1", and the level number comes from
                // currentLevel.
                Application.LoadLevel("Level1");
            }
            else
            {
                Application.LoadLevel("Level" + level_index);
            }
        }
    }

    private static int currentLevel;
}
