using UnityEngine;

/// <summary>
/// Main menu (when the game is started)
/// </summary>
public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Reference to an instance of this MainMenu
    /// </summary>
    public static MainMenu Instance;

    /// <summary>
    /// The main panel
    /// </summary>
    public GameObject mainPanel;

    /// <summary>
    /// The panel with settings options
    /// </summary>
    public GameObject settingsPanel;

    /// <summary>
    /// The panel with levels buttons
    /// </summary>
    public GameObject levelsPanel;

    /// <summary>
    /// The panel appears on exit
    /// </summary>
    public GameObject exitPanel;

    /// <summary>
    /// The panel shown while level is loading
    /// </summary>
    public GameObject loadingPanel;

    /// <summary>
    /// The panel with tutorial
    /// </summary>
    public GameObject tutorialPanel;

    /// <summary>
    /// The shop panel
    /// </summary>
    public GameObject shopPanel;

    /// <summary>
    /// Should the tutorial be enabled?
    /// </summary>
    public bool tutorial;

    /// <summary>
    /// The state of this MainMenu
    /// </summary>
    public State state;

    /// <summary>
    /// The states of the MainMenu
    /// </summary>
    public enum State
    {
        /// <summary>
        /// The default state (main panel shown)
        /// </summary>
        Menu,

        /// <summary>
        /// Tutorial is enabled
        /// </summary>
        Tutorial,

        /// <summary>
        /// Settings panel is shown
        /// </summary>
        Settings,

        /// <summary>
        /// Levels panel is shown
        /// </summary>
        Levels,

        /// <summary>
        /// Level is loading
        /// </summary>
        Loading,

        /// <summary>
        /// The user is inside the shop pnel
        /// </summary>
        Shop,

        /// <summary>
        /// Exit panel is shown
        /// </summary>
        Exit
    };

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Loading();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackButton();
        }
    }

    /// <summary>
    /// Initializes the main menu settings
    /// </summary>
    private void Loading()
    {
        // Keeps the screen awake while the menu runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Lets the game keep running when the app loses focus.
        Application.runInBackground = true;
        // Resets time in case the previous scene left it paused at 0.
        Time.timeScale = 1.0f;
        mainPanel.SetActive(true);
        settingsPanel.SetActive(false);
        levelsPanel.SetActive(false);
        exitPanel.SetActive(false);
    }

    /// <summary>
    /// Invoked when 'Play' button is clicked
    /// </summary>
    public void PlayButton()
    {
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Loads a level by ID
    /// </summary>
    /// <param name="id">Level ID</param>
    public void LoadLevel(int id)
    {
        state = State.Loading;
        loadingPanel.SetActive(true);
        mainPanel.SetActive(false);
        levelsPanel.SetActive(false);
        tutorialPanel.SetActive(false);
        LevelsInfo.LoadLevel(id);
    }

    /// <summary>
    /// Invoked when 'Shop' button is clicked
    /// </summary>
    public void ShopButton()
    {
        mainPanel.SetActive(false);
        shopPanel.SetActive(true);
        state = State.Shop;
    }

    /// <summary>
    /// Invoked when 'Achievements' button is clicked
    /// </summary>
    public void AchievementsButton()
    {
        AchievementsManager.Instance.ShowAchievePanel();
    }

    /// <summary>
    /// Invoked when 'Levels' button is clicked
    /// </summary>
    public void LevelsButton()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowInterstitial();
        }
        mainPanel.SetActive(false);
        levelsPanel.SetActive(true);
        state = State.Levels;
    }

    /// <summary>
    /// Invoked when 'Settings' button is clicked
    /// </summary>
    public void SettingsButton()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowInterstitial();
        }
        mainPanel.SetActive(false);
        settingsPanel.SetActive(true);
        state = State.Settings;
    }

    /// <summary>
    /// Invoked when 'Exit' button is clicked
    /// </summary>
    public void ExitButton()
    {
        Application.Quit();
    }

    /// <summary>
    /// Invoked when back button (e.g. Android standard back button) is clicked
    /// </summary>
    /// <remarks>
    /// This function should be used for all *Back* buttons, not only for button on *exit* panel
    /// </remarks>
    public void BackButton()
    {
        switch (state)
        {
            case State.Menu:
                mainPanel.SetActive(false);
                exitPanel.SetActive(true);
                state = State.Exit;
                break;

            case State.Shop:
                mainPanel.SetActive(true);
                shopPanel.SetActive(false);
                state = State.Menu;
                break;

            case State.Levels:
                mainPanel.SetActive(true);
                levelsPanel.SetActive(false);
                state = State.Menu;
                break;

            case State.Settings:
                mainPanel.SetActive(true);
                settingsPanel.SetActive(false);
                state = State.Menu;
                break;

            case State.Exit:
                mainPanel.SetActive(true);
                exitPanel.SetActive(false);
                state = State.Menu;
                break;
        }
    }
}
