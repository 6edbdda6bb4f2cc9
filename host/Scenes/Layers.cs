// The host's part of the scene files: the project's user layers (Unity's Tags and Layers settings),
// by the names the code asks LayerMask.NameToLayer for.
using UnityEngine;

namespace PririLix.Host
{
    public static class Layers
    {
        public const int Default = 0;
        public const int PlayerController = 8;
        public const int EnemyControllers = 9;
        public const int PlayerProjectiles = 10;
        public const int Destroyed = 11;
        public const int Minimap = 12;
        public const int Spawners = 13;
        public const int IgnoreAll = 14;

        static readonly string[] Names =
        {
            "PlayerController", "EnemyControllers", "PlayerProjectiles", "Destroyed", "Minimap", "Spawners", "IgnoreAll"
        };

        /// <summary>Names the user layers 8 and up; called again it changes nothing.</summary>
        public static void Register()
        {
            for (var i = 0; i < Names.Length; i++) LayerMask.SetLayerName(PlayerController + i, Names[i]);
        }
    }
}
