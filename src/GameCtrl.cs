using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// The running game's state the panels use: the main shooter, mission, skills, floor, weapon and
    /// car texture. The mowing, not in this part, sets IsBossLevel and MowedPercent.
    /// </summary>
    public class GameCtrl : TMonoSingleton<GameCtrl>
    {
        public Shooter MainShooter;
        public bool IsBossLevel;
        public float MowedPercent;

        public int Skill1;
        public int Skill2;
        /// <summary>
        /// Seconds each skill stays active, by skill id.
        /// </summary>
        public List<float> SkillCDList = new List<float> { 30f, 30f, 0f };

        public float Skill003DurTime;
        public int CurFloor;
        public int CurWeaponId;
        public string CarTexId;

        public TDMission TDMission
        {
            get { return TDMissionTable.GetData(DataClassHandler<GameData>.data.GetCurMissionNum()); }
        }

        /// <summary>
        /// Readies the game from the save: shooter count, floor, weapon and car texture.
        /// </summary>
        public void InitGame()
        {
            MainShooter = new Shooter();
            MainShooter.LastCount = DataClassHandler<GameData>.data.GetShooterCount();
            ChangeFloor(DataClassHandler<GameData>.data.GetGroundLv());
            ChangeWeapen(DataClassHandler<GameData>.data.GetWeaponId());
            SetCarTexture(TDMowerTable.GetData(DataClassHandler<GameData>.data.mowerData.usingId).texid);
        }

        public bool IsOverEightPerCent()
        {
            return MowedPercent > 0.8f;
        }

        public void Skill001()
        {
            Skill1 = 1;
            TMonoSingleton<Timer>.S.Post2Scale((int t) => { Skill1 = 0; }, SkillCDList[0]);
        }

        public void Skill002()
        {
            Skill2 = 1;
            TMonoSingleton<Timer>.S.Post2Scale((int t) => { Skill2 = 0; }, SkillCDList[1]);
        }

        public void Skill003(float durTime, bool isReload = false)
        {
            Skill003DurTime = durTime;
        }

        /// <summary>
        /// The grass level's coin value times the ground's multiplier.
        /// </summary>
        public BigInteger GetBaseCoin()
        {
            string value = TDValueTable.GetData(DataClassHandler<GameData>.data.grassvalueData.GrassValueLv).value;
            string multiple = TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv()).dsc;
            return new BigInteger(value) * new BigInteger(multiple);
        }

        public void ChangeFloor(int lv)
        {
            CurFloor = lv;
            var panel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel) as NewGamingPanel;
            if (panel != null)
            {
                panel.SetAddGold(TDGroundTable.GetData(lv).dsc);
                if (lv == 2)
                {
                    panel.OpenWeelPanel();
                }
            }
        }

        public void ChangeWeapen(int id)
        {
            CurWeaponId = id;
        }

        public void SetCarTexture(string texid)
        {
            CarTexId = texid;
        }
    }
}
