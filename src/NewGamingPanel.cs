/*
 * The main in-game HUD shows gold, diamonds, the box count and shooter ammo, runs three skills
 * that unlock by a free first use or a rewarded ad, and offers a recurring coin bonus. OnUIInit
 * loads saved game data into the widgets, registers event handlers and wires the button listeners.
 * OnOpen fills the scroll list with weapon and mower items and starts the bonus timer. Each frame,
 * Update runs four checks in a fixed order: the third skill's countdown, the empty-shooter check,
 * the skill fly-in promotion and the map button's affordability. The third skill's remaining time
 * lives in CurSkill003DurTime, which the click handler, the per-frame countdown and
 * CheckSkill003DurTime all share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using DG.Tweening;

namespace SydaTia.Game
{
    /// <summary>
    /// Fields marked SerializeField are assigned in the Unity inspector and must be set before
    /// OnUIInit runs. Most of them are dereferenced without a null check.
    /// </summary>
    public class NewGamingPanel : AbstractPanel
    {
        [SerializeField]
        private Button m_MyDebugBtn;
        [SerializeField]
        private Button m_AttributeTabBtn;
        [SerializeField]
        private Button m_SkillTabBtn;
        [SerializeField]
        private Button m_MowerTabBtn;
        /// <summary>
        /// Tab highlight images, indexed as SetTabState expects. Index 0 is reached from the skill
        /// tab's scroll position, 1 from the attribute tab's and 2 from the mower tab's.
        /// </summary>
        [SerializeField]
        private Image[] m_TabListImg;
        /// <summary>
        /// The tab buttons scroll this view, and UpdateScrollUI watches it. The weapon and mower
        /// items are added under m_Scroll's content instead.
        /// </summary>
        [SerializeField]
        private ScrollRect m_ScrollRect;

        [SerializeField]
        private GrassValueItem m_GrassValueItem;
        [SerializeField]
        private FireAutomaticItem m_FireAutoItem;
        [SerializeField]
        private FireManualItem m_FireManualItem;
        [SerializeField]
        private Text m_GoldText;
        [SerializeField]
        private Text m_DiamonText;     
        [SerializeField]
        private Text m_GoldAddText;
        /// <summary>
        /// The scale the gold text pops to on each coin change. OnUIInit sets it to 1.1.
        /// </summary>
        private float goldSize;
        [SerializeField]
        private Button m_BonusButton;
        [SerializeField]
        private Text m_BonusGetLabel;
        [SerializeField]
        private Button m_GuideBtn;
        [SerializeField]
        private Image m_RedPoint;
        [SerializeField]
        private Button m_BtnWheel; 
        [SerializeField]
        private Button m_BtnSkill001; 
        [SerializeField]
        private Button m_BtnSkill002;
        [SerializeField]
        private Button m_BtnSkill003; 
        [SerializeField]
        private Button m_BtnAddShooter;
        [SerializeField]
        private Text m_ShooterText;
        [SerializeField]
        private Image ShooterDur;
        [SerializeField]
        private Text m_ShooterBtnText;

        /// <summary>
        /// The Time.time of the last write of the third skill's remaining time.
        /// Skill003DurTimeCheckUI uses it to save about once per second.
        /// </summary>
        private float LastSaveTime;

        private float AddEveryDurTime = 180; //每次观看广告多添加180s
        private float MaxSkill003DurTime = 1800.0f; //最大30分钟效果

        /// <summary>
        /// Starts the 10-second wait before ShooterCountCheckUI may open the shooter panel.
        /// OnUIInit and CheckLastShowShooterPanleTime reset it.
        /// </summary>
        private float LastShowShooterPanleTime;

        /// <summary>
        /// Remaining seconds of the third skill. It is loaded from saved data, raised by 180 per
        /// use up to MaxSkill003DurTime, and lowered every frame by Time.deltaTime.
        /// </summary>
        private float CurSkill003DurTime;

        [SerializeField] 
        private Text Skill002TimesShow;

        [SerializeField]
        private Image Skill003Dur;

        /// <summary>
        /// The coin amount the bonus button offers. DoShowBonus fixes it when the button appears,
        /// and ADGetBouns pays exactly that amount, even if base coins have changed since.
        /// </summary>
        private BigInteger m_BonusNum;
        private bool isShowSkillADFree;
        [SerializeField] 
        private Image Skill003A;
        [SerializeField] 
        private Image Skill003B;

        [SerializeField] 
        private Button Btn_Skill003B;
        [SerializeField] 
        private Button MapBtn;

        [SerializeField] 
        private Image WheelTips;
        private Tween WheelTipsTweenAnim;
        [SerializeField] 
        private Image Skill003Tips;
        private Tween Skill003TweenAnim;
        [SerializeField] 
        private GameObject m_IosRestore;
        [SerializeField]
        private ScrollRect m_Scroll;

        [SerializeField] 
        private Button m_BoxBtn;
        [SerializeField] 
        private Text m_BoxCountText;
        [SerializeField] 
        private Image m_BoxCountImg;

        /// <summary>
        /// True while the third skill's panel, opened from this HUD, is up. It pauses the periodic
        /// save in Skill003DurTimeCheckUI, and CheckSkill003DurTime clears it.
        /// </summary>
        public bool Skill003UIPanel;
        public Image TapPowerTips;

        private Tween TapPowerTipsTweenAnim;

        [SerializeField] 
        private Image VedioSkill003Image;

        [SerializeField] 
        private Button m_StoreBtn;

        [SerializeField]
        private Button m_AchievementBtn;

        /// <summary>
        /// Only ShooterCountCheckUI reads it, and that check does nothing while it is null. The
        /// other shooter methods reach the shooter through GameCtrl instead.
        /// </summary>
        public Shooter MainShooter;

        /// <summary>
        /// Allocated in OnUIInit and passed to every weapon and mower item built in OnOpen, so it
        /// has to exist before OnOpen runs.
        /// </summary>
        private ResLoader m_resloader;

        /// <summary>
        /// Loads saved progress into the widgets and attaches the listeners. CheckSkill003DurTime
        /// runs here, so the third skill resumes with its saved remaining time and GameCtrl is told
        /// about it at startup.
        /// </summary>
        protected override void OnUIInit()
        {
            m_resloader = ResLoader.Allocate("NewGamingPanel");
            LastShowShooterPanleTime = Time.time;
            CoinCheck = Time.time;
            m_GrassValueItem.InitUI();
            m_FireAutoItem.InitUI();
            m_FireManualItem.InitUI();
            CheckSkill003DurTime();
            SetAddGold(TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv()).dsc);
            // The wheel button is shown from mission id 3 on, or once the ground level is above 1.
            // Otherwise it keeps its scene state until OpenWeelPanel turns it on.
            if(TMonoSingleton<GameCtrl>.S.TDMission.id >= 3 || DataClassHandler<GameData>.data.GetGroundLv() > 1)
            {
                m_BtnWheel.gameObject.SetActive(true);
            }
            
            // The animators on the first two skill buttons stay off until FlySkillCheckUI turns
            // one on for its fly-in.
            m_BtnSkill001.GetComponent<Animator>().enabled = false;
            m_BtnSkill002.GetComponent<Animator>().enabled = false;

            // OnDisable unregisters these same four handlers.
            TSingleton<EventSystem>.S.Register(EventID.OnCoinsAdd, UpdateGoldtext);
            TSingleton<EventSystem>.S.Register(EventID.AddWatchADCount, OnRedPoint);
            TSingleton<EventSystem>.S.Register(EventID.OnAddDiamon, UpdateDiamontext);       
            TSingleton<EventSystem>.S.Register(EventID.OnAddBoxCountList, UpdateBoxCountUI);       
      
            m_ScrollRect.onValueChanged.AddListener(UpdateScrollUI);
            m_BoxBtn.onClick.AddListener(() =>
                                         { TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.UnlockBoxPanel); });

            m_BonusButton.onClick.AddListener(ADGetBouns);

            m_SkillTabBtn.onClick.AddListener(OnSkillTabClick);
            m_AttributeTabBtn.onClick.AddListener(OnAttributeTabClick);
            m_MowerTabBtn.onClick.AddListener(OnMowerTabClick);
            m_StoreBtn.onClick.AddListener(() => { TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.StorePanel); });
            m_AchievementBtn.onClick.AddListener(() => {
                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.MyAchievementPanel);
            });
            isShowSkillADFree = false;
            goldSize = 1.1f;
            // The video badge on the third skill appears once its free use has been spent, that
            // is, when the saved tap count is above zero.
            VedioSkill003Image.gameObject.SetActive(DataClassHandler<GameData>.data.GetSkill003TapTimes() > 0);
            
            if (m_BtnWheel != null)
            {
                m_BtnWheel.onClick.AddListener(OnClickWheel);
            }
            
            if (m_BtnSkill001 != null)
            {
                m_BtnSkill001.onClick.AddListener(OnSkill001ADClick);
                // Once the free use has been spent, the button's child 0 is hidden. The same rule
                // is applied again in FlySkillCheckUI.
                if (DataClassHandler<GameData>.data.GetSkill001TapTimes() != 0)
                {
                    m_BtnSkill001.transform.GetChild(0).gameObject.SetActive(false);
                }
                
            }
          
            if (m_BtnSkill002 != null)
            {
                m_BtnSkill002.onClick.AddListener(OnSkill002ADClick);
                if (DataClassHandler<GameData>.data.GetSkill002TapTimes() != 0)
                {
                    m_BtnSkill002.transform.GetChild(0).gameObject.SetActive(false);
                }
               
            }
           
            if (m_BtnSkill003 != null)
            {
                m_BtnSkill003.onClick.AddListener(OnSkill003ADClick);
            }

            if (Btn_Skill003B != null)
            {
                Btn_Skill003B.onClick.AddListener(OnOpenSkill003Panel);
            }

            if (m_BtnAddShooter != null)
            {
                m_BtnAddShooter.onClick.AddListener(OnAddShooterCount);
                m_BtnAddShooter.gameObject.SetActive(false);
                // The add-shooter button starts visible only when the saved shooter count is zero
                // or less. After that, ShowShooterCount drives it.
                if (DataClassHandler<GameData>.data.CurShooterCount <= 0)
                {
                    m_BtnAddShooter.gameObject.SetActive(true);
                }
            }

            // The map button shows up to ground level 12 inclusive. At exactly 12, GroundCheckUI
            // hides it again within about a second.
            if (DataClassHandler<GameData>.data.GetGroundLv() <= 12)
            {
                MapBtn.gameObject.SetActive(true);
                MapBtn.onClick.AddListener(OpenLevelMapPanel);
            }
            else
            {
                MapBtn.gameObject.SetActive(false);
            }

            // The float cast avoids integer division. For example, 50 saved shooters give 50/250 =
            // 0.2 and the text "50/250", where integer division would give 0.
            ShooterDur.fillAmount = (float)DataClassHandler<GameData>.data.CurShooterCount / MaxCount;
            m_ShooterText.text = DataClassHandler<GameData>.data.CurShooterCount.ToString() + "/" + MaxCount.ToString();
        }

        void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnCoinsAdd, UpdateGoldtext);
            TSingleton<EventSystem>.S.UnRegister(EventID.AddWatchADCount, OnRedPoint);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnAddDiamon, UpdateDiamontext);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnAddBoxCountList, UpdateBoxCountUI);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
           
            // Each call adds one item per weapon row and one per mower row under m_Scroll's
            // content, and passes each item its row index and the shared loader.
            for (int i = 0; i < TDWeaponTable.count; i++)
            {
                GameObject Obj = Instantiate(Resources.Load("WeaponItemObj") as GameObject);
                // Passing false to SetParent keeps the prefab's local layout instead of keeping
                // its world position under the new parent.
                Obj.transform.SetParent(m_Scroll.content.transform, false);
                Obj.GetComponent<WeaponItemBtn>().InitWeaponData(i, m_resloader);
            }
            

            for (int i = 0; i < TDMowerTable.count; i++)
            {
                GameObject Obj = Instantiate(Resources.Load("MowerItemObj") as GameObject);
                Obj.transform.SetParent(m_Scroll.content.transform, false);
                Obj.GetComponent<MowerItem>().InitMowerData(i, m_resloader);
            }
            
            m_GoldText.text = StringHelper.FormatBigMoney(PlayerInfoMgr.playerCoins);
            m_DiamonText.text = DataClassHandler<GameData>.data.GetDiamonNum().ToString();
            m_ShooterBtnText.text = TDLanguageTable.Get("Button_Fill");

            // The bonus runs on a self-renewing timer. The first offer comes after 45 to 75
            // seconds, and each DoShowBonus posts the next one.
            int randomSeconds = RandomHelper.Range(45, 75);
            TMonoSingleton<Timer>.S.Post2Scale(DoShowBonus, randomSeconds);

            // The guide is shown only once: the flag is saved right after, so later opens skip it.
            if (DataClassHandler<GameData>.data.GetIsOnlockGuide() <= 0)
            {
                TSingleton<GuideShowControl>.S.ShowGuideByButton(m_GuideBtn.rectTransform());
                DataClassHandler<GameData>.data.SetIsOnLockGuide();
            }

            // The box button and its counter follow the saved box list. UpdateBoxCountUI keeps
            // them current when OnAddBoxCountList fires.
            m_BoxBtn.gameObject.SetActive(DataClassHandler<GameData>.data.BoxCountList.Count > 0);
            m_BoxCountText.text = DataClassHandler<GameData>.data.BoxCountList.Count.ToString();
        }

        /// <summary>
        /// Writes "X " in front of the given text. Callers pass the current ground row's dsc field.
        /// </summary>
        public void SetAddGold(string vlaue)
        {
            m_GoldAddText.text = "X " + vlaue;
        }
        

        /// <summary>
        /// Returns early while the tip is active, so repeated calls don't start a second tween. A
        /// loop count of -1 pulses the tip endlessly between its scale and 90% of it, until
        /// HideTapPowerTips kills the tween.
        /// </summary>
        public void ShowTapPowerTips()
        {
            if (TapPowerTips.gameObject.activeInHierarchy)
            {
                return;
            }
            TapPowerTips.gameObject.SetActive(true);
            TapPowerTipsTweenAnim = TapPowerTips.transform.DOScale(TapPowerTips.transform.localScale * 0.9F, 0.5F)
                .SetEase(Ease.OutSine).SetLoops(-1, LoopType.Yoyo);
        }

        public void HideTapPowerTips()
        {
            // Kill(false) stops the tween without jumping to its end, so the scale stays wherever
            // the pulse was when hidden.
            if (TapPowerTipsTweenAnim != null)
            {
                TapPowerTipsTweenAnim.Kill(false);
            }

            TapPowerTips.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the wheel button even when the mission and level rule in OnUIInit would keep it
        /// hidden, and starts its tip pulse.
        /// </summary>
        public void OpenWeelPanel()
        {
            m_BtnWheel.gameObject.SetActive(true);
            ShowWheelTips();
        }
        
        /// <summary>
        /// Unlike the other tips, this pulse is limited to 80 yoyo loops of 0.5 s, about 40
        /// seconds. After that it hides itself and kills any tweens left on the transform.
        /// </summary>
        public void ShowWheelTips()
        {
            if (WheelTips.gameObject.activeInHierarchy)
            {
                return;
            }
            WheelTips.gameObject.SetActive(true);
            WheelTipsTweenAnim = WheelTips.transform.DOScale(WheelTips.transform.localScale * 0.9F, 0.5F).
                SetEase(Ease.OutSine).SetLoops(80, LoopType.Yoyo).OnComplete(() =>
                {
                    WheelTips.gameObject.SetActive(false);
                    WheelTips.transform.DOKill(false);
                });
        }

        public void HideWheelTips()
        {
            if (WheelTipsTweenAnim != null)
            {
                WheelTipsTweenAnim.Kill(false);
            }

            WheelTips.gameObject.SetActive(false);
        }

        /// <summary>
        /// Works like ShowTapPowerTips: an endless pulse, and repeated calls are ignored while the
        /// tip is active.
        /// </summary>
        public void ShowSkill003Tips()
        {
            if (Skill003Tips.gameObject.activeInHierarchy)
            {
                return;
            }
            Skill003Tips.gameObject.SetActive(true);
            Skill003TweenAnim = Skill003Tips.transform.DOScale(Skill003Tips.transform.localScale * 0.9F, 0.5F).
                SetEase(Ease.OutSine).SetLoops(-1, LoopType.Yoyo);
        }

        public void HideSkill003Tips()
        {
            if (Skill003TweenAnim != null)
            {
                Skill003TweenAnim.Kill(false);
            }

            Skill003Tips.gameObject.SetActive(false);
        }

        /// <summary>
        /// Does nothing on boss levels. The first use is free; later uses need a rewarded ad. Both
        /// paths add 180 s capped at 1800 s, save the new total right away, and pass it to
        /// GameCtrl.Skill003.
        /// </summary>
        private void OnSkill003ADClick()
        {
            if (TMonoSingleton<GameCtrl>.S.IsBossLevel)
            {
                return;
            }
            
            if( DataClassHandler<GameData>.data.GetSkill003TapTimes() == 0)
            {
                HideSkill003Tips();
                Skill002TimesShow.gameObject.SetActive(true);
                CurSkill003DurTime += AddEveryDurTime;
                // Example: 1700 s left plus 180 gives 1880, which is clamped to 1800. So at the
                // cap, another use adds nothing.
                CurSkill003DurTime = Math.Min(CurSkill003DurTime, MaxSkill003DurTime);

                // The value was just saved, so resetting the timestamp delays the next periodic
                // save by a second.
                LastSaveTime = Time.time;
                DataClassHandler<GameData>.data.SaveSkill003DurTime((int)CurSkill003DurTime);
                TMonoSingleton<GameCtrl>.S.Skill003(CurSkill003DurTime);
                DataClassHandler<GameData>.data.AddSkill003TapTimes();
                // The free path hides this button and shows the video badge.
                // Skill003DurTimeCheckUI shows the button again when the time runs out.
                m_BtnSkill003.gameObject.SetActive(false);
                VedioSkill003Image.gameObject.SetActive(true);
            }
            else
            {
                // Without a ready ad, a message is shown and nothing is granted.
                if (!TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                {
                    TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("UI_Tip2"));
                    return;
                }
                AdDisplayer.Builder()
                    .SetOnAdShowResultCallback(delegate (bool isShowSuccess, bool isRewardSuccess, string rewardID)
                    {
                        // The reward applies only when the ad both showed and granted its reward.
                        // The fill bar is set here at once, while on the free path the next
                        // frame's countdown sets it.
                        if (isShowSuccess && isRewardSuccess)
                        {
                            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Skill", "003");
                            DataClassHandler<GameData>.data.AddTotalWatchADCount();
                            Skill002TimesShow.gameObject.SetActive(true);
                            CurSkill003DurTime += AddEveryDurTime;
                            CurSkill003DurTime = Math.Min(CurSkill003DurTime, MaxSkill003DurTime);

                            LastSaveTime = Time.time;
                            DataClassHandler<GameData>.data.SaveSkill003DurTime((int)CurSkill003DurTime);
                            TMonoSingleton<GameCtrl>.S.Skill003(CurSkill003DurTime);
                            Skill003Dur.fillAmount = CurSkill003DurTime / MaxSkill003DurTime;
                        }
                    }).SetRewardID("Reward0").SetPlacementID("SkillReward").Show("SkillReward:" + TDSkillTable.GetData(2).skillName);
            }
        }
        /// <summary>
        /// Ignored on boss levels. Setting Skill003UIPanel pauses the periodic save while the panel
        /// is open.
        /// </summary>
        private void OnOpenSkill003Panel()
        {
            if (TMonoSingleton<GameCtrl>.S.IsBossLevel)
            {
                return;
            }
            Skill003UIPanel = true;
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.Skill003Panel);

        }

        /// <summary>
        /// Reloads the saved remaining time and shows Skill003A when none is left or Skill003B
        /// otherwise. It passes the time to GameCtrl with the extra true argument and clears
        /// Skill003UIPanel, which lets the periodic save resume.
        /// </summary>
        public void CheckSkill003DurTime()
        {
            CurSkill003DurTime = DataClassHandler<GameData>.data.GetSkill003DurTime();
            if (CurSkill003DurTime <= 0)
            {
                Skill003A.gameObject.SetActive(true);
                Skill003B.gameObject.SetActive(false);
                // Setting Text.text to null shows empty text.
                Skill002TimesShow.text = null;
                Skill002TimesShow.gameObject.SetActive(false);
            }
            else
            {
                Skill003A.gameObject.SetActive(false);
                Skill003B.gameObject.SetActive(true);
            }

            LastSaveTime = Time.time;
            TMonoSingleton<GameCtrl>.S.Skill003(CurSkill003DurTime,true);
            Skill003UIPanel = false;
        }

        /// <summary>
        /// Ignored on boss levels. The first use is free and hides the button. After that a
        /// rewarded ad is needed, and the click is ignored while GameCtrl.Skill1 equals 1.
        /// </summary>
        void OnSkill001ADClick()
        {
            if (TMonoSingleton<GameCtrl>.S.IsBossLevel)
            {
                return;
            }
            if (DataClassHandler<GameData>.data.GetSkill001TapTimes() == 0)
            {
                TMonoSingleton<GameCtrl>.S.Skill001();
                DataClassHandler<GameData>.data.AddSkill001TapTimes();
                m_BtnSkill001.gameObject.SetActive(false);

            }
            else
            {
                if (TMonoSingleton<GameCtrl>.S.Skill1 == 1)
                {
                    return;
                }
                if (!TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                {
                    TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("UI_Tip2"));
                    return;
                }
                AdDisplayer.Builder()
                    .SetOnAdShowResultCallback(delegate (bool isShowSuccess, bool isRewardSuccess, string rewardID)
                    {
                        if (isShowSuccess && isRewardSuccess)
                        {
                            m_BtnSkill001.gameObject.SetActive(false);
                            DataClassHandler<GameData>.data.AddTotalWatchADCount();
                            TMonoSingleton<GameCtrl>.S.Skill001();
                        }
                    }).SetRewardID("Reward0").SetPlacementID("SkillReward").Show("SkillReward:" + TDSkillTable.GetData(0).skillName);
            }
        }
        
        /// <summary>
        /// Same flow as OnSkill001ADClick, but for the second skill: it is guarded by
        /// GameCtrl.Skill2 and its ad label uses skill row 1.
        /// </summary>
        void OnSkill002ADClick()
        {
            if (TMonoSingleton<GameCtrl>.S.IsBossLevel)
            {
                return;
            }
            if (DataClassHandler<GameData>.data.GetSkill002TapTimes() == 0)
            {
                TMonoSingleton<GameCtrl>.S.Skill002();
                DataClassHandler<GameData>.data.AddSkill002TapTimes();
                m_BtnSkill002.gameObject.SetActive(false);

            }
            else
            {
                if (TMonoSingleton<GameCtrl>.S.Skill2 == 1)
                {
                    return;
                }
                if (!TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                {
                    TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("UI_Tip2"));
                    return;
                }
                AdDisplayer.Builder()
                    .SetOnAdShowResultCallback(delegate (bool isShowSuccess, bool isRewardSuccess, string rewardID)
                    {
                        if (isShowSuccess && isRewardSuccess)
                        {
                            DataClassHandler<GameData>.data.AddTotalWatchADCount();
                            m_BtnSkill002.gameObject.SetActive(false);
                          
                            TMonoSingleton<GameCtrl>.S.Skill002();
                        }
                    }).SetRewardID("Reward0").SetPlacementID("SkillReward").Show("SkillReward:" + TDSkillTable.GetData(1).skillName);
            }
        }

        /// <summary>
        /// Counts the third skill down by frame time, shows what is left as MM:SS, and keeps
        /// Skill003A and Skill003B in step with it. Because saves happen at most once per second, a
        /// restart can restore up to about a second more than was left.
        /// </summary>
        void Skill003DurTimeCheckUI()
        {
            
            // Saves only when more than a second has passed, time is left and the skill panel is
            // closed. This keeps writes to about one per second while the skill runs.
            if (Time.time - LastSaveTime >1.0f && CurSkill003DurTime > 0 &&
                !Skill003UIPanel)
            {
                DataClassHandler<GameData>.data.SaveSkill003DurTime((int)CurSkill003DurTime);
                LastSaveTime = Time.time;
            }

            if (CurSkill003DurTime > 0)
            {
                if (!Skill003B.gameObject.activeInHierarchy)
                {
                    Skill003B.gameObject.SetActive(true);
                }

                if (Skill003A.gameObject.activeInHierarchy)
                {
                    Skill003A.gameObject.SetActive(false);
                }
                
                // The fill is set before the decrement, so it shows the time at the start of this
                // frame.
                Skill003Dur.fillAmount = CurSkill003DurTime / MaxSkill003DurTime;
                // Time.deltaTime is scaled time, so the countdown stops while Time.timeScale is 0.
                CurSkill003DurTime -= Time.deltaTime;
                // An overshoot below zero is clamped to 0. The buy button comes back, Skill003A
                // replaces Skill003B, and the timer text is cleared and hidden.
                if (CurSkill003DurTime <= 0)
                {
                    CurSkill003DurTime = 0;
                    m_BtnSkill003.gameObject.SetActive(true);
                    Skill003B.gameObject.SetActive(false);
                    Skill003A.gameObject.SetActive(true);
                    Skill002TimesShow.text = null;
                    Skill002TimesShow.gameObject.SetActive(false);
                }
                else
                {
                    if (!Skill002TimesShow.gameObject.activeInHierarchy)
                    {
                        Skill002TimesShow.gameObject.SetActive(true);
                    }

                    // Example: 125.7 s gives Min = 2 and Second = (int)5.7 = 5. Both are under 10
                    // and get a "0" pad, so the text is "02:05".
                    double Min = Math.Floor(CurSkill003DurTime / 60);
                    int Second = (int) (CurSkill003DurTime - 60 * Min);

                    string minutesPad = null;
                    if (Min < 10)
                    {
                        minutesPad = "0";
                    }

                    string secondsPad = null;
                    if (Second < 10)
                    {
                        secondsPad = "0";
                    }

                    Skill002TimesShow.text = minutesPad + Convert.ToString(Min) + ":" + secondsPad + Convert.ToString(Second);
                }
            }


        }

        /// <summary>
        /// Time.time when the last fly-in ended or was cancelled. It starts at 0, so the first
        /// fly-in can come 25 s after the game starts.
        /// </summary>
        private float LastTime;
        /// <summary>
        /// True while a fly-in runs, which keeps a second one from starting.
        /// </summary>
        private bool IsFlySkill = false;
        /// <summary>
        /// Holds the running fly-in. Its first callback gets a value a that is used as the clip's
        /// normalized time, and its second callback ends the run.
        /// </summary>
        private ProcessFunction FlyAD = null;
        /// <summary>
        /// Promotes a skill button by animating it. All of these must hold: not a boss level, at
        /// least 25 s since the last run, mission number 3 or more, IsOverEightPerCent true and an
        /// ad ready. If no ad is ready it checks again next frame.
        /// </summary>
        void FlySkillCheckUI()
        {
            if (TMonoSingleton<GameCtrl>.S.IsBossLevel)
            {
                return;
            }
            if (Time.time - LastTime >= 25.0f && !IsFlySkill && DataClassHandler<GameData>.data.GetCurMissionNum() >= 3 &&
                TMonoSingleton<GameCtrl>.S.IsOverEightPerCent())
            {
                
                if (!TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                {
                    return;
                }
                IsFlySkill = true;
                Animator Target = null;
                // Range(0, 100) on ints gives 0 to 99. So 0 to 50, 51 of 100 values, picks the
                // second skill, and 51 to 99, 49 values, picks the first.
                int localNumber = UnityEngine.Random.Range(0, 100);
                if (localNumber <= 50)
                {
                    Target = m_BtnSkill002.GetComponent<Animator>();
                    // As in OnUIInit, child 0 is hidden once the free use of the picked skill has
                    // been spent.
                    if (DataClassHandler<GameData>.data.GetSkill002TapTimes() != 0)
                    {
                        m_BtnSkill002.transform.GetChild(0).gameObject.SetActive(false);
                    }

                }
                else
                {
                    Target = m_BtnSkill001.GetComponent<Animator>();
                    if (DataClassHandler<GameData>.data.GetSkill001TapTimes() != 0)
                    {
                        m_BtnSkill001.transform.GetChild(0).gameObject.SetActive(false);
                    }

                }

                // If GameCtrl.Skill2 is 1, the first skill's button is animated instead.
                // Otherwise, if Skill1 is 1, the run is cancelled and the 25 s wait restarts. When
                // both are 1, the first branch wins.
                if (TMonoSingleton<GameCtrl>.S.Skill2 == 1)
                {
                    Target = m_BtnSkill001.GetComponent<Animator>();
                }
                else if (TMonoSingleton<GameCtrl>.S.Skill1 == 1)
                {
                    Target.enabled = false;
                    Target = null;
                    LastTime = Time.time;
                    IsFlySkill = false;
                    return;
                }

                Target.gameObject.SetActive(true);
                Target.enabled = true;


                // The enabled check stops Play calls once the end callback has turned the animator
                // off. That callback also restarts the 25 s wait and clears IsFlySkill.
                FlyAD = new ProcessFunction(0f,0f,1f,15f,(float a) => { if (Target.enabled) { Target.Play("FlySkill001", 0, a); } },() =>
                {
                    Target.enabled = false;
                    LastTime = Time.time;
                    IsFlySkill = false;
                });
            }
        }

        /// <summary>
        /// Timestamp used to run GroundCheckUI about once per second. OnUIInit sets it.
        /// </summary>
        private float CoinCheck;
        private Tween MapBtnTween;
        /// <summary>
        /// Compares coins with 1.2 times the next ground level's unlock cost. Above it, the map
        /// button's child 2 starts pulsing. Below it, the pulse stops and child 0 and its first
        /// child turn gray; otherwise they are white.
        /// </summary>
        void GroundCheckUI()
        {
            if (Time.time - CoinCheck > 1.0f)
            {
                // At level 12 the button is hidden and the method returns before looking up a
                // level 13 row.
                if (DataClassHandler<GameData>.data.GetGroundLv() == 12)
                {
                    if (MapBtn.gameObject.activeInHierarchy)
                    {
                        MapBtn.gameObject.SetActive(false);
                    }

                    CoinCheck = Time.time;
                    return;
                }
                string CoinNum = TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv() + 1).unlockCost;
                // Example: an unlock cost of "1000" gives 1000 × 12 / 10 = 1200. Multiplying
                // before dividing keeps BigInteger's integer precision.
                BigInteger CoinCount = new BigInteger(CoinNum) * new BigInteger(12) / new BigInteger(10);
                if (PlayerInfoMgr.playerCoins > CoinCount)
                {
                    // If child 2 is already active, this returns before the color update and
                    // before CoinCheck is renewed, so the check runs again the next frame.
                    if (MapBtn.gameObject.transform.GetChild(2).gameObject.activeInHierarchy)
                    {
                        return;
                    }

                    MapBtnTween = MapBtn.gameObject.transform.GetChild(2).transform
                        .DOScale(MapBtn.gameObject.transform.GetChild(2).transform.localScale * 0.9F, 0.5F)
                        .SetEase(Ease.OutSine).SetLoops(-1, LoopType.Yoyo);
                    MapBtn.gameObject.transform.GetChild(2).gameObject.SetActive(true);
                }
                
                // When coins equal the threshold exactly, neither comparison starts the pulse and
                // the else branch turns the images white.
                if (PlayerInfoMgr.playerCoins < CoinCount)
                {
                    if (MapBtnTween != null)
                    {
                        MapBtnTween.Kill(false);
                        // Kill(false) leaves the scale mid-pulse, so it is set back to one before
                        // the next pulse takes its 90% from it.
                        MapBtn.gameObject.transform.GetChild(2).localScale = Vector3.one;
                    }

                    if (MapBtn.gameObject.transform.GetChild(2).gameObject.activeInHierarchy)
                    {
                        MapBtn.gameObject.transform.GetChild(2).gameObject.SetActive(false);
                    }
                    MapBtn.transform.GetChild(0).GetComponent<Image>().color = Color.gray; 
                    MapBtn.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = Color.gray; 
                }
                else
                {
                    MapBtn.transform.GetChild(0).GetComponent<Image>().color = Color.white; 
                    MapBtn.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = Color.white; 
                }
              
                CoinCheck = Time.time;
            }

        }

        /// <summary>
        /// Once 10 s have passed since the last reset, this opens the shooter panel when
        /// MainShooter.LastCount is 0 and sets IsUIStop on GameCtrl's shooter.
        /// CheckLastShowShooterPanleTime restarts the wait and clears IsUIStop.
        /// </summary>
        void ShooterCountCheckUI()
        {
            if (Time.time - LastShowShooterPanleTime > 10.0f)
            {
                if (MainShooter == null)
                {
                    return;
                }
                if (MainShooter.LastCount == 0)
                {
                    TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ShooterPanel);
                    TMonoSingleton<GameCtrl>.S.MainShooter.IsUIStop = true;

                }
                
            }
        }

        /// <summary>
        /// The shooter capacity used for the text, the fill bar and both refill paths.
        /// </summary>
        private int MaxCount = 250;

        /// <summary>
        /// The add button appears at 0 or less and hides only at 20% or more, which is 50 of 250.
        /// For counts 1 to 49 it keeps whatever state it had.
        /// </summary>
        public void ShowShooterCount(int Count)
        {
          
            m_ShooterText.text = Count.ToString() + "/" + MaxCount.ToString();
            ShooterDur.fillAmount = (float)Count / MaxCount;
            if (Count <= 0)
            {
                m_BtnAddShooter.gameObject.SetActive(true);
                
            }
            else
            {
                if (Count >= MaxCount*0.2F)
                {
                    m_BtnAddShooter.gameObject.SetActive(false);
                }
                
            }
        }

        /// <summary>
        /// An ad refill sets the GameCtrl shooter's LastCount to MaxCount and fills the UI. Unlike
        /// AddShooterCountFull, it does not call SetShooterCount or clear IsUIStop.
        /// </summary>
        void OnAddShooterCount()
        {
            if (!TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("UI_Tip2"));
                return;
            }

            AdDisplayer.Builder()
                .SetOnAdShowResultCallback(delegate(bool isShowSuccess, bool isRewardSuccess, string rewardID)
                {
                    if (isShowSuccess && isRewardSuccess)
                    {
                        DataClassHandler<GameData>.data.AddTotalWatchADCount();
                        TMonoSingleton<GameCtrl>.S.MainShooter.LastCount = MaxCount;
                        ShooterDur.fillAmount = 1.0F;
                        m_ShooterText.text = MaxCount + "/" + MaxCount;
                        m_BtnAddShooter.gameObject.SetActive(false);
                    }
                }).SetRewardID("Reward0").SetPlacementID("SkillReward").Show("AddShooterCount:" + MaxCount);
        }

        /// <summary>
        /// Refills without an ad: it sets the shooter and the saved count to MaxCount, clears
        /// IsUIStop and hides the add button.
        /// </summary>
        public void AddShooterCountFull()
        {
            TMonoSingleton<GameCtrl>.S.MainShooter.LastCount = MaxCount;
            DataClassHandler<GameData>.data.SetShooterCount(MaxCount);
            ShooterDur.fillAmount = 1.0F;
            TMonoSingleton<GameCtrl>.S.MainShooter.IsUIStop = false;
            m_ShooterText.text = MaxCount + "/" + MaxCount;
            m_BtnAddShooter.gameObject.SetActive(false);

        }

        /// <summary>
        /// Shows the red point and opens the top tips panel only while the total ad count is at
        /// most 1 and the point is not already showing. OnAttributeTabClick hides it.
        /// </summary>
        private void OnRedPoint(int key, params object[] param)
        {
            if (DataClassHandler<GameData>.data.GetTotalWatchADCount() <= 1 && !m_RedPoint.gameObject.activeSelf)
            {
                m_RedPoint.gameObject.SetActive(true);
                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.TopTipsPanel);
            }
        }
        
        /// <summary>
        /// Refreshes the multiplier label from the current ground level's row, the same way
        /// OnUIInit does.
        /// </summary>
        private void OnSkinLvlRefresh(int key, params object[] param)
        {
            SetAddGold(TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv()).dsc);
        }
        
        /// <summary>
        /// An empty list hides the button and stops the counter's tweens. Otherwise the button is
        /// shown, shaken for 1 s and given the new count.
        /// </summary>
        private void UpdateBoxCountUI(int key, params object[] param)
        {
            List<string> BoxList = DataClassHandler<GameData>.data.BoxCountList;
            if (BoxList.Count <= 0)
            {
                m_BoxBtn.gameObject.SetActive(false);
                m_BoxCountImg.transform.DOKill(false);
                return;
            }
            m_BoxBtn.gameObject.SetActive(true);
            m_BoxBtn.transform.DOShakeRotation(1.0F, new Vector3(0, 0, 10));
            m_BoxCountText.text = BoxList.Count.ToString();
            // Four or more boxes start an endless pulse on the counter. It is killed when the list
            // empties, and a repeated event at this count replaces it.
            if (BoxList.Count >= 4)
            {
                m_BoxCountImg.transform.DOKill(false);
                m_BoxCountImg.transform.DOScale(new Vector3(1.2F,1.2F,1),0.5F).SetLoops(-1,LoopType.Yoyo);
            }    
        }

        /// <summary>
        /// Scrolls to 0.2 over 0.25 s. UpdateScrollUI puts that position in the range for tab 1, so
        /// the highlight follows, and the red point is cleared here.
        /// </summary>
        public void OnAttributeTabClick()
        {
            m_ScrollRect.DoScrollHorizontal(0.2F, 0.25F);
            if (m_RedPoint.gameObject.activeSelf)
            {
                m_RedPoint.gameObject.SetActive(false);
            }
        }

        public void OnSkillTabClick()
        {
            m_ScrollRect.DoScrollHorizontal(0.0F, 0.25F);

        }

        public void OnMowerTabClick()
        {
            // 0.88 falls in the range above 0.77, so the mower tab's highlight, index 2, becomes
            // active.
            m_ScrollRect.DoScrollHorizontal(0.88F, 0.25F);
        }

        /// <summary>
        /// Maps the horizontal position to a tab: below 0.09 is 0, up to 0.77 is 1, up to 1.0 is 2.
        /// Example: 0.5 selects tab 1. Overscroll below 0 still gives 0, and above 1.0 nothing
        /// changes.
        /// </summary>
        private void UpdateScrollUI(Vector2 arg0)
        {
            if (m_ScrollRect.horizontalNormalizedPosition < 0.09f)
            {
                SetTabState(0);
            }
            else if (m_ScrollRect.horizontalNormalizedPosition <= 0.77f)
            {
                SetTabState(1);
            }
            else if (m_ScrollRect.horizontalNormalizedPosition <= 1.0f)
            {
                SetTabState(2);
            }
        }

        /// <summary>
        /// Activates only the image at index v and hides the rest. A v outside the array hides all
        /// of them.
        /// </summary>
        private void SetTabState(int v)
        {
            for (int i = 0; i < m_TabListImg.Length; i++)
            {
                if (i == v)
                {
                    m_TabListImg[i].gameObject.SetActive(true);
                }
                else
                {
                    m_TabListImg[i].gameObject.SetActive(false);
                }
            }
        }

        private void UpdateDiamontext(int key, params object[] param)
        {
            m_DiamonText.text = DataClassHandler<GameData>.data.GetDiamonNum().ToString();
        }

        private void UpdateGoldtext(int key, params object[] param)
        {
            m_GoldText.text = StringHelper.FormatBigMoney(PlayerInfoMgr.playerCoins);
            SetGoldSize(goldSize);
        }

        /// <summary>
        /// Starts a pop only when the scale is exactly one: up to size in 0.1 s, then back to 1 in
        /// 0.1 s. Coin events during a pop change only the text, so pops don't stack.
        /// </summary>
        void SetGoldSize(float size)
        {
            if (m_GoldText.transform.localScale == Vector3.one)
            {
                m_GoldText.transform.DOScale(size, 0.1F)
                    .OnComplete(() => { m_GoldText.transform.DOScale(1, 0.1F); });
            }
        }

        /// <summary>
        /// When an ad is ready, offers 100 times GameCtrl's base coin. Either way it schedules the
        /// next check 45 to 75 s later, so offers keep coming for as long as the timer fires.
        /// </summary>
        private void DoShowBonus(int v)
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                m_BonusNum = TMonoSingleton<GameCtrl>.S.GetBaseCoin() * 100;
                m_BonusGetLabel.text = StringHelper.FormatBigBonus(m_BonusNum);
                m_BonusButton.gameObject.SetActive(true);
                ShowBounsAnim();
            }
            int randomSeconds = RandomHelper.Range(45, 75);
            TMonoSingleton<Timer>.S.Post2Scale(DoShowBonus, randomSeconds);
        }

        /// <summary>
        /// The button shakes for 20 s, then hides itself, so an offer that isn't taken disappears
        /// after that time.
        /// </summary>
        void ShowBounsAnim()
        {
            m_BonusButton.transform.DOShakeRotation(20.0F, new Vector3(0, 0, 10)).OnComplete(OnAnimComplete);
        }

        void OnAnimComplete()
        {
            m_BonusButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Called to restart the 10 s wait in ShooterCountCheckUI and let the shooter run again.
        /// </summary>
        public void CheckLastShowShooterPanleTime()
        {
            LastShowShooterPanleTime = Time.time;
            TMonoSingleton<GameCtrl>.S.MainShooter.IsUIStop = false;
        }

        /// <summary>
        /// Pays m_BonusNum, the amount fixed when the button appeared, only if the ad both showed
        /// and granted its reward. It then hides the button and counts the ad.
        /// </summary>
        private void ADGetBouns()
        {
            AdDisplayer.Builder()
                .SetOnAdShowResultCallback(delegate (bool isShowSuccess, bool isRewardSuccess, string rewardID)
                {
                    if (isShowSuccess && isRewardSuccess)
                    {
                        PlayerInfoMgr.AddCoins(m_BonusNum);
                        m_BonusButton.gameObject.SetActive(false);
                        TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("BonusWatch", null);
                        DataClassHandler<GameData>.data.AddTotalWatchADCount();
                    }
                }).SetRewardID("Reward0").SetPlacementID("BonusReward").Show("BonusReward");
        }

        /// <summary>
        /// The four checks run every frame in this order. Each one limits itself with its own time
        /// or state check.
        /// </summary>
        void Update()
        {
            Skill003DurTimeCheckUI();
            ShooterCountCheckUI();
            FlySkillCheckUI();
            GroundCheckUI();
        }

        /// <summary>
        /// Clicking hides the tip pulse, counts the tap, plays the click sound and opens the wheel
        /// panel.
        /// </summary>
        void OnClickWheel()
        {
            HideWheelTips();
            DataClassHandler<GameData>.data.AddWheelTapTimes();
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.WheelPanel);
        }

        /// <summary>
        /// Opens the ground level-up panel, except on boss levels.
        /// </summary>
        void OpenLevelMapPanel()
        {
            if (TMonoSingleton<GameCtrl>.S.IsBossLevel)
            {
                return;
            }
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.GroundLevelUpPanel);
        }
    }

}
