// Plain stand-ins for the services the Qarth framework wraps: ads, billing, analytics, social, audio
// and remote config. No network or store is reached; each logs what it was asked, save config, which
// answers that the app is online.
using System;
using SydaTia.Game;

namespace Qarth
{
    public static class AdDefine
    {
        public const string AD_PLACEMENT_MAIN_INTER = "MainInter";
    }

    /// <summary>No ad network: an ad is ready and, shown, reports shown and rewarded, unless the host says otherwise.</summary>
    public class AdsMgr : TSingleton<AdsMgr>
    {
        public class AdInterface
        {
            public bool isAdReady
            {
                get { return AdsMgr.S.adReady; }
            }
        }

        /// <summary>Host settings: whether an ad is ready, and whether a shown ad rewards.</summary>
        public bool adReady = true;
        public bool adRewarded = true;

        /// <summary>A paid state: false, and only a test's own call may set it.</summary>
        public bool isNoAdsMode;

        public AdInterface GetAdInterface(string rewardID)
        {
            return new AdInterface();
        }
    }

    public class AdDisplayer
    {
        public static AdDisplayerBuilder Builder()
        {
            return new AdDisplayerBuilder();
        }

        public class AdDisplayerBuilder
        {
            public delegate void AdShowResultDelegate(bool isShowSuccess, bool isRewardSuccess, string rewardID);

            private AdShowResultDelegate m_Callback;
            private string m_RewardID;
            private string m_PlacementID;

            public AdDisplayerBuilder SetOnAdShowResultCallback(AdShowResultDelegate callback)
            {
                m_Callback = callback;
                return this;
            }

            public AdDisplayerBuilder SetRewardID(string rewardID)
            {
                m_RewardID = rewardID;
                return this;
            }

            public AdDisplayerBuilder SetPlacementID(string placementID)
            {
                m_PlacementID = placementID;
                return this;
            }

            public AdDisplayerBuilder SetForceShow(bool force)
            {
                return this;
            }

            public void Show(string tag)
            {
                bool shown = AdsMgr.S.adReady;
                bool rewarded = shown && AdsMgr.S.adRewarded;
                Log.i(string.Format("Ad {0} {1}: shown {2}, rewarded {3}", m_PlacementID, tag, shown, rewarded));
                if (m_Callback != null)
                {
                    m_Callback(shown, rewarded, m_RewardID);
                }
            }
        }
    }

    /// <summary>No store: billing answers unpaid. Only a test's own call makes it pay.</summary>
    public class PurchaseMgr : TSingleton<PurchaseMgr>
    {
        private bool m_PaidForTest;

        public event Action<TDPurchase> onPurchaseSuccess;

        public void SetPaidForTest(bool paid)
        {
            m_PaidForTest = paid;
        }

        public void DoPurchase(TDPurchase data)
        {
            if (!m_PaidForTest)
            {
                Log.i("Purchase " + data.id + ": not paid");
                return;
            }
            Log.i("Purchase " + data.id + ": paid");
            if (onPurchaseSuccess != null)
            {
                onPurchaseSuccess(data);
            }
        }
    }

    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void CustomEvent(string eventName, string label = null)
        {
            Log.i("Analytics " + eventName + (label == null ? "" : " " + label));
        }
    }

    public class SocialMgr : TSingleton<SocialMgr>
    {
        public void OpenMarketRatePage()
        {
            Log.i("Open market rate page");
        }
    }

    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        public void PlaySound(string soundName)
        {
            Log.i("Play sound " + soundName);
        }
    }

    public static class SoundButton
    {
        public static string defaultClickSound = "sound_click";
    }

    public class ConfigMgr : TSingleton<ConfigMgr>
    {
        public bool isAppOnline
        {
            get { return true; }
        }
    }
}
