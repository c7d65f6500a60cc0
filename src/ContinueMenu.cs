using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Continue menu spawned when the game is lost and game progress can be restored 
/// </summary>
public class ContinueMenu : MonoBehaviour
{
    /// <summary>
    /// Button shown user rewarded video ad when clicked
    /// </summary>
    public Button VideoAdButton;

    /// <summary>
    /// Button that shows final menu
    /// </summary>
    public Button CancelButton;

    /// <summary>
    /// Button that resumes game progress
    /// </summary>
    public Button ContinueButton;

    /// <summary>
    /// The GameObject with cancel and video ad buttons
    /// </summary>
    public GameObject FirstPanel;

    /// <summary>
    /// The GameObject with continue button
    /// </summary>
    public GameObject SecondPanel;

    /// <summary>
    /// Every time the panel is shown it starts at the ad-or-cancel choice, even after an earlier
    /// continue.
    /// </summary>
    void OnEnable()
    {
        FirstPanel.SetActive(true);
        SecondPanel.SetActive(false);
    }

    /// <summary>
    /// GameMenu.Instance must already be set by its Awake. Otherwise these listeners capture a null
    /// target.
    /// </summary>
    void Start()
    {
        VideoAdButton.onClick.AddListener(OnVideoAd);
        CancelButton.onClick.AddListener(GameMenu.Instance.ShowLostMenu);
        ContinueButton.onClick.AddListener(GameMenu.Instance.OnContinue);
    }

    /// <summary>
    /// Invoked when 'Video' button clicked
    /// </summary>
    private void OnVideoAd()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowRewardedVideo();
        }
        FirstPanel.SetActive(false);
        SecondPanel.SetActive(true);
    }
}
