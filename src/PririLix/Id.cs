namespace PririLix
{
    /// <summary>
    /// Ids of game entities.
    /// </summary>
    public static class Id
    {
        /// <summary>
        /// Boost ids, the BoostID values of DataModule.Boosts.
        /// </summary>
        public enum Boost
        {
            Lasersight = 1,
            MagneticWave = 2,
            RocketVolley = 3,
            Acceleration = 4,
            Mines = 5
        }
    }
}
