using UnityEngine;
using UnityEngine.UI;

// Item of achieve panel (enlist of achievements)
public class AchieveItem : MonoBehaviour
{
    // Put here the image of achieve
    [SerializeField] private Image _image;
    // Put here the text of achieve info
    [SerializeField] private Text _text;

    // Call this funk on start
    public void Initialize(Sprite image, string title, bool isReached)
    {
        _image.sprite = image;
        _text.text = title;
        SetState(isReached);
    }

    // If achieve is reached make it's alpha chanel equal 1
    public void SetState(bool isReached)
    {
        var col = _image.color;
        // Unreached achievements are drawn at half opacity. Only the alpha changes, so the tint
        // set in the prefab is kept.
        col.a = isReached ? 1f : 0.5f;
        _image.color = col;
    }
}
