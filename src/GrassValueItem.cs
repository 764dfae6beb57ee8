/*
 * Shows and upgrades the grass value level in a UI panel, paid for with coins or, at times, by
 * watching a rewarded ad. InitUI fills the panel. After that, button clicks, the ad callback and
 * the coin and ground-level events re-read the saved level, look up its TDValueTable row, and
 * refresh the labels, the button overlays and the ground hint. The upgrade paths and the coin
 * handler first pass through a max-level check, which also rewrites the labels. Event handlers
 * stay registered only while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;

namespace SydaTia.Game
{
    public class GrassValueItem : MonoBehaviour
    {
        public Text LvText;
        public Text DesText;
        public Text m_UpgradeCost;
        public Button UpgradeBtn;

        public Button m_FreeAdReward;
        /// <summary>
        /// Overlay shown over the upgrade button when the upgrade can't be bought with coins.
        /// </summary>
        public Image m_MaskBtnImg;

        /// <summary>
        /// Hint about the ground level, with its text set once in Start; OnIsGround shows it and
        /// OnOnAddGroundLv hides it.
        /// </summary>
        public Image m_GroundImg;

        /// <summary>
        /// Cost of the next upgrade, read again from TDValueTable before each use, so it never
        /// outlives a level change.
        /// </summary>
        private BigInteger m_cost;

        /// <summary>
        /// Start only wires the buttons; the panel has no content until InitUI is called.
        /// </summary>
        private void Start()
        {
            UpgradeBtn.onClick.AddListener(OnGrassAddLv);

            m_FreeAdReward.onClick.AddListener(ShowFreeAD);

            m_GroundImg.GetComponentInChildren<Text>().text = TDLanguageTable.Get("UI_Tip1");
        }

        /// <summary>
        /// Registering here and unregistering in OnDisable keeps a hidden panel from reacting to
        /// coin and ground events.
        /// </summary>
        private void OnEnable()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnCoinsAdd, OnCoinAddUpdateBtnUI);
            TSingleton<EventSystem>.S.Register(EventID.OnAddGroundLv, OnOnAddGroundLv);
        }

        private void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnCoinsAdd, OnCoinAddUpdateBtnUI);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnAddGroundLv, OnOnAddGroundLv);
        }


        /// <summary>
        /// Must be called before the panel shows correct values, and again whenever the saved grass
        /// level changes outside this class.
        /// </summary>
        public void InitUI()
        {
            m_cost = new BigInteger(TDValueTable.GetData(DataClassHandler<GameData>.data.grassvalueData.GrassValueLv).cost);
            UpdateUI();
            ChangeBntUI();
            OnIsGround();
        }

        /// <summary>
        /// Runs on each coin change: once the player can afford the upgrade, both overlays go away.
        /// </summary>
        private void OnCoinAddUpdateBtnUI(int key, object[] param)
        {
            if (OnIsMaxLv())
            {
                return;
            }
            m_cost = new BigInteger(TDValueTable.GetData(DataClassHandler<GameData>.data.grassvalueData.GrassValueLv).cost);
            if (m_cost <= PlayerInfoMgr.playerCoins)
            {
                m_MaskBtnImg.gameObject.SetActive(false);
                m_FreeAdReward.gameObject.SetActive(false);
            }
            else
            {
                // If an overlay or the ad offer is already up, it is left alone, so the random
                // choice in ChangeBntUI is not rolled again on every coin event.
                if (m_MaskBtnImg.gameObject.activeSelf || m_FreeAdReward.gameObject.activeSelf)
                {
                    return;
                }
                ChangeBntUI();
            }
        }

        private void OnGrassAddLv()
        {
            if (OnIsMaxLv())
            {
                return;
            }

            // With 100 coins and a cost of 80, 80 is deducted and the level rises by one; if the
            // cost were 120, nothing changes but the UI still refreshes.
            m_cost = new BigInteger(TDValueTable.GetData(DataClassHandler<GameData>.data.grassvalueData.GrassValueLv).cost);

            if (m_cost <= PlayerInfoMgr.playerCoins)
            {

                PlayerInfoMgr.AddCoins(-m_cost);
                DataClassHandler<GameData>.data.grassvalueData.AddGrassValueLv();
            }


            UpdateUI();
            ChangeBntUI();
            OnIsGround();

        }

        private void UpdateUI()
        {
            int grasslv = DataClassHandler<GameData>.data.grassvalueData.GrassValueLv;
            LvText.text = TDLanguageTable.Get("UI_LV") + ":" + grasslv;

            DesText.text = TDLanguageTable.Get("UI_Grass")+":" + TDValueTable.GetData(grasslv).dsc;
            m_UpgradeCost.text = StringHelper.FormatBigMoney(new BigInteger(TDValueTable.GetData(grasslv).cost));
        }

        /// <summary>
        /// The ad button is disabled while the ad runs, so a second tap can't start another ad.
        /// </summary>
        private void ShowFreeAD()
        {
            m_FreeAdReward.interactable = false;
            AdDisplayer.Builder()
                    .SetOnAdShowResultCallback((isShowSuccess, isRewardSuccess, rewardID) =>
                    {
                        if (isShowSuccess && isRewardSuccess)
                        {
                            // When the level is already at max, the reward is dropped and the
                            // callback returns early.
                            if (OnIsMaxLv())
                            {
                                return;
                            }
                            m_FreeAdReward.interactable = true;

                            DataClassHandler<GameData>.data.grassvalueData.AddGrassValueLv();
                            UpdateUI();
                            ChangeBntUI();
                            OnIsGround();
                            // Counts this watched ad in the saved data.
                            DataClassHandler<GameData>.data.AddWatchCont();
                        }
                        else
                        {
                            m_FreeAdReward.interactable = true;
                        }

                    })
                    .SetRewardID("Reward0")
                    .SetPlacementID("AttributReward")
                    .Show("OnGrassAddLv");
        }

        /// <summary>
        /// Picks what covers the upgrade button when coins fall short. Before fireAutomaticData is
        /// unlocked, only the mask shows. After that, Random.Range(0, 2) returns 0 or 1, so the ad
        /// offer appears about half the time, and only if the reward ad is ready; otherwise the
        /// mask shows.
        /// </summary>
        private void ChangeBntUI()
        {
            m_cost = new BigInteger(TDValueTable.GetData(DataClassHandler<GameData>.data.grassvalueData.GrassValueLv).cost);
            if (m_cost > PlayerInfoMgr.playerCoins)
            {
                if (!DataClassHandler<GameData>.data.fireAutomaticData.IsUnlock)
                {
                    m_FreeAdReward.gameObject.SetActive(false);
                    m_MaskBtnImg.gameObject.SetActive(true);
                }
                else
                {
                    int index = Random.Range(0, 2);
                    if (index == 0 && TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                    {
                        m_FreeAdReward.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_FreeAdReward.gameObject.SetActive(false);
                        m_MaskBtnImg.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                m_MaskBtnImg.gameObject.SetActive(false);
                m_FreeAdReward.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// param[0] holds a ground level; the hint hides once that level reaches the ground value
        /// required by the current grass level's row.
        /// </summary>
        private void OnOnAddGroundLv(int key, object[] param)
        {
            if (param == null || param.Length <= 0)
            {
                return;
            }
            if (!m_GroundImg.gameObject.activeSelf)
            {
                return;
            }
            if ((int)param[0] >= TDValueTable.GetData(DataClassHandler<GameData>.data.grassvalueData.GrassValueLv).ground)
            {
                m_GroundImg.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Only ever shows the hint, when the saved ground level is below the requirement; hiding
        /// is left to OnOnAddGroundLv.
        /// </summary>
        private void OnIsGround()
        {
            int lv = DataClassHandler<GameData>.data.GetGroundLv();
            int needlv = TDValueTable.GetData(DataClassHandler<GameData>.data.grassvalueData.GrassValueLv).ground;
            if (lv<needlv)
            {
                m_GroundImg.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// A grass level of 299 or more counts as max: the labels get fixed text, the ad offer is
        /// hidden and the mask covers the button.
        /// </summary>
        private bool OnIsMaxLv()
        {
            if (DataClassHandler<GameData>.data.grassvalueData.GrassValueLv >=299)
            {
                LvText.text= "Lv:300";
                DesText.text= "Grass Value: Max";
                m_FreeAdReward.gameObject.SetActive(false);
                m_MaskBtnImg.gameObject.SetActive(true);
                return true;
            }
            return false;
        }
    }
}
