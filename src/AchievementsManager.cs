using UnityEngine;

// Class which manages achievements, show achieve banner and panel with detailed info.
public class AchievementsManager : MonoBehaviour
{
    public static AchievementsManager Instance;

    public int AchievesCount { get; private set; }

    // Put here parefab of achievePanel (UI/AchievesPanel.prefab)
    [SerializeField] private GameObject _achievePrefab;

    // Put banner-prefab
    [SerializeField] private AchieveBanner _banner;

    // Images of achievements
    [SerializeField] private Sprite[] _achieveImages;

    // Achievement info texts (text)
    [SerializeField] private string[] _achieveTexts;

    // This panel enlists all achieves and shows if they are reached
    [SerializeField] private AchievePanel _achievePanel;

    /// <summary>
    /// Persistent singleton. Copies created by later scene loads destroy themselves, so the first
    /// instance and its serialized references survive.
    /// </summary>
    void Awake()
    {
        if (!Instance)
        {
            Instance = this;

            // Make persistent manager
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // The count comes from the image array. The text array must be at least as long, or
        // indexing it will throw.
        AchievesCount = _achieveImages.Length;
    }

    // Show short info banner (brief animation in the top of the screen)
    public void ShowAchievementBanner(int achieveIndex)
    {
        // The achievement is stored as reached every time the banner is shown, not only the first
        // time.
        _banner.Show(_achieveImages[achieveIndex], _achieveTexts[achieveIndex]);
        SetAchieveState(achieveIndex, true);
    }

    // Show overall info with all achieves
    public void ShowAchievePanel()
    {
        _achievePanel.Initialize(AchievesCount, _achievePrefab, _achieveImages, _achieveTexts);
    }

    /// <summary>
    /// Saves to the profile and updates the panel item, if the list has been opened.
    /// </summary>
    private void SetAchieveState(int achieveIndex, bool state)
    {
        PlayerProfiler.SetAchieve(achieveIndex);
        _achievePanel.SetAchieveState(achieveIndex, state);
    }
}
