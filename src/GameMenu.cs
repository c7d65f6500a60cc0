using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// In-game menu
/// </summary>
public class GameMenu : MonoBehaviour
{
    /// <summary>
    /// Reference to instances of this GameMenu
    /// </summary>
    public static GameMenu Instance;

    /// <summary>
    /// Is the game over?
    /// </summary>
    public static bool IsEnd;

    /// <summary>
    /// The delagate which is invoked when the game is continued
    /// </summary>
    /// <remarks>
    /// Can be used to show 'Get ready!' text, etc.
    /// </remarks>
    public delegate void MethodContainer();

    /// <summary>
    /// An event which is invoked when the game is continued
    /// </summary>
    public event MethodContainer Continue;

    /// <summary>
    /// Should debug mode be enabled?
    /// </summary>
    public bool debug;

    /// <summary>
    /// The UI panel which shown during gameplay (container with labels and buttons)
    /// </summary>
    public GameObject gamePanel;

    /// <summary>
    /// The UI panel which shown when the game is paused
    /// (container with pause label and buttons)
    /// </summary>
    public GameObject pausePanel;

    /// <summary>
    /// The UI panel which shows when the game is lost
    /// (container with final label and buttons)
    /// </summary>
    public GameObject endPanel;

    /// <summary>
    /// The UI panel which shows current player information
    /// </summary>
    public GameObject userPanel;

    /// <summary>
    /// The panel shown while level is loading
    /// </summary>
    public GameObject loadingPanel;

    /// <summary>
    /// Shown instead of the end panel when CanContinue is set.
    /// </summary>
    public GameObject continuePanel;
    public GameObject infoPanel;

    public GameObject scorePanel;

    /// <summary>
    /// UI label which can be used to display statistics of a loser or a winner
    /// </summary>
    public Text finalLabel;

    /// <summary>
    /// The state of this GameMenu
    /// </summary>
    public State state;

    /// <summary>
    /// String which is displayed when the game is won
    /// </summary>
    public string winMessage = "Complete";

    /// <summary>
    /// String which is displayed when the game is lost
    /// </summary>
    public string lostMessage = "Complete";

    /// <summary>
    /// Seconds to wait until the game becomes 'Complete'
    /// </summary>
    public float endDelay = 3.0f;

    /// <summary>
    /// Can the game be continued when it is over?
    /// </summary>
    public bool CanContinue = false;

    /// <summary>
    /// Next level button
    /// </summary>
    public GameObject nextLevelButton;

    /// <summary>
    /// Image of empty star clue (used in *.cs files)
    /// </summary>
    public Sprite empty;

    /// <summary>
    /// Image of filled star clue (used in *.cs files)
    /// </summary>
    public Sprite fill;

    /// <summary>
    /// The label which displays scores (e.g. time) of the player
    /// </summary>
    public Text scoresLabel;
    public Text highScoreLabel;

    /// <summary>
    /// Scores of the player
    /// </summary>
    private int scores;

    /// <summary>
    /// Progress percents (0..3 to display stars)
    /// </summary>
    private int progress;

    /// <summary>
    /// The time scale used to restore time when unpaused
    /// </summary>
    private float tScale = 1.0f;

    /// <summary>
    /// Is current level the last-one?
    /// </summary>
    private bool isLastLevel
    {
        // The final level is the one whose number equals LevelsCount, because level numbering
        // starts at 1.
        get { return LevelsInfo.GetCurrentLevel() == LevelsInfo.LevelsCount; }
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Resets the static end flag, which would otherwise carry over from the previous scene, and
    /// restores normal time.
    /// </summary>
    void Start()
    {
        IsEnd = false;
        Time.timeScale = 1.0f;
        SoundManager.Instance.conveyer.Play();
    }

    /// <summary>
    /// Escape moves through the menu states. Loading is left out so that a press during a scene
    /// load does nothing.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (state)
            {
                case State.Pause: OnBack(); break;
                case State.Normal: OnPause(); break;
                case State.Complete: OnMenu(); break;
            }
        }

