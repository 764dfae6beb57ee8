/*
 * Lists the game's panels as enum values numbered by position, GamingPanel 0 through PrimePanel
 * 15, so inserting or reordering entries renumbers every later one.
 */
namespace SydaTia.Game
{
    /// <summary>
    /// Panel ids; each opens the prefab Resources/UI/&lt;name&gt;.
    /// </summary>
    public enum UIID
    {
        GamingPanel,
        MyGuidePanel,
        PopupPanel,
        AchievementWarnPanel,
        MyAchievementPanel,
        WheelPanel,
        UnlockBoxPanel,
        StorePanel,
        ShooterPanel,
        TopTipsPanel,
        GroundLevelUpPanel,
        Skill003Panel,
        StarGradePanel,
        OfflinePanel,
        RewardPanel,
        PrimePanel,
    }
}
