using System;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Starts the game: tables, save, game state and the HUD, then the offline reward from the time
    /// away, and records the play time once a second.
    /// </summary>
    public class GameMgr : MonoBehaviour
    {
        public static bool s_GameInNet;

        private bool m_TimeKnown;
        private long m_NetOffset;
        private float m_LastRecordTime;

        private void Start()
        {
            TableLoader.Load(TDValueTable.metaData, TDGroundTable.metaData, TDSkillTable.metaData,
                TDAttributeTable.metaData, TDWeaponTable.metaData, TDSkinItemTable.metaData, TDMowerTable.metaData,
                TDWheelTable.metaData, TDMissionTable.metaData, TDManualStrengthTable.metaData,
                TDMyAchievementTable.metaData, TDPurchaseTable.metaData);
            new PlayerInfoMgr();
            TMonoSingleton<GameCtrl>.S.InitGame();

            var panel = TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GamingPanel) as NewGamingPanel;
            panel.MainShooter = TMonoSingleton<GameCtrl>.S.MainShooter;

            PurchaseMgr.S.onPurchaseSuccess += OnPurchaseSuccess;
            TMonoSingleton<NetworkTimer>.S.GetNetTime(OnGetNetTime);
        }

        private void OnPurchaseSuccess(TDPurchase data)
        {
            DataClassHandler<GameData>.data.AddDiamonNum(data.diamond);
        }

        /// <summary>
        /// The network time in milliseconds, or null when it could not be had: then the local clock.
        /// </summary>
        private void OnGetNetTime(string text)
        {
            long local = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            long now = text == null ? local : long.Parse(text) / 1000;
            m_NetOffset = now - local;

            long last = long.Parse(DataClassHandler<GameData>.data.lastPlayTimeString);
            if (last > 0 && now > last)
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.OfflinePanel, (int)(now - last));
            }
            RecordPlayTime();
            m_TimeKnown = true;
        }

        private void RecordPlayTime()
        {
            m_LastRecordTime = Time.time;
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + m_NetOffset;
            DataClassHandler<GameData>.data.SetLastPlayTime(now.ToString());
        }

        private void Update()
        {
            if (m_TimeKnown && Time.time - m_LastRecordTime >= 1.0f)
            {
                RecordPlayTime();
            }
        }
    }
}
