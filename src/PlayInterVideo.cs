using Qarth;

namespace SydaTia.Game
{
    public class PlayInterVideo : TMonoSingleton<PlayInterVideo>
    {
        /// <summary>
        /// Shows an interstitial unless ads were bought off, as RewardPanel does.
        /// </summary>
        public void PlayAdInter(InterPlacementType type)
        {
            if (TSingleton<AdsMgr>.S.isNoAdsMode)
            {
                return;
            }
            AdDisplayer.Builder().SetForceShow(true).SetPlacementID(AdDefine.AD_PLACEMENT_MAIN_INTER).Show("Inter_" + type);
        }
    }
}
