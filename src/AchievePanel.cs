using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Enlist of achievements
public class AchievePanel : MonoBehaviour
{
    // Put here back button of panel
    [SerializeField] private Button _backButton;
    // Put base panel, items of achievements will be placed here
    [SerializeField] private Transform _basePanel;

    // List of achievement items for clearing.
    private List<AchieveItem> _achieves = new List<AchieveItem>();

    void Start()
    {
        // The listener is added once here, so re-initializing the panel does not stack handlers.
        _backButton.onClick.AddListener(OnBack);
    }

    // Make this panel unactive on back button pressed
    private void OnBack()
    {
        gameObject.SetActive(false);
    }

    // Initialize achieves panel with items, names and whether they are reached (from PlayerProfiler)
    public void Initialize(int achievesCount, GameObject achievePrefab, Sprite[] images, string[] texts)
    {
        // Old items are destroyed first so that repeated openings do not duplicate the list. Items
        // are indexed by achievement index, which SetAchieveState relies on.
        ClearItems();
        gameObject.SetActive(true);
        for (int i = 0; i < achievesCount; i++)
        {
            var achieveGO = Instantiate(achievePrefab);
            var item = achieveGO.transform;
            // Passing false keeps the prefab's local layout values instead of preserving its world
            // position under the UI parent.
            item.SetParent(_basePanel, false);
            var achieve = achieveGO.GetComponent<AchieveItem>();
            achieve.Initialize(images[i], texts[i], PlayerProfiler.GetAchieve(i));
            _achieves.Add(achieve);
        }
    }

    /// <summary>
    /// Before any Initialize the list is empty and there is no item to mark; Initialize reads the
    /// reached states from PlayerProfiler when the list is opened.
    /// </summary>
    public void SetAchieveState(int index, bool state)
    {
        if (index < _achieves.Count)
            _achieves[index].SetState(state);
    }

    // Destroy all achievement items
    private void ClearItems()
    {
        foreach (var item in _achieves)
        {
            Destroy(item.gameObject);
        }
        _achieves.Clear();
    }
}
