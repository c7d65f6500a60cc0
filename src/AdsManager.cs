/*
 * Keeps one persistent Appodeal ad manager that initializes interstitial and rewarded video ads,
 * shows an interstitial automatically the first time one is loaded, and exposes show methods that
 * menus call through Instance.
 */
using UnityEngine;
using AppodealAds.Unity.Api;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    public string AppKey;
    private bool hasShownAds;

    private void Awake()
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
        Appodeal.initialize(AppKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
    }

    void Update()
    {
        if (hasShownAds) return;
        // Polled every frame until the first interstitial loads; hasShownAds then stops any
        // further automatic show for the life of this object.
        if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
        {
            ShowInterstitial();
            hasShownAds = true;
            Debug.Log("ADS IN START");
        }
    }

    public void ShowInterstitial()
    {
        if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
        {
            Appodeal.show(Appodeal.INTERSTITIAL);
        }
    }

    public void ShowRewardedVideo()
    {
        // Falls back to an interstitial when no rewarded video has loaded; if neither is ready
        // nothing is shown.
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
        else if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
        {
            Appodeal.show(Appodeal.INTERSTITIAL);
        }
    }
}
