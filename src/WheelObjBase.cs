/*
 * Fills one wheel slot from a TDWheel row: a positive amount shows the reward figure from
 * WheelMgr, otherwise a localized title, and the icon is looked up in the wheel sprite data.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;

namespace SydaTia.Game
{
    public class WheelObjBase : MonoBehaviour
    {
        [SerializeField] private Text m_TxtDes;
        [SerializeField] private Image m_ImgIcon;
        public void UpdateUI(TDWheel tdWheel, WheelPanel panel)
        {
            // The amount is parsed only to test its sign, and a non-numeric value makes
            // float.Parse throw.
            if(float.Parse(tdWheel.amount) > 0)
            {
                m_TxtDes.text = StringHelper.FormatBigMoney(new BigInteger(TMonoSingleton<WheelMgr>.S.GetRewardAmountStr(tdWheel.id)));
            }
            else
            {
                m_TxtDes.text = TDLanguageTable.Get(tdWheel.titleIcon);
            }

            //获取icon
            m_ImgIcon.sprite = GameplayMgr.S.MainLoader.FindSprite("WheelSpritesData", tdWheel.desIcon);


        }


    }
}
