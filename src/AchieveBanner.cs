using UnityEngine;
using UnityEngine.UI;

// Achievement info (temporary text and image)
public class AchieveBanner : MonoBehaviour
{
    // Put the image of achieve
    [SerializeField] private Image _achievementImage;

    // Put the text of achievement info
    [SerializeField] private Text _achievementText;

    // Use this funk for showing banner
    public void Show(Sprite achievementImage, string achieveTitle)
    {
        gameObject.SetActive(true);
        _achievementImage.sprite = achievementImage;
        _achievementText.text = achieveTitle;
    }

    /// <summary>
    /// Hides the banner. Show leaves it active until this runs.
    /// </summary>
    public void OnAnimEnd()
    {
        gameObject.SetActive(false);
    }
}
