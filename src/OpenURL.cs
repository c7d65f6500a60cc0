using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// RequireComponent ensures the Button that Awake looks up is present.
/// </summary>
[RequireComponent(typeof(Button))]
public class OpenURL : MonoBehaviour
{
    // Button for opening specific url's
    private Button _button;

    // Put url in here (http//..., mailto..., etc)
    [SerializeField] private string _url = "https://play.google.com/store/apps/developer?id=Sample+Developer";

    // Init
    void Awake()
    {
        _button = GetComponent<Button>();
        // The listener is added in Awake, so it is registered even if the object is disabled
        // before Start.
        _button.onClick.AddListener(OnClick);
    }

    // Open url stored in open url string.
    private void OnClick()
    {
        Application.OpenURL(_url);
    }
}
