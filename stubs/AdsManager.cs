// Stand-in for the ad service: says which ad it was asked for and shows none.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public enum AdsType { Interstitial, BannerAds }

    public static AdsManager Instance;

    void Awake()
    {
        if (Instance)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowAds(AdsType type = AdsType.Interstitial) => Debug.Log("ads: " + type);
}
