/*
 * Shows one weapon row. InitWeaponData reads the saved weapon data and the table row, then sets
 * the icon and name and the unlock UI for the row's type. Type 0 shows nothing, type 1 shows
 * ad-watch progress, and type 2 shows a diamond price and a buy button. Unlocked weapons instead
 * show a Use button or the in-use marker. While enabled, event listeners keep the ad progress and
 * the in-use marker current, and UseWeapon and OnClickBuy change the saved data.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class WeaponItemBtn : MonoBehaviour
    {
        [SerializeField]
        Image m_Icon;
        [SerializeField]
        Text m_WeaponName;
        [SerializeField]
        Image m_UsingImg;
        [SerializeField]
        Button m_UseBtn;
        [SerializeField]
        Button m_BuyBtn;
        [SerializeField]
        GameObject   m_ADNumobj;
        [SerializeField]
        Image BlackMaskImg;
        [SerializeField]
        Text m_ADNumText;
        [SerializeField]
        Text m_DiamondText;
        
        private int m_id;
        WeaponData m_data;
        private TDWeapon m_tddata;
        private void OnEnable()
        {
            TSingleton<EventSystem>.S.Register(EventID.ShowWeaponId, OnShowWeaponId);
            TSingleton<EventSystem>.S.Register(EventID.AddWatchADCount, OnAddWatchADCount);

            // Added in OnEnable and removed in OnDisable, so it is registered once per enable.
            m_UseBtn.onClick.AddListener(UseWeapon);
        }

        private void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.ShowWeaponId, OnShowWeaponId);
            TSingleton<EventSystem>.S.UnRegister(EventID.AddWatchADCount, OnAddWatchADCount);
            m_UseBtn.onClick.RemoveListener(UseWeapon);
        }

        public void InitWeaponData(int id, ResLoader reloader)
        {
            m_id = id;
            m_data = DataClassHandler<GameData>.data.GetWeaponDataList()[id];
            m_tddata = TDWeaponTable.GetData(id);

            m_Icon.sprite= reloader.FindSprite("WeaponIconSpritesData",TDWeaponTable.GetData(id).skillImgName);
            m_WeaponName.text = TDLanguageTable.Get(m_tddata.languageId);

           
            switch (m_tddata.type)
            {
                case 0:
                    HideOrShowADImgBtn();
                    break;
                case 1:
                    HideOrShowADImgBtn(true);
                    int count = DataClassHandler<GameData>.data.GetTotalWatchADCount();
                    int num = TDWeaponTable.GetData(id).aDNum;
                    // The total ad-watch count is shown against this weapon's target; 3 watches
                    // with an aDNum of 5 shows "3/5".
                    m_ADNumText.text = count+"/"+num;                    
                    break;
                case 2:
                    HideOrShowADImgBtn(false,true);
                    // Only type 2 rows get this listener. The diamond price is read from the aDNum
                    // column.
                    m_BuyBtn.onClick.AddListener(OnClickBuy);
                    m_DiamondText.text = m_tddata.aDNum.ToString();
                    break;
                default:
                    break;
            }


            // An unlocked weapon overrides the type-specific UI set above, hiding the mask and
            // both the ad and buy elements.
            if (m_data.GetIsOnlock() != 0)
            {
                BlackMaskImg.gameObject.SetActive(false);

                HideOrShowADImgBtn();
                bool isCurrent = DataClassHandler<GameData>.data.GetWeaponId() == id;
                // Other unlocked weapons show Use, and the current weapon shows the in-use marker.
                HideOrShowUsingBtn(!isCurrent, isCurrent);
                return;
            }
            else
            {

                BlackMaskImg.gameObject.SetActive(true);
                HideOrShowUsingBtn();


                
            }


        }

        private void OnClickBuy()
        {
            int diamondNum = DataClassHandler<GameData>.data.GetDiamonNum();
            // When diamonds are short, a floating message is shown and nothing is spent or
            // unlocked.
            if (diamondNum < m_tddata.aDNum)
            {
                TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("ShortDiamonds"));
                return;
            }
            // Diamonds are deducted before the weapon is marked unlocked. SetUnlock then shows the
            // Use button, not the in-use marker.
            DataClassHandler<GameData>.data.AddDiamonNum(-m_tddata.aDNum);
            m_data.SetIsOnlock();
            SetUnlock();
        }

        void UseWeapon()
        {
            // Only this row's marker changes here; other rows change only when a ShowWeaponId
            // event reaches them.
            HideOrShowUsingBtn(false,true);
            DataClassHandler<GameData>.data.SetWeaponId(m_id);
        }

        private void OnAddWatchADCount(int key, object[] param)
        {

            // Only locked type 1 rows react. The count is one shared total, so every such row
            // compares that total against its own target.
            if (m_data.GetIsOnlock() == 0 && m_tddata.type == 1)
            {
                int count = DataClassHandler<GameData>.data.GetTotalWatchADCount();
                int num = m_tddata.aDNum;
                m_ADNumText.text = count + "/" + num;
                // Reaching the target unlocks the weapon and logs the weapon id.
                if (count >= num)
                {
                    SetUnlock();
                    m_data.SetIsOnlock();
                    TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("WeaponUnlock", m_id.ToString());
                }

            }

        }

        private void OnShowWeaponId(int key, object[] param)
        {
            if (param.Length <= 0)
            {
                return;
            }
            // Locked rows ignore the event, so their Use button and marker stay hidden.
            if (m_data.GetIsOnlock() != 0)
            {
                bool isCurrent= (int)param[0] == m_id;
                HideOrShowUsingBtn(!isCurrent, isCurrent);
            }
            
            
        }

        void SetUnlock()
        {
            BlackMaskImg.gameObject.SetActive(false);
            HideOrShowUsingBtn(true);
            HideOrShowADImgBtn();
        }
        /// <summary>
        /// Arguments left out hide the element, so a call with no arguments hides both the Use
        /// button and the marker.
        /// </summary>
        private void HideOrShowUsingBtn(bool isuse=false, bool isusing=false)
        {
            m_UseBtn.gameObject.SetActive(isuse);
            m_UsingImg.gameObject.SetActive(isusing);
        }
        /// <summary>
        /// A call with no arguments hides both the ad-progress object and the buy button.
        /// </summary>
        private void HideOrShowADImgBtn(bool isshowADImg=false,bool isshowbuyImg=false)
        {
            m_ADNumobj.SetActive(isshowADImg);
            m_BuyBtn.gameObject.SetActive(isshowbuyImg);
        }

    }
}
