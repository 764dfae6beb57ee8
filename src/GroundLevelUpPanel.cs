/*
 * Offers to raise the ground level by one step. On init it reads the current and next rows of the
 * ground table to fill the floor sprites and multiplier texts. While the level is 11 or below, it
 * also loads the next row's unlock cost and wires both buttons. Opening sets the main shooter's
 * IsUIStop flag, and both Back and UnlockNextGround clear it again. Unlocking checks coins, spends
 * NeedCost, raises the saved level and asks GameCtrl to change to the new floor.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GroundLevelUpPanel : AbstractPanel
    {

        [SerializeField]
        private Button m_NotNowgBtn;
        [SerializeField] 
        private Button m_CostBtn;

        [SerializeField]
        private Text m_TitleTest;
        [SerializeField]
        private Text m_Text;

        /// <summary>
        /// Snapshot of the level taken during init and used only for the level cap check.
        /// </summary>
        private int CurGroundLv;
        
        /// <summary>
        /// Parsed from the next row's unlockCost string; left at its default when the level is
        /// above the cap.
        /// </summary>
        private BigInteger NeedCost;

        [SerializeField] 
        private Image m_NextFloorUI;
        [SerializeField] 
        private Image m_CurFloorUI;
        [SerializeField] 
        private Image m_TopFloorUI;
        [SerializeField]
        private Text m_NextValueText;
        [SerializeField]
        private Text m_CurValueText;

        private string NextString;
        private string CurString;

        
        protected override void OnUIInit()
        {
            base.OnUIInit();

            // Reads row level + 1, so the table needs a row one past the current level.
            NextString = TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv() + 1).uI;
            CurString = TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv()).uI;

            m_TopFloorUI.sprite = FindSprite(NextString);
            m_NextFloorUI.sprite = FindSprite(NextString);
            m_CurFloorUI.sprite = FindSprite(CurString);

            m_CurValueText.text = "X"+ TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv()).dsc;
            m_NextValueText.text ="X"+ TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv() + 1).dsc;

            CurGroundLv = DataClassHandler<GameData>.data.GetGroundLv();

            // At level 12 or higher the cost text, button sprite and listeners are never set, so
            // neither button reacts.
            if (CurGroundLv <= 11)
            {
                string str = TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv() + 1).unlockCost;

                NeedCost = new BigInteger(str);

                m_Text.text= StringHelper.FormatBigMoney(NeedCost);

                // Picks one of two sprites by whether coins cover the cost. The sprite is set only
                // here and is not refreshed by this class if coins change while the panel is open.
                if (PlayerInfoMgr.playerCoins < NeedCost)
                {
                    m_CostBtn.transform.GetComponent<Image>().sprite = FindSprite("TanKuanghui");
                }
                else
                {
                    m_CostBtn.transform.GetComponent<Image>().sprite = FindSprite("TanKuanglv");
                }

                if (m_NotNowgBtn != null)
                {
                    m_NotNowgBtn.onClick.AddListener(Back);
                }

                if (m_CostBtn != null)
                {
                    m_CostBtn.onClick.AddListener(UnlockNextGround);
                }
            }

        }

        void Back()
        {
            CloseSelfPanel();
            TMonoSingleton<GameCtrl>.S.MainShooter.IsUIStop = false;
        }


        /// <summary>
        /// Coins are checked again here because the cost button stays clickable even when its
        /// sprite shows the player is short.
        /// </summary>
        void UnlockNextGround()
        {
            if (PlayerInfoMgr.playerCoins < NeedCost)
            {
                return;
            }

            DataClassHandler<GameData>.data.myAchievementData.AddValue(3);

            // Logs the level before AddGroundLv raises it.
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("GroundLV",DataClassHandler<GameData>.data.GetGroundLv().ToString());
            
            // The level is read again after AddGroundLv, so ChangeFloor receives the new level.
            CloseSelfPanel();
            PlayerInfoMgr.AddCoins(-NeedCost);
            DataClassHandler<GameData>.data.AddGroundLv();
            TMonoSingleton<GameCtrl>.S.ChangeFloor(DataClassHandler<GameData>.data.GetGroundLv());
            TMonoSingleton<GameCtrl>.S.MainShooter.IsUIStop = false;
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Stays true until Back or UnlockNextGround resets it.
            TMonoSingleton<GameCtrl>.S.MainShooter.IsUIStop = true;
            m_TitleTest.text = TDLanguageTable.Get("Land_Des");
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            // The arguments are checked here but not used any further.
            if (args == null || args.Length <= 0)
            {
                return;
            }
        }

        private void OnClosePanel()
        {
            CloseSelfPanel();
        }
    }
}
