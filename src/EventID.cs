namespace SydaTia.Game
{
    /// <summary>
    /// Game event keys, in a range of their own so they never meet another enum's keys.
    /// </summary>
    public enum EventID
    {
        OnCoinsAdd = 10000,
        OnAddDiamon,
        OnAddGroundLv,
        OnAddBoxCountList,
        AddWatchADCount,
        OnUsingMowerRefresh,
        OnSkinLvlRefresh,
        OnSkinLvlChange,
        ShowWeaponId,
        SkillOnlock,
        WeaponOnlocl,
    }
}
