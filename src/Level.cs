using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level button
/// </summary>
/// <remarks>
/// Usually this script is added on a prefab
/// </remarks>
public class Level : MonoBehaviour
{
    /// <summary>
    /// The level index
    /// </summary>
    public int levelID;

    /// <summary>
    /// Is the level unlocked?
    /// </summary>
    public bool unlocked;

    /// <summary>
    /// The level button image when the level is unlocked
    /// </summary>
    public Sprite unlockImage;

    /// <summary>
    /// The level button image when the level is locked
    /// </summary>
    public Sprite lockImage;

    /// <summary>
    /// Should progress (percents in stars) be shown?
    /// </summary>
    public bool useStars;

    /// <summary>
    /// Array of images of three stars depicting the level progress
    /// </summary>
    public Image[] stars;

    /// <summary>
    /// Image of empty star clue
    /// </summary>
    public Sprite empty;

    /// <summary>
    /// Image of filled star clue
    /// </summary>
    public Sprite fill;

    /// <summary>
    /// The level button
    /// </summary>
    public GameObject LevelButton;

    /// <summary>
    /// The level id label
    /// </summary>
    private Text _levelLabel;

    /// <summary>
    /// The level button
    /// </summary>
    private Button _levelButton;

    /// <summary>
    /// The level button image
    /// </summary>
    private Image _levelImage;

    /// <summary>
    /// Each button wires itself up and reads saved progress on start, after SetupGrid has assigned
    /// levelID.
    /// </summary>
    void Start()
    {
        _levelImage = LevelButton.GetComponent<Image>();
        _levelButton = LevelButton.GetComponent<Button>();
        _levelLabel = LevelButton.GetComponentInChildren<Text>();
        _levelButton.onClick.AddListener(OnClick);
        GetLevelInfo();
    }

    /// <summary>
    /// Retrieves available progress info from the PlayerPrefs
    /// </summary>
    private void GetLevelInfo()
    {
        // Levels 1 and below are always unlocked. Higher levels read their saved status.
        if (levelID > 1)
        {
            unlocked = LevelsInfo.GetStatus(levelID);
        }
        else
        {
            unlocked = true;
        }
        _levelLabel.text = levelID.ToString();
        _levelLabel.enabled = unlocked;
        if (useStars && unlocked)
        {
            // The saved progress is the number of filled stars, 0 to 3. The loop assumes the stars
            // array has at least 3 entries.
            int progress = LevelsInfo.GetProgress(levelID);
            for (int i = 0; i < 3; i++)
            {
                stars[i].sprite = (i < progress) ? fill : empty;
            }
        }
        else
        {
            // Hidden stars stay hidden if the button is refreshed later, because nothing
            // re-enables them.
            foreach (Image star in stars)
            {
                star.enabled = false;
            }
        }
        _levelImage.sprite = (unlocked) ? unlockImage : lockImage;
    }

    /// <summary>
    /// Invoked when button is pressed
    /// </summary>
    private void OnClick()
    {
        // A click on a locked level does nothing.
        if (unlocked)
            MainMenu.Instance.LoadLevel(levelID);
    }
}
