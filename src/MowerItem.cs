/*
 * Runs one entry in a mower list, where a mower is bought with diamonds and then chosen as the one
 * in use. InitMowerData links the entry to its saved state and table row, sets the icon and sets
 * the buy, use and in-use visuals. Later, the OnUsingMowerRefresh event updates each entry with
 * the id now in use, so every enabled entry tracks the same selection.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;

namespace SydaTia.Game
{
    public class MowerItem : MonoBehaviour
    {
        [SerializeField] private Image m_Icon;
        [SerializeField] private Button m_BuyBtn;
        [SerializeField] private Button m_UseBtn;
        /// <summary>
        /// Marker shown on the mower that is in use, in place of the use button.
        /// </summary>
        [SerializeField] private Image m_UsingBtn;

        [SerializeField] private Text m_BuyCostText;

        [SerializeField] private Image m_LockedImg;

        private int m_id;
        private MowerItemData m_data;

        private TDMower m_tddata;


        /// <summary>
        /// When no saved data exists for the id, only the icon is set and neither button gets a
        /// listener.
        /// </summary>
        public void InitMowerData(int id,ResLoader resloader)
        {
            m_id = id;
            m_data = DataClassHandler<GameData>.data.mowerData.GetMowerItemData(m_id);
            m_tddata = TDMowerTable.GetData(m_id);

            m_Icon.sprite = resloader.FindSprite("MowerIconSpritesData",m_tddata.iconid);
            m_Icon.SetNativeSize();

            if (null != m_data)
            {
                if (!m_data.unlock)
                {
                    m_BuyBtn.gameObject.SetActive(true);
                    // With no arguments, both the use button and the in-use marker are hidden
                    // while the mower is locked.
                    CheckUseBtnState();
                    m_BuyCostText.text = m_tddata.unlockCost.ToString();

                    // The locked image is shown only on the entry with id 0.
                    m_LockedImg.gameObject.SetActive(m_id == 0);
                }
                else
                {
                    m_BuyBtn.gameObject.SetActive(false);
                    bool isUsing = DataClassHandler<GameData>.data.mowerData.usingId == m_id;
                    CheckUseBtnState(isUsing,!isUsing);
                }
                m_BuyBtn.onClick.AddListener(OnClickBuy);
                m_UseBtn.onClick.AddListener(OnClickUse);
            }           
        }

        /// <summary>
        /// Only an unlocked mower can be chosen; SetUsingMower is expected to send the refresh
        /// event that updates all entries.
        /// </summary>
        private void OnClickUse()
        {
            if(null != m_data && m_data.unlock)
            {
                DataClassHandler<GameData>.data.mowerData.SetUsingMower(m_id);
            }
        }

        private void OnEnable()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnUsingMowerRefresh,OnUpdateUsing);
        }

        private void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnUsingMowerRefresh,OnUpdateUsing);
        }

        /// <summary>
        /// param[0] is the id now in use; other unlocked entries show their use button.
        /// </summary>
        private void OnUpdateUsing(int key,object[] param)
        {
            if(param.Length<=0)
            {
                return;
            }
            bool isUsing = (int)param[0] == m_id;
            CheckUseBtnState(isUsing,!isUsing && null != m_data && m_data.unlock);

            // When mower 0 becomes the one in use while its locked image is up, its locked image
            // and buy button are hidden.
            if((int)param[0]==0 && m_LockedImg.gameObject.activeSelf)
            {
                m_LockedImg.gameObject.SetActive(false);
                m_BuyBtn.gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// With 50 diamonds and an unlock cost of 80, a message is shown and nothing is spent; with
        /// 100, 80 is deducted and the mower is unlocked.
        /// </summary>
        private void OnClickBuy()
        {
            if (DataClassHandler<GameData>.data.GetDiamonNum() < m_tddata.unlockCost)
            {
                TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("ShortDiamonds"));
                return;
            }
            DataClassHandler<GameData>.data.AddDiamonNum(-m_tddata.unlockCost);

            DataClassHandler<GameData>.data.mowerData.UnlockMower(m_id);
            m_BuyBtn.gameObject.SetActive(false);
            CheckUseBtnState(false,true);
        }

        /// <summary>
        /// isusing controls the in-use marker and isuse controls the use button.
        /// </summary>
        private void CheckUseBtnState(bool isusing = false, bool isuse = false)
        {
            m_UseBtn.gameObject.SetActive(isuse);
            m_UsingBtn.gameObject.SetActive(isusing);
        }

    }
}
