/*
 * Keeps the player's persistent progress: currencies held as big integers with string copies, many
 * counters and flags, and per-item records for skills, attributes, weapons, skins, mowers and
 * achievements built from the TD tables. Changes are reported through SetDataDirty to the static
 * recorder on PlayerInfoMgr, and PlayerInfoMgr's constructor hands that recorder to EnableAutoSave
 * after loading the "PlayerInfo" file. A fresh save is filled by InitWithEmptyData, while a loaded
 * one passes through OnDataLoadFinish, which creates any sub-object that came back null and
 * rebinds the nested handlers to the recorder. The keyed sub-objects keep a serialized list plus a
 * dictionary built lazily from it, and both must be updated together. Many setters also send
 * EventSystem events or call GameCtrl so the scene can react.
 */
using System;
using System.Collections.Generic;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Root save object whose data PlayerInfoMgr exposes as its static data.
    /// </summary>
    public class GameData : IDataClass
    {
        /// <summary>
        /// Private working copies of the three amounts. The public strings strCoins, totalCoins and
        /// strExp hold the same values as text, and every adder rewrites the matching string after
        /// changing the number.
        /// </summary>
        private BigInteger m_GoldCount;
        private BigInteger m_EXPCount;
        private BigInteger m_GoldTotalCount;

        /// <summary>
        /// Only SetGrassSkin writes this field outside initialization.
        /// </summary>
        public int m_CurGrassSkin;
        public int Skill003DurTime;

        public SkillData m_SkillData;
        public List<SkillData> m_SkillDataList;

        public AttributeData m_AttributeData;
        public List<AttributeData> m_AttributeDataList;

        public WeaponData m_WeaponData;
        public List<WeaponData> m_WeaponDataList;

        public int m_WeaponId;
        public int m_PlayerLevel;
        public int m_FirstLandingDay;
        public int m_IsNextDayReward;

        /// <summary>
        /// Text forms of gold, lifetime gold and experience. These are parsed back into the
        /// BigInteger caches on init or on first access.
        /// </summary>
        public string strCoins;
        public string totalCoins;
        public string strExp;
        public string lastPlayTimeString;
        public string fistStartTimeString;
        public WheelData wheelData;
        public SkinData skinData;
        public bool IsDoubleCut;
        public GrassValueData grassvalueData;
        public FireAutomaticData fireAutomaticData;
        public FireManualData fireManualData;
        public MyAchievementData myAchievementData;
        public int AdsCount;
        public int MissionCount;
        public int m_IsStarGrade;
        public int m_IsOnlockGudie;
        public int m_WatchCont;
        public int m_FirstFreeADSkill;
        public int m_TotalWatchADCount;
        public int CurShooterCount;
        public int GroundLv;
        public int TapSkill001Times;
        public int TapSkill002Times;
        public int TapSkill003Times;
        public int WheelTapTimes;
        public int AddShooterTimes;
        /// <summary>
        /// Holds no useful values, only entries of 1. Its Count is the number of skills currently
        /// in cooldown.
        /// </summary>
        public List<int> m_InCDSkillList;
        public BoxShowData BoxData;
        public int GroundNUm;
		public int DiamondNum;		//回收物质
        public MowerData mowerData;
        /// <summary>
        /// Holds at most four recent entries; see AddBoxCountList.
        /// </summary>
        public List<string> BoxCountList;
        public int GuidCount;

        public GameData()
        {
            // Binds this object to the shared recorder so that SetDataDirty calls reach the
            // autosave that PlayerInfoMgr enables.
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public void SetDoubleCut()
        {
            IsDoubleCut = true;
            SetDataDirty();
        }

        public bool GetDoubleCut()
        {
            return IsDoubleCut;
        }

        /// <summary>
        /// Builds a default save. Coins, total coins and experience are only defaulted when their
        /// strings are empty, so ResetData keeps existing currency and experience while resetting
        /// everything else listed here.
        /// </summary>
        public override void InitWithEmptyData()
        {
            if (string.IsNullOrEmpty(strCoins))
            {
                strCoins = "0";
            }

            if (string.IsNullOrEmpty(totalCoins))
            {
                totalCoins = "0";
            }

            // "0" is the baseline that SetLastPlayTime compares against with long.Parse, so the
            // first real timestamp always replaces it.
            lastPlayTimeString = "0";
            // Stored as a long date string and parsed back by GetPassDay, so the text must remain
            // readable by DateTime.Parse.
            fistStartTimeString = DateTime.Now.ToLongDateString();
            m_GoldCount = new BigInteger(strCoins);
            m_GoldTotalCount = new BigInteger(totalCoins);
            if (string.IsNullOrEmpty(strExp)) strExp = "0";
            m_EXPCount = new BigInteger(strExp);

            
            TapSkill001Times = 0;
            TapSkill002Times = 0;
            TapSkill003Times = 0;
            WheelTapTimes = 0;

            // Starting shooter count for a new save; SetShooterCount overwrites it.
            CurShooterCount = 250;

            Skill003DurTime = 0;
            IsDoubleCut = false;
            m_CurGrassSkin = 0;
            MissionCount = 0;
            AdsCount = 0;
            GuidCount = 0;
            GroundNUm = 1;
            BoxCountList = new List<string>();

            // One SkillData per row of TDSkillTable, in table order. After the loop, m_SkillData
            // refers to the last row's record.
            m_SkillDataList = new List<SkillData>();
            for (int i = 0; i < TDSkillTable.count; i++)
            {
                 TDSkill dataItem = TDSkillTable.dataList[i];
				 m_SkillData = new SkillData();
                m_SkillData.SetData(dataItem);
                m_SkillDataList.Add(m_SkillData);
            }

            m_AttributeDataList = new List<AttributeData>();
            for (int i = 0; i < TDAttributeTable.count; i++)
            {
                TDAttribute dataItem = TDAttributeTable.dataList[i];
				m_AttributeData = new AttributeData();
                m_AttributeData.SetData(dataItem);
                m_AttributeDataList.Add(m_AttributeData);
            }
			
			// The weapon list below follows TDWeaponTable order; ReduceLevelUnlockWeapenADCount
			// indexes it by position.
			m_WeaponId = 0;
            m_WeaponDataList = new List<WeaponData>();
            for (int i = 0; i < TDWeaponTable.count; i++)
            {
                TDWeapon dataItem = TDWeaponTable.dataList[i];
				m_WeaponData = new WeaponData();
                m_WeaponData.SetData(dataItem);
                m_WeaponDataList.Add(m_WeaponData);
            }

            m_InCDSkillList = new List<int>();
			//是否是五颗星推荐
            m_IsStarGrade = 0;
            m_IsOnlockGudie = 0;
            m_WatchCont = 0;
            m_FirstFreeADSkill = 0;
            m_PlayerLevel = 1;
            m_TotalWatchADCount = 0;
            // Only the day of the month (1 to 31) is kept, not a full date.
            m_FirstLandingDay = DateTime.Today.Day;
            m_IsNextDayReward = 0;
            skinData = new SkinData();
            // Seeds one skin record per skin table row. Mower and achievement data below are
            // seeded the same way from their tables.
            skinData.InitSkinData();
            wheelData = new WheelData();
            BoxData = new BoxShowData();
            BoxData.InitBoxData();
			//交通工具
            mowerData = new MowerData();
            mowerData.InitMowerData();
            myAchievementData = new MyAchievementData();
            myAchievementData.InitAchievementData();
            grassvalueData = new GrassValueData();
            fireAutomaticData = new FireAutomaticData();
            fireManualData = new FireManualData();
            GroundLv = 1;
            AddShooterTimes = 0;
			DiamondNum = 0;
            // Marks the whole object dirty once so the freshly built save is written by autosave.
            SetDataDirty();
        }

        /// <summary>
        /// Negative num spends diamonds, and the result is clamped at zero. For example, 3 plus -5
        /// gives 0 rather than -2.
        /// </summary>
        public void AddDiamonNum(int num)
        {
            DiamondNum += num;
            if (DiamondNum < 0)
            {
                DiamondNum = 0;
            }
            SetDataDirty();
            TSingleton<EventSystem>.S.Send(EventID.OnAddDiamon);
        }

        public int GetDiamonNum()
        {
            return DiamondNum;
        }

        public void AddGroundNum()
        {
            // The guard lets a call run while the count is 8 or less, so the largest value
            // reachable here is 9.
            if (GroundNUm > 8)
            {
                return;
            }

            GroundNUm++;
            SetDataDirty();
            //草坪达到8块且第一次进入8草块的时候请求五星推荐
            if (GroundNUm == 8 && GetIsStarGrade() == 0)
            {
                if(TSingleton<ConfigMgr>.S.isAppOnline)
                {
                    SetIsStarGrade();
                }
                
            }
        }

        public int GetAddShooterTimes()
        {
            return AddShooterTimes;
        }

        public void AddTapShooterTimes()
        {
            AddShooterTimes++;
            SetDataDirty();
        }

        public int GetGroundLv()
        {
            return GroundLv;
        }

        public int GetSkill001TapTimes()
        {
            return TapSkill001Times;
        }

        public void AddSkill001TapTimes()
        {
            TapSkill001Times++;
            SetDataDirty();
        }

        public int GetSkill002TapTimes()
        {
            return TapSkill002Times;
        }

        public void AddSkill002TapTimes()
        {
            TapSkill002Times++;
            SetDataDirty();
        }

        public int GetSkill003TapTimes()
        {
            return TapSkill003Times;
        }

        public void AddSkill003TapTimes()
        {
            TapSkill003Times++;
            SetDataDirty();
        }

        public int GetWheelTapTimes()
        {
            return WheelTapTimes;
        }

        public void AddWheelTapTimes()
        {
            WheelTapTimes++;
            SetDataDirty();
        }

        public void AddGroundLv()
        {
            GroundLv++;
            SetDataDirty();
            // The new level travels with the event, so listeners need not read it back.
            TSingleton<EventSystem>.S.Send(EventID.OnAddGroundLv, GroundLv);
        }

        public void SetShooterCount(int Count)
        {
            CurShooterCount = Count;
            SetDataDirty();
        }

        public int GetShooterCount()
        {
            return CurShooterCount;
        }

        /// <summary>
        /// Runs after a save is loaded. Sub-objects that are null in the loaded data are created
        /// and seeded, and the existing ones keep their loaded contents.
        /// </summary>
        public override void OnDataLoadFinish()
        {
            if (wheelData == null)
            {
                wheelData = new WheelData();
            }
            if (skinData == null)
            {
                skinData = new SkinData();
                skinData.InitSkinData();
            }
            if (mowerData == null)
            {
                mowerData = new MowerData();
                mowerData.InitMowerData();
                // Only in the branch where mower data was absent: mower 0 is unlocked and the
                // diamond count is zeroed, so a save that gains mower data here starts with the
                // first mower available.
                mowerData.UnlockMower(0);
				DiamondNum = 0;
            }
            if (BoxData == null)
            {
                BoxData = new BoxShowData();
                BoxData.InitBoxData();
            }
            if (myAchievementData == null)
            {
                myAchievementData = new MyAchievementData();
                myAchievementData.InitAchievementData();
            }

            if (string.IsNullOrEmpty(fistStartTimeString))
            {
                fistStartTimeString = DateTime.Now.ToLongDateString();
            }

            if (BoxCountList == null)
            {
                BoxCountList = new List<string>();
                // Only this backfill marks the object dirty; the other backfills rely on their own
                // Init calls or later changes to trigger a save.
                SetDataDirty();
            }

            // Nested handlers are rebound to the shared recorder so their own SetDataDirty calls
            // reach autosave. grassvalueData and the fire data objects are not rebound here.
            wheelData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
            skinData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
            mowerData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
            myAchievementData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        /// <summary>
        /// "0" empties the list. Any other value is appended, and once a fifth entry arrives the
        /// oldest is dropped. For example, adding a, b, c, d, e leaves b, c, d, e. Both paths mark
        /// the data dirty and send OnAddBoxCountList.
        /// </summary>
        public void AddBoxCountList(string count)
        {
            if (count == "0")
            {
                BoxCountList.Clear();
            }
            else
            {
                  BoxCountList.Add(count);
                //数量
                if (BoxCountList.Count > 4)
                {
                    BoxCountList.RemoveAt(0);
                    SetDataDirty();
                    TSingleton<EventSystem>.S.Send(EventID.OnAddBoxCountList);
                    return;
                }
            }
            SetDataDirty();

            TSingleton<EventSystem>.S.Send(EventID.OnAddBoxCountList);
        }

        public int GetIsNextDayReward()
        {
            return m_IsNextDayReward;
        }

        public void SetIsNextDayReward()
        {
            m_IsNextDayReward = 1;
            SetDataDirty();
        }

        public int GetFirstLandingDay()
        {
            return m_FirstLandingDay;
        }


        public List<WeaponData> GetWeaponDataList()
        {
            return m_WeaponDataList;
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        public void ResetData()
        {
            // Goes through the same path as a new save, so currency and experience strings that
            // are already set survive (see InitWithEmptyData).
            InitWithEmptyData();
        }

        /// <summary>
        /// 保存技能003持续时间
        /// </summary>
        public void SaveSkill003DurTime(int Time)
        {
            Skill003DurTime = Time;
            SetDataDirty();
        }

        /// <summary>
        /// The duration is saved as an int and widened to float on read.
        /// </summary>
        public float GetSkill003DurTime()
        {
            return Skill003DurTime;
        }

        public void SetGrassSkin(int id)
        {
            m_CurGrassSkin = id;
        }

        public int GetGrassSkin()
        {
            return m_CurGrassSkin;
        }

        public int GetPlayerLevel()
        {
            return m_PlayerLevel;
        }

        public void AddPlayerLevel()
        {
            m_PlayerLevel++;
            SetDataDirty();
        }

        public int GetWatchCont()
        {
            return m_WatchCont;
        }

        public void AddWatchCont()
        {
            m_WatchCont ++;
            SetDataDirty();
        }

        public int GetWeaponId()
        {
            return m_WeaponId;
        }
        /// <summary>
        /// Applies the weapon to GameCtrl and notifies listeners before marking the data dirty.
        /// Callers get the scene change as well as the stored id.
        /// </summary>
        public void SetWeaponId(int id)
        {
            m_WeaponId = id;
            TMonoSingleton<GameCtrl>.S.ChangeWeapen(id);
            TSingleton<EventSystem>.S.Send(EventID.ShowWeaponId, id);
            SetDataDirty();
        }
        public int GetIsStarGrade()
        {
            return m_IsStarGrade;
        }
        public void SetIsStarGrade()
        {
            m_IsStarGrade = 1;
            SetDataDirty();
        }
        public int GetIsOnlockGuide()
        {
            return m_IsOnlockGudie;
        }
        /// <summary>
        /// Increments rather than setting a flag, so the value counts guide unlocks;
        /// GetIsOnlockGuide returns that count.
        /// </summary>
        public void SetIsOnLockGuide()
        {
            m_IsOnlockGudie ++;
            SetDataDirty();
        }
        public List<SkillData> GetSkillDataList()
        {
            return m_SkillDataList;
        }

        public List<AttributeData> GetAttributeDataList()
        {
            return m_AttributeDataList;
        }
        //局内使用
        public void InitCurMissionNum()
        {
            MissionCount = 0;
            SetDataDirty();
        }
        //局内使用
        public int GetCurMissionNum()
        {
            return MissionCount;
        }

        public int GetGuidCount()
        {
            return GuidCount;
        }

        /// <summary>
        /// Returns the count after the increment. AddAdsCount and AddMissionNum below follow the
        /// same pattern.
        /// </summary>
        public int AddGuidCount()
        {
            GuidCount++;
            SetDataDirty();
            return GuidCount;
        }

        public int GetAdsCount()
        {
            return AdsCount;
        }

        public int AddAdsCount()
        {
            AdsCount++;
            SetDataDirty();
            return AdsCount;
        }

        public int AddMissionNum()
        {
            MissionCount++;
            SetDataDirty();

            return MissionCount;
        }
      
        /// <summary>
        /// Rebuilds the cached amount from strCoins when the cache is null, so the string remains
        /// the source if the cache is missing.
        /// </summary>
        public BigInteger GetCoins()
        {
            if (m_GoldCount == null)
            {
                m_GoldCount = new BigInteger(strCoins);
            }

            return m_GoldCount;
        }
        #region Total Coins


        public BigInteger GetTotalCoins()
        {
            if (m_GoldTotalCount == null)
            {
                m_GoldTotalCount = new BigInteger(totalCoins);
            }

            return m_GoldTotalCount;
        }
        #endregion
        /// <summary>
        /// Keeps the lifetime gold figure and its string copy in step, clamping the stored value at
        /// zero.
        /// </summary>
        public void AddTotalCoins(BigInteger count)
        {
            if (m_GoldTotalCount == null)
            {
                m_GoldTotalCount = new BigInteger(totalCoins);
            }

            if (count <= 0)
            {
                m_GoldTotalCount -= count;
            }
            else
            {
                m_GoldTotalCount += count;
            }

            if (m_GoldTotalCount < 0)
            {
                m_GoldTotalCount = 0;
            }

            totalCoins = m_GoldTotalCount.ToString();
            SetDataDirty();
        }

        /// <summary>
        /// Applies the change to current gold, clamps it at zero, then passes the same unclamped
        /// count to AddTotalCoins. For example, 3 gold with count -5 ends at 0 gold, and
        /// AddTotalCoins still receives -5. PlayerInfoMgr.AddCoins wraps this call and also sends
        /// OnCoinsAdd.
        /// </summary>
        public void AddGoldCount(BigInteger count)
        {
            if (m_GoldCount == null)
            {
                m_GoldCount = new BigInteger(strCoins);
            }

            m_GoldCount += count;

            if (m_GoldCount < 0)
            {
                m_GoldCount = 0;
            }
            strCoins = m_GoldCount.ToString();
            AddTotalCoins(count);
            SetDataDirty();
        }

        public BigInteger GetExpCount()
        {
            if (m_EXPCount == null)
            {
                m_EXPCount = new BigInteger(strExp);
            }

            return m_EXPCount;
        }

        /// <summary>
        /// Same lazy-rebuild, add and clamp pattern as gold: 10 experience plus -15 stores 0 and
        /// sets strExp to "0".
        /// </summary>
        public void AddExpCount(BigInteger count)
        {
            if (m_EXPCount == null)
            {
                m_EXPCount = new BigInteger(strExp);
            }

            m_EXPCount += count;

            if (m_EXPCount < 0)
            {
                m_EXPCount = 0;
            }
            strExp = m_EXPCount.ToString();
            SetDataDirty();
        }

        /// <summary>
        /// Replaces experience outright instead of adding, with the same zero floor.
        /// </summary>
        public void SetExpCont(BigInteger count)
        {
            m_EXPCount = count;
            if (m_EXPCount < 0)
            {
                m_EXPCount = 0;
            }

            strExp = m_EXPCount.ToString();
            SetDataDirty();
        }

        /// <summary>
        /// Compares both values as longs, so the stored time only moves forward. A value that is
        /// not an integer makes long.Parse throw a FormatException.
        /// </summary>
        public void SetLastPlayTime(string time)
        {
            if (long.Parse(time) > long.Parse(lastPlayTimeString))
            {
                lastPlayTimeString = time;
                SetDataDirty();
            }
        }

        public int GetInCDSkillList()
        {
            return m_InCDSkillList.Count;
        }

        public void AddInCDSkillList()
        {
            m_InCDSkillList.Add(1);
            SetDataDirty();
        }

        /// <summary>
        /// Removes one entry when the list has any, so calling it on an empty list leaves the count
        /// at 0 but still marks the data dirty.
        /// </summary>
        public void RemvoeInCDSkillList()
        {
            int count = m_InCDSkillList.Count;

            if (count > 0)
            {
                m_InCDSkillList.RemoveAt(count - 1);
            }

            SetDataDirty();
        }

        public int GetIsFirstFreeADSkill()
        {
            return m_FirstFreeADSkill;
        }

        public void AddFirstFreeADSkill()
        {
            m_FirstFreeADSkill++;
            SetDataDirty();
        }

        public int GetTotalWatchADCount()
        {
            return m_TotalWatchADCount;
        }

        /// <summary>
        /// The event is sent before SetDataDirty, so listeners see the new count immediately.
        /// </summary>
        public void AddTotalWatchADCount()
        {
            m_TotalWatchADCount ++;
            TSingleton<EventSystem>.S.Send(EventID.AddWatchADCount);
            SetDataDirty();
        }

        public void ReduceLevelUnlockWeapenADCount(int id)
        {
            // The argument is used as a list position, not looked up by weapon id. The list is in
            // TDWeaponTable order from InitWithEmptyData, and an index outside the list throws.
            m_WeaponDataList[id].ReduceADCount();
        }

		/// <summary>
        /// 获取已经过去了几天
        /// </summary>
        /// <returns>The pass day.</returns>
        public int GetPassDay()
        {
            // Counts calendar days between the first start and now by day-of-year difference,
            // corrected across years by the days between the two January firsts. For example, a
            // start on day 365 of a 365-day year and now on day 1 of the next year gives 1 - 365 =
            // -364, plus 365, which is 1.
            var prev = DateTime.Parse(fistStartTimeString);
            var next = DateTime.Now;
            int count = next.DayOfYear - prev.DayOfYear;

            if (next.Year != prev.Year)
            {
                count += (new DateTime(next.Year, 1, 1) - new DateTime(prev.Year, 1, 1)).Days;
            }
            return count;
        }
    }

    #region 草坪耐久
    /// <summary>
    /// Lawn durability level record.
    /// </summary>
    public class GrassValueData : DataDirtyHandler
    {
        public int GrassValueLv;

        public GrassValueData()
        {
            GrassValueLv = 1;
            SetDataDirty();
        }

        public void AddGrassValueLv()
        {
            // Capped at level 300; calls at the cap change nothing and report no analytics event.
            if (GrassValueLv >= 300)
            {
                return;
            }
            GrassValueLv ++;
            SetDataDirty();
            // Each accepted level-up is reported to analytics with the new level as text.
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("AddGrassValueLv", GrassValueLv.ToString());
        }

    }
    #endregion
    #region 任务系统
    /// <summary>
    /// Holds a mission counter under its own dirty-recorder binding; Init and InitWithEmptyData
    /// both reset it to zero.
    /// </summary>
    public class MissionSysData : IDataClass
    {
        public int CurMissionNumber;

        public MissionSysData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public void Init()
        {
            InitWithEmptyData();
        }

        public override void InitWithEmptyData()
        {
            CurMissionNumber = 0;
            SetDataDirty();
        }
        public int GetCurMissionNumber()
        {
            return CurMissionNumber;
        }
    }
    #endregion
    #region 交通工具
    public class MowerData : DataDirtyHandler
    {
        public int usingId;//当前使用的id
        /// <summary>
        /// Serialized list of mower records; m_DictMowerDatas is a lookup over the same objects,
        /// built from this list on demand.
        /// </summary>
        public List<MowerItemData> lstMowerDatas;
        private Dictionary<int, MowerItemData> m_DictMowerDatas = null;

        /// <summary>
        /// Builds the id lookup on first use from the loaded list and binds each item to this
        /// handler's recorder. Later calls return the same dictionary. Two list items with the same
        /// id would make Dictionary.Add throw.
        /// </summary>
        public Dictionary<int, MowerItemData> GetMowerData()
        {
            if (m_DictMowerDatas == null)
            {
                m_DictMowerDatas = new Dictionary<int, MowerItemData>();
                if (lstMowerDatas == null)
                {
                    lstMowerDatas = new List<MowerItemData>();
                }
                else
                {
                    for (int i = lstMowerDatas.Count - 1; i >= 0; i--)
                    {
                        lstMowerDatas[i].SetDirtyRecorder(m_Recorder);
                        m_DictMowerDatas.Add(lstMowerDatas[i].id, lstMowerDatas[i]);
                    }
                }
            }
            return m_DictMowerDatas;
        }

        /// <summary>
        /// Adds a record, locked, for each table mower not yet present, leaving existing records
        /// untouched. It always resets usingId to 0, even on a loaded save.
        /// </summary>
        public void InitMowerData()
        {
             for(int i = 0; i < TDMowerTable.count; i++)
            {
                TDMower dataItem = TDMowerTable.dataList[i];
                // GetMowerData runs before lstMowerDatas is used below, which guarantees the list
                // exists when it was null.
                if (!GetMowerData().ContainsKey(dataItem.id))
                {
                    MowerItemData lvlData = new MowerItemData();
                    lvlData.id = dataItem.id;
                    lvlData.unlock = false;
                    lvlData.SetDirtyRecorder(m_Recorder);
                    GetMowerData().Add(lvlData.id, lvlData);
                    lstMowerDatas.Add(lvlData);
                }
            }
            usingId = 0;
            SetDataDirty();
        }
        public MowerItemData GetMowerItemData(int id)
        {
            MowerItemData itemData = null;
            GetMowerData().TryGetValue(id, out itemData);
            return itemData;
        }
        /// <summary>
        /// Unknown ids are ignored: no change, no dirty mark and no event.
        /// </summary>
        public void UnlockMower(int id)
        {
            if (GetMowerData().ContainsKey(id))
            {
                m_DictMowerDatas[id].UnlockMower();
                SetDataDirty();
                TSingleton<EventSystem>.S.Send(EventID.OnUsingMowerRefresh, id);
            }
        }

        public void SetUsingMower(int id)
        {
            if (GetMowerData().ContainsKey(id))
            {
                usingId = id;
                SetDataDirty();
                TSingleton<EventSystem>.S.Send(EventID.OnUsingMowerRefresh, id);
                // Pushes the table texture for the chosen mower to GameCtrl. The id must also
                // exist in TDMowerTable for GetData to return a row.
                TMonoSingleton<GameCtrl>.S.SetCarTexture(TDMowerTable.GetData(id).texid);
            }

        }

    }

    public class MowerItemData:DataDirtyHandler
    {
        public int id;//道具id
        public bool unlock;//解锁

        public void UnlockMower()
        {
            unlock = true;
            SetDataDirty();

        }

    }
    #endregion

    #region 新成就系统
    public class MyAchievementData : DataDirtyHandler
    {
        /// <summary>
        /// Serialized per-achievement progress; m_DicAchLvDatas is the lazily built id lookup over
        /// the same objects.
        /// </summary>
        public List<MyAchievementLvData> listAchLvDatas;//成就的等级
        private Dictionary<int, MyAchievementLvData> m_DicAchLvDatas = null;

        /// <summary>
        /// Same lazy build as the mower lookup: created once from the list, with every item bound
        /// to this recorder.
        /// </summary>
        public Dictionary<int, MyAchievementLvData> GetDicAchLvDatas()
        {
            if (m_DicAchLvDatas == null)
            {
                m_DicAchLvDatas = new Dictionary<int, MyAchievementLvData>();
                if (listAchLvDatas == null)
                {
                    listAchLvDatas = new List<MyAchievementLvData>();
                }
                else
                {
                    for (int i = listAchLvDatas.Count - 1; i >= 0; i--)
                    {
                        listAchLvDatas[i].SetDirtyRecorder(m_Recorder);
                        m_DicAchLvDatas.Add(listAchLvDatas[i].id, listAchLvDatas[i]);
                    }
                }

            }
            return m_DicAchLvDatas;
        }
        /// <summary>
        /// Adds a zeroed record for each table achievement not yet tracked. Records that are
        /// already present keep their level, value and warning flag.
        /// </summary>
        public void InitAchievementData()
        {
            for (int i = 0; i < TDMyAchievementTable.count; i++)
            {
                TDMyAchievement dataItem = TDMyAchievementTable.dataList[i];
                if (!GetDicAchLvDatas().ContainsKey(dataItem.id))
                {
                    MyAchievementLvData lvlData = new MyAchievementLvData();
                    lvlData.id = dataItem.id;
                    lvlData.lv = 0;
                    lvlData.value = 0;
                    lvlData.isShowWarn = false;
                    lvlData.SetDirtyRecorder(m_Recorder);
                    GetDicAchLvDatas().Add(lvlData.id, lvlData);
                    listAchLvDatas.Add(lvlData);
                }
            }
            SetDataDirty();
        }

        public MyAchievementLvData GetAchLvData(int id)
        {
            MyAchievementLvData itemData = null;
            GetDicAchLvDatas().TryGetValue(id, out itemData);
            return itemData;
        }

        public void AddLv(int id)
        {
            if (GetDicAchLvDatas().ContainsKey(id))
            {
                m_DicAchLvDatas[id].AddLv();
                SetDataDirty();
            }
        }

        public void AddValue(int id)
        {
            if (GetDicAchLvDatas().ContainsKey(id))
            {
                m_DicAchLvDatas[id].AddValue();
                SetDataDirty();
            }
        }

        public void SetIsShowWarn(int id)
        {
            if (GetDicAchLvDatas().ContainsKey(id))
            {
                m_DicAchLvDatas[id].SetIsShowWarn();
                SetDataDirty();
            }
        }

        //获取领取条件
        public int GetRequirement(int id)
        {
            if (GetDicAchLvDatas().ContainsKey(id))
            {
                int curLv = m_DicAchLvDatas[id].lv;
                if (curLv <= 0 || curLv > TDMyAchievementTable.GetData(id).topLevel)
                {
                    return -1;
                }
                return TDMyAchievementTable.GetData(id).RequirementList[curLv-1];
            }
            return -1;
        }
        //获取领取奖励
        public int GetReward(int id)
        {
            if (GetDicAchLvDatas().ContainsKey(id))
            {
                int curLv = m_DicAchLvDatas[id].lv;
                if (curLv <= 0|| curLv> TDMyAchievementTable.GetData(id).topLevel)
                {
                    return -1;
                }
                return TDMyAchievementTable.GetData(id).RewardList[curLv - 1];
            }
            return -1;
        }
    }

    public class MyAchievementLvData : DataDirtyHandler
    {
        public int id;//成就id
        public int lv;//等级
        public int value;//数值
        public bool isShowWarn;

        /// <summary>
        /// Stops at the table's topLevel, so extra calls at the cap leave lv unchanged and do not
        /// mark the record dirty.
        /// </summary>
        public void AddLv()
        {
            if (lv >= TDMyAchievementTable.GetData(id).topLevel)
            {
                return;
            }
            lv++;
            SetDataDirty();
        }

        /// <summary>
        /// Here lv indexes the requirement directly, so the warning compares against the next
        /// level's requirement; at topLevel there is none. The panel opens only once until
        /// SetIsShowWarn clears the flag.
        /// </summary>
        public void AddValue()
        {
            value++;
            // Example: at lv 0 with RequirementList[0] equal to 5, the fifth call opens the
            // warning panel and sets the flag. Calls after that add to value without reopening the
            // panel until the flag is cleared.
            if(!isShowWarn && lv < TDMyAchievementTable.GetData(id).topLevel && value >= TDMyAchievementTable.GetData(id).RequirementList[lv])
            {

                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.AchievementWarnPanel, null, id);
                isShowWarn = true;
            }
           
            SetDataDirty();
        }
        /// <summary>
        /// Only clears an already raised flag, and only marks the record dirty when something
        /// changed.
        /// </summary>
        public void SetIsShowWarn()
        {
            if (isShowWarn)
            {
                isShowWarn = false;
                SetDataDirty();
            }
        }
    }
    #endregion
    #region Skill Info
    public class SkillData : IDataClass
    {
        public int m_id;
        public int m_isOnlock;
        /// <summary>
        /// The cooldown is kept as text. SetColdTime writes it with float.ToString and GetColdTime
        /// reads it back with float.Parse.
        /// </summary>
        public string m_coldTime;
        public int m_isFirstFree;

        public SkillData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public int GetId()
        {
            return m_id;
        }

        public TDSkill GetData()
        {
            return TDSkillTable.GetData(m_id);
        }

        /// <summary>
        /// Resets the record to a locked, non-free state with no cooldown for the given table row.
        /// </summary>
        public void SetData(TDSkill tD)
        {
            m_id = tD.id;
            m_isOnlock = 0;
            m_coldTime = "0";
            m_isFirstFree = 0;
            SetDataDirty();
        }

        public int GetFirstFree()
        {
            return m_isFirstFree;
        }

        public void SetFirstFree()
        {
            m_isFirstFree = 1;
            SetDataDirty();
        }

        public int GetIsOnlock()
        {
            return m_isOnlock;
        }

        /// <summary>
        /// The unlock event is sent before SetDataDirty and fires on every call, even if the skill
        /// was already unlocked.
        /// </summary>
        public void SetIsOnlock()
        {
            m_isOnlock = 1;
            TSingleton<EventSystem>.S.Send(EventID.SkillOnlock, m_id);
            SetDataDirty();
        }

        public float GetColdTime()
        {
            return float.Parse(m_coldTime);
        }

        public void SetColdTime(float time)
        {
            m_coldTime = time.ToString();
            SetDataDirty();
        }
    }
    #endregion
    #region 皮肤系统
    public class SkinData : DataDirtyHandler
    {
        public int usingId;//当前使用的皮肤id
        public List<SkinLvlData> lstSkinLvlDatas;//皮肤解锁的数量和等级
        private Dictionary<int, SkinLvlData> m_DictSkinLvlDatas = null;

        /// <summary>
        /// Lazy id lookup over lstSkinLvlDatas, built and bound to the recorder on first call in
        /// the same way as the mower and achievement lookups.
        /// </summary>
        public Dictionary<int, SkinLvlData> GetLvlMap()
        {
            if (m_DictSkinLvlDatas == null)
            {
                m_DictSkinLvlDatas = new Dictionary<int, SkinLvlData>();
                if (lstSkinLvlDatas == null)
                {
                    lstSkinLvlDatas = new List<SkinLvlData>();
                }
                else
                {
                    for (int i = lstSkinLvlDatas.Count - 1; i >= 0; i--)
                    {
                        lstSkinLvlDatas[i].SetDirtyRecorder(m_Recorder);
                        m_DictSkinLvlDatas.Add(lstSkinLvlDatas[i].id, lstSkinLvlDatas[i]);
                    }
                }
            }
            return m_DictSkinLvlDatas;
        }

        public void InitSkinData()
        {
            for(int i = 0; i < TDSkinItemTable.count; i++)
            {
                TDSkinItem dataItem = TDSkinItemTable.dataList[i];
                if (!GetLvlMap().ContainsKey(dataItem.id))
                {
                    SkinLvlData lvlData = new SkinLvlData();
                    lvlData.id = dataItem.id;
                    lvlData.lvl = 0;
                    // A skin starts unlocked only when the table's unlockInit text is "y",
                    // compared case-insensitively after trimming spaces.
                    lvlData.unlock = (dataItem.unlockInit.ToLower().Trim() == "y");
                    lvlData.SetDirtyRecorder(m_Recorder);
                    GetLvlMap().Add(lvlData.id, lvlData);
                    lstSkinLvlDatas.Add(lvlData);
                }
            }
            SetDataDirty();
        }
        public SkinLvlData GetSkinLvlData(int id)
        {
            SkinLvlData itemData = null;
            GetLvlMap().TryGetValue(id, out itemData);
            return itemData;
        }
        /// <summary>
        /// A known skin gains one level. An unknown id gets a new record that is unlocked at level
        /// 1, added to both the lookup and the list.
        /// </summary>
        public void AddSkinLvl(int id)
        {
            if (GetLvlMap().ContainsKey(id))
            {
                m_DictSkinLvlDatas[id].AddLvl();
            }
            else
            {
                SkinLvlData itemData = new SkinLvlData();
                itemData.SetDirtyRecorder(m_Recorder);
                itemData.id = id;
                itemData.lvl = 0;
                itemData.unlock = true;
                itemData.AddLvl();
                GetLvlMap().Add(id, itemData);
                lstSkinLvlDatas.Add(itemData);
            }
            SetDataDirty();
            TSingleton<EventSystem>.S.Send(EventID.OnSkinLvlRefresh, id);
        }
        /// <summary>
        /// Unlocks a known skin or creates an unlocked level-0 record for an unknown id, so the
        /// call always leaves the skin present and unlocked.
        /// </summary>
        public void UnlockSkin(int id)
        {
            if (GetLvlMap().ContainsKey(id))
            {
                m_DictSkinLvlDatas[id].UnlockSkin();
            }
            else
            {
                SkinLvlData itemData = new SkinLvlData();
                itemData.SetDirtyRecorder(m_Recorder);
                itemData.id = id;
                itemData.lvl = 0;
                itemData.unlock = true;
                GetLvlMap().Add(id, itemData);
                lstSkinLvlDatas.Add(itemData);
            }
            SetDataDirty();
            TSingleton<EventSystem>.S.Send(EventID.OnSkinLvlRefresh, id);
        }

        /// <summary>
        /// Ignores ids with no record. Otherwise it sends both the refresh and the change event for
        /// the chosen skin.
        /// </summary>
        public void SetUsingSkin(int id)
        {
            if(GetLvlMap().ContainsKey(id))
            {
                usingId = id;
                SetDataDirty();
                TSingleton<EventSystem>.S.Send(EventID.OnSkinLvlRefresh, id);
                TSingleton<EventSystem>.S.Send(EventID.OnSkinLvlChange, id);
            }
            
        }

    }

    public class SkinLvlData : DataDirtyHandler
    {
        public int id;//皮肤id
        public bool unlock;//解锁
        public int lvl;//等级
        public void AddLvl()
        {
            lvl ++;
            SetDataDirty();
        }

        public void UnlockSkin()
        {
            unlock = true;
            SetDataDirty();
        }

    }
    #endregion

    #region 武器解锁系统
    public class WeaponData : IDataClass
    {
        public int m_id;
        public int m_isOnlock;
        public int m_ADcount;
        /// <summary>
        /// Remaining ad views needed to unlock this weapon through ReduceADCount; SetData starts it
        /// at 2.
        /// </summary>
        public int m_LevelUnlockADCount;

        public WeaponData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public int GetId()
        {
            return m_id;
        }

        public TDWeapon GetData()
        {
            return TDWeaponTable.GetData(m_id);
        }

        public void SetData(TDWeapon tD)
        {
            m_id = tD.id;
            // The starting lock state comes straight from the table's unlockStart value.
            m_isOnlock = tD.unlockStart;
            m_ADcount = 0;
            m_LevelUnlockADCount = 2;
            SetDataDirty();
        }

        public int GetIsOnlock()
        {
            return m_isOnlock;
        }

        /// <summary>
        /// The WeaponOnlocl event is sent only from this path. The unlock that ReduceADCount
        /// performs sends no event.
        /// </summary>
        public void SetIsOnlock()
        {
            m_isOnlock = 1;
            TSingleton<EventSystem>.S.Send(EventID.WeaponOnlocl, GetId());
            SetDataDirty();
        }

        public int GetACount()
        {
            return m_ADcount;
        }

        public void AddADCount()
        {
            m_ADcount ++;
            SetDataDirty();
        }

        /// <summary>
        /// Each call spends one required view. Starting from 2, the second call drops the count to
        /// 0 and sets m_isOnlock to 1. Further calls go negative and keep the weapon unlocked.
        /// </summary>
        public void ReduceADCount()
        {
            m_LevelUnlockADCount --;
            if (m_LevelUnlockADCount <= 0)
            {
                m_isOnlock = 1;
            }
            SetDataDirty();
        }
    }
    #endregion

    /// <summary>
    /// Holds the player's save, GameData, in the file "PlayerInfo", saved soon after a change.
    /// </summary>
    public class PlayerInfoMgr : DataClassHandler<GameData>
    {
        /// <summary>
        /// Shared by every data class here, through their constructors or OnDataLoadFinish. As a
        /// static initializer it exists before any GameData is built.
        /// </summary>
        public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

        public static BigInteger playerCoins
        {
            // Reads through GameData.GetCoins, so a null cache is rebuilt from strCoins.
            get { return data.GetCoins(); }
        }

        public PlayerInfoMgr()
        {
            SetFileNameKey("PlayerInfo");
            // Loads the saved file before autosave is enabled with the shared recorder.
            Load();
            EnableAutoSave(dataDirtyRecorder);
        }

        /// <summary>
        /// Updates current and lifetime gold through GameData, then sends OnCoinsAdd. Calling
        /// data.AddGoldCount directly changes the same amounts but sends no event.
        /// </summary>
        public static void AddCoins(BigInteger count)
        {
            data.AddGoldCount(count);
            TSingleton<EventSystem>.S.Send(EventID.OnCoinsAdd);
        }
    }
}
