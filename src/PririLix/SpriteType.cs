/*
 * UI sprite keys: one transparent sprite, then a Normal and an Active key for each of four weapons
 * and five boosts, 19 keys numbered 0 to 18.
 */
namespace PririLix
{
    /// <summary>
    /// Keys of the UI sprites that ResourcesModule answers GetSprite with.
    /// </summary>
    public enum SpriteType
    {
        Common_Transparent,
        Weapon_Normal_Machinegun,
        Weapon_Normal_Shotgun,
        Weapon_Normal_RocketLauncher,
        Weapon_Normal_Railgun,
        Weapon_Active_Machinegun,
        Weapon_Active_Shotgun,
        Weapon_Active_RocketLauncher,
        Weapon_Active_Railgun,
        /// <summary>
        /// The boost keys follow the order of Id.Boost's values 1 to 5.
        /// </summary>
        Boost_Normal_Lasersight,
        Boost_Normal_MagneticWave,
        Boost_Normal_RocketVolley,
        Boost_Normal_SpeedUp,
        Boost_Normal_Mines,
        Boost_Active_Lasersight,
        Boost_Active_MagneticWave,
        Boost_Active_RocketVolley,
        Boost_Active_SpeedUp,
        Boost_Active_Mines
    }
}
