using UnityEngine;

namespace DranoVel
{
    /// <summary>
    /// The game's ad settings: the range and delay of rewarded coins; hides the Google banner.
    /// </summary>
    public class AdManager : MonoBehaviour
    {
        public static AdManager Instance;

        public int minRewardedCoins;
        public int maxRewardedCoins;
        public float rewardDelay;

        void Awake()
        {
            Instance = this;
        }

        public void HideBanner()
        {
            FenvitixAdsManagers.Instance.HideBannerAds();
        }
    }
}
