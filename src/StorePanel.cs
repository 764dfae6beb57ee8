/*
 * Sells four diamond packs: each button looks up its purchase row by a fixed key and hands it to
 * PurchaseMgr. The main shooter is paused from OnUIInit and resumed only by the close button.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using SydaTia.Game;
namespace SydaTia.Game
{
    public class StorePanel : AbstractPanel
    {
        [SerializeField] private Button m_30Btn;
        [SerializeField] private Button m_70Btn;
        [SerializeField] private Button m_160Btn;
        [SerializeField] private Button m_360Btn;

        [SerializeField] private Button m_ClosePanel;

        protected override void OnUIInit()
        {
            m_30Btn.onClick.AddListener(OnBuy30Diamond);
            m_70Btn.onClick.AddListener(OnBuy70Diamond);
            m_160Btn.onClick.AddListener(OnBuy160Diamond);
            m_360Btn.onClick.AddListener(OnBuy360Diamond);
            // Closing is the only place that unpauses the shooter; buying leaves the panel open
            // and the shooter paused.
            m_ClosePanel.onClick.AddListener(() => { CloseSelfPanel(); TMonoSingleton<GameCtrl>.S.MainShooter.IsUIStop = false; });
            TMonoSingleton<GameCtrl>.S.MainShooter.IsUIStop = true;
        }

        private void OnBuy30Diamond()
        {
            OnClickBuy(TDPurchaseTable.GetData("p1"));
        }
        private void OnBuy70Diamond()
        {
            OnClickBuy(TDPurchaseTable.GetData("p2"));
        }
        private void OnBuy160Diamond()
        {
            OnClickBuy(TDPurchaseTable.GetData("p3"));
        }
        private void OnBuy360Diamond()
        {
            OnClickBuy(TDPurchaseTable.GetData("p4"));
        }

        private void OnClickBuy(TDPurchase data)
        {

            // A key with no table row makes the tap do nothing, so no purchase starts.
            if (data == null)
            {
                return;
            }
            PurchaseMgr.S.DoPurchase(data);
        }
    }
}