        // F1 and F2 force a win or a loss for testing.
        if (debug)
        {
            if (Input.GetKeyDown(KeyCode.F1))
            {
                OnEnd(true);
            }
            if (Input.GetKeyDown(KeyCode.F2))
            {
                OnEnd(false);
            }
        }
    }

    /// <summary>
    /// Puases time and shows pause menu
    /// </summary>
    public void OnPause()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowInterstitial();
        }
        tScale = Time.timeScale;
        Time.timeScale = 0.0f;
        gamePanel.SetActive(false);
        pausePanel.SetActive(true);
        userPanel.SetActive(false);
        state = State.Pause;
        scorePanel.SetActive(false);
        infoPanel.SetActive(false);
        SoundManager.Instance.conveyer.Pause();
    }

    /// <summary>
    /// Unpauses time and closes pause menu
    /// </summary>
    public void OnBack()
    {
        Time.timeScale = tScale;
        gamePanel.SetActive(true);
        pausePanel.SetActive(false);
        userPanel.SetActive(true);
        scorePanel.SetActive(true);
        infoPanel.SetActive(true);
        state = State.Normal;
        SoundManager.Instance.conveyer.Play();
    }

    /// <summary>
    /// Loads current level
    /// </summary>
    public void OnRestart()
    {
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Loads next level
    /// </summary>
    public void OnNextLevel()
    {
        if (!isLastLevel)
        {
            LevelsInfo.LoadLevel(LevelsInfo.GetCurrentLevel() + 1);
        }
    }

    /// <summary>
    /// Loads main menu
    /// </summary>
    public void OnMenu()
    {
        LevelsInfo.LoadLevel(0);
        state = State.Loading;
        endPanel.SetActive(false);
        pausePanel.SetActive(false);
        loadingPanel.SetActive(true);
    }

    /// <summary>
    /// Is invoked when the game is over
    /// </summary>
    /// <param name="won">If set to <c>true</c> the game was won and going to the next level is possible</param>
    public void OnEnd(bool won)
    {
        // Each overload returns early once the game has ended, so several end triggers in one
        // round start only one end sequence.
        if (state == State.Complete || IsEnd)
            return;
        IsEnd = true;
        StartCoroutine(WaitForEndGame(won));
        scores = -1;
    }

    /// <summary>
    /// Is invoked when the game is over
    /// </summary>
    /// <param name="scores">The scores of the player</param>
    public void OnEnd(int scores)
    {
        if (state == State.Complete || IsEnd)
            return;
        IsEnd = true;
        StartCoroutine(WaitForEndGame(true));
        this.scores = scores;
        SoundManager.Instance.conveyer.Pause();
        SoundManager.Instance.lose.Play();
    }

    /// <summary>
    /// Is invoked when the game is over
    /// </summary>
    /// <param name="scores">The scores of the player</param>
    /// <param name="progress">Progress percents (0..3 to display stars)</param>
    public void OnEnd(int scores, int progress)
    {
        if (state == State.Complete || IsEnd)
            return;
        IsEnd = true;
        StartCoroutine(WaitForEndGame(true));
        this.scores = scores;
        this.progress = progress;
        LevelsInfo.SetProgress(LevelsInfo.GetCurrentLevel(), progress);
    }

    /// <summary>
    /// Shows lost menu
    /// </summary>
    public void ShowLostMenu()
    {
        continuePanel.SetActive(false);
        endPanel.SetActive(true);
        nextLevelButton.SetActive(false);
        finalLabel.text = lostMessage;
        scoresLabel.text = scores.ToString();
        highScoreLabel.text = PlayerPrefs.GetInt("Score").ToString();
        if (scores >= 0)
        {
            scoresLabel.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            scoresLabel.transform.parent.gameObject.SetActive(false);
        }
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowInterstitial();
        }
    }

    /// <summary>
    /// Continues game
    /// </summary>
    public void OnContinue()
    {
        continuePanel.SetActive(false);
        state = State.Normal;
        Time.timeScale = 1.0f;
        IsEnd = false;
        Stats.Instance.missedBoxCount = 10;
        SoundManager.Instance.conveyer.Play();
        Parcels.Instance.HideItem();
        Stats.Instance.isAction = false;
        gamePanel.SetActive(true);
        userPanel.SetActive(true);
    }

    /// <summary>
    /// Waits for end game
    /// </summary>
    private IEnumerator WaitForEndGame(bool won)
    {
        // WaitForSeconds runs in scaled time, so the delay is shorter when the game is sped up. It
        // is measured before timeScale is set to 0.
        yield return new WaitForSeconds(endDelay);
        state = State.Complete;
        Time.timeScale = 0.0f;
        gamePanel.SetActive(false);
        pausePanel.SetActive(false);
        userPanel.SetActive(false);
        // When continuing is allowed, the decision passes to ContinueMenu and this coroutine
        // stops.
        if (CanContinue)
        {
            continuePanel.SetActive(true);
            yield break;
        }
        endPanel.SetActive(true);
        nextLevelButton.SetActive(!isLastLevel && LevelsInfo.HasLevels && won);
        finalLabel.text = won ? winMessage : lostMessage;
        scoresLabel.text = scores.ToString();
        if (scores >= 0)
        {
            scoresLabel.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            scoresLabel.transform.parent.gameObject.SetActive(false);
        }

        // A win unlocks the next level by saving its status.
        if (won && !isLastLevel)
        {
            LevelsInfo.SetStatus(LevelsInfo.GetCurrentLevel() + 1, true);
        }
    }

    /// <summary>
    /// The states of menu
    /// </summary>
    public enum State
    {
        /// <summary>
        /// Default state, normal gameplay
        /// </summary>
        Normal,

        /// <summary>
        /// Paused normal state
        /// </summary>
        Pause,

        /// <summary>
        /// The game is over
        /// </summary>
        Complete,

        /// <summary>
        /// Level is loading
        /// </summary>
        Loading
    }
}
