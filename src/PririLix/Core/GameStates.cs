namespace PririLix.Core
{
    /// <summary>
    /// States of the game, from start-up through the hangar screens to the fight.
    /// </summary>
    public enum GameStates
    {
        Awake,
        LoadHangar,
        HangarLoaded,
        Girl,
        HangarMainMenu,
        HangarSelectMap,
        HangarSelectEquipment,
        HangarSelectBody,
        HangarSelectWeapons,
        HangarSelectBoosts,
        HangarSelectSkin,
        LoadFight,
        FightLoaded,
        Fight
    }
}
