/*
 * Serves prefabs, sprites and textures on request. Awake subscribes one handler to each of eleven
 * Messages.Resources request channels, and each handler reads the lists filled in the inspector.
 * Robot, destroyed-robot and weapon prefabs are found by matching identifier components. Ammo and
 * boost prefabs are found by a 1-based position, textures by name or by 0-based position, and
 * sprites by SpriteType. When a lookup lands on a missing, null or destroyed object, the handler
 * logs an error through LogModule and returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PririLix.Core.Modules
{
    public class ResourcesModule : MonoBehaviour
    {
        /// <summary>
        /// Serializable so Unity can show and save these type-to-sprite pairs as elements of the
        /// Sprites list in the inspector.
        /// </summary>
        [Serializable]
        public class SpriteContainer
        {
            public SpriteType Type;
            public Sprite Sprite;
        }

        /// <summary>
        /// Every prefab in the four robot lists needs an IdentifierRobot component, because the
        /// lookups read RobotID and BodyID from each entry they test.
        /// </summary>
        public List<GameObject> PlayerRobots;
        public List<GameObject> PlayerDestroyedRobots;
        public List<GameObject> Bots;
        public List<GameObject> DestroyedBots;

        /// <summary>
        /// Each Weapons entry needs an IdentifierWeapon component, since OnGetWeaponPrefab reads
        /// WeaponID from every entry it tests.
        /// </summary>
        public List<GameObject> Weapons;
        /// <summary>
        /// PlayerAmmo, BotsAmmo and BoostsPrefab are indexed by ID minus one, so list order is the
        /// ID mapping: element 0 answers ID 1, element 1 answers ID 2.
        /// </summary>
        public List<GameObject> PlayerAmmo;
        public List<GameObject> BotsAmmo;
        public List<GameObject> BoostsPrefab;

        public List<SpriteContainer> Sprites;
        /// <summary>
        /// Textures is searched two ways: by Unity Object.name in OnGetTextureByName and by 0-based
        /// index in OnGetTextureByID.
        /// </summary>
        public List<Texture> Textures;
        public List<Material> Materials;

        /// <summary>
        /// Subscribing in Awake registers the handlers before any Start runs for objects in the
        /// loaded scene, so requests sent from other components' Start can reach them.
        /// </summary>
        private void Awake()
        {
            Messages.Resources.GetPlayerRobotPrefab.Subscribe(OnGetPlayerRobotPrefab);
            Messages.Resources.GetPlayerDestroyedRobotPrefab.Subscribe(OnGetPlayerDestroyedRobotPrefab);

            Messages.Resources.GetAIRobotPrefab.Subscribe(OnGetBotPrefab);
            Messages.Resources.GetAIDestroyedRobotPrefab.Subscribe(OnGetDestroyedBotPrefab);

            Messages.Resources.GetWeaponPrefab.Subscribe(OnGetWeaponPrefab);            
            Messages.Resources.GetPlayerAmmoPrefab.Subscribe(OnGetPlayerAmmoPrefab);
            Messages.Resources.GetAIAmmoPrefab.Subscribe(OnGetBotAmmoPrefab);
            Messages.Resources.GetBoostPrefab.Subscribe(OnGetBoostPrefab);

            Messages.Resources.GetSprite.Subscribe(OnGetSprite);
            Messages.Resources.GetTextureByName.Subscribe(OnGetTextureByName);
            Messages.Resources.GetTextureByID.Subscribe(OnGetTextureByID);
        }

        /// <summary>
        /// ammoID is 1-based, so ammoID 3 reads BotsAmmo[2]. An ammoID of 0, a negative ID or one
        /// above Count throws ArgumentOutOfRangeException from the List indexer before the check
        /// below runs.
        /// </summary>
        private GameObject OnGetBotAmmoPrefab(int ammoID)
        {
            GameObject prefab = BotsAmmo[ammoID - 1];
            // Unity's implicit bool on Object is false for null and for destroyed objects, so an
            // empty slot left in the inspector falls through to the log line.
            if (prefab) return prefab;
            LogModule.LogError("Ошибка! Не найден префаб боеприпаса для бота, AmmoID: " + ammoID);
            return null;
        }

        private GameObject OnGetDestroyedBotPrefab(int robotID, int bodyID)
        {
            // Resources resolves to the PririLix.Core.Modules.Resources namespace, because this
            // class sits in PririLix.Core.Modules. The first prefab in list order that matches
            // both IDs wins: a request (2, 1) skips an entry (2, 0) and returns the first (2, 1),
            // and later duplicates are never reached.
            GameObject prefab = DestroyedBots.FirstOrDefault(p =>
                p.GetComponent<Resources.IdentifierRobot>().RobotID == robotID &&
                p.GetComponent<Resources.IdentifierRobot>().BodyID == bodyID
            );
            if (prefab) return prefab;
            LogModule.LogError($"Не найден префаб разрушенного бота, RobotID: {robotID}. BodyID: {bodyID}");
            return null;
        }

        private GameObject OnGetBotPrefab(int robotID, int bodyID)
        {
            // Same two-key, first-match search as the destroyed-bot lookup, run over Bots.
            GameObject prefab = Bots.FirstOrDefault(p =>
                p.GetComponent<Resources.IdentifierRobot>().RobotID == robotID &&
                p.GetComponent<Resources.IdentifierRobot>().BodyID == bodyID
            );
            if (prefab) return prefab;
            LogModule.LogError($"Не найден префаб бота, RobotID: {robotID}. BodyID: {bodyID}");
            return null;
        }

        private GameObject OnGetPlayerAmmoPrefab(int ammoID)
        {
            // Uses the same 1-based indexing as bot ammo: ammoID 1 reads PlayerAmmo[0].
            GameObject prefab = PlayerAmmo[ammoID - 1];
            if (prefab) return prefab;
            LogModule.LogError("Не найден префаб боеприпаса для игрока, AmmoID: " + ammoID);
            return null;
        }

        private GameObject OnGetPlayerDestroyedRobotPrefab(int robotID, int bodyID)
        {
            // Same two-key, first-match search, run over PlayerDestroyedRobots.
            GameObject prefab = PlayerDestroyedRobots.FirstOrDefault(p =>
                p.GetComponent<Resources.IdentifierRobot>().RobotID == robotID &&
                p.GetComponent<Resources.IdentifierRobot>().BodyID == bodyID
            );
            if (prefab) return prefab;
            LogModule.LogError($"Ошибка! не найден префаб разрушенного робота игрока, RobotID: {robotID}. BodyID: {bodyID}");
            return null;
        }

        private GameObject OnGetPlayerRobotPrefab(int robotID, int bodyID)
        {
            // Same two-key, first-match search, run over PlayerRobots.
            GameObject prefab = PlayerRobots.FirstOrDefault(p =>
                p.GetComponent<Resources.IdentifierRobot>().RobotID == robotID &&
                p.GetComponent<Resources.IdentifierRobot>().BodyID == bodyID
            );
            if (prefab) return prefab;
            LogModule.LogError($"Ошибка! Не найден префаб робота ирока, RobotID: {robotID}. BodyID: {bodyID}");
            return null;
        }

        private Sprite OnGetSprite(SpriteType type)
        {
            // Takes the Sprite of the first container whose Type matches. If that container's
            // Sprite is empty, the error is logged even when a later container of the same type
            // holds a sprite.
            Sprite sprite = Sprites.Where(spriteContainer => spriteContainer.Type == type).Select(spriteContainer => spriteContainer.Sprite).FirstOrDefault();

            if (sprite) return sprite;
            LogModule.LogError("Ошибка! Не найден спрайт: " + type);
            return null;
        }

        private Texture OnGetTextureByName(string textureName)
        {
            // The string comparison is exact and case-sensitive, and the first texture with that
            // name is returned.
            Texture texture = Textures.FirstOrDefault(t => t.name == textureName);
            if (texture) return texture;
            LogModule.LogError("Ошибка! Не найдена текстура: " + textureName);
            return null;
        }

        private Texture OnGetTextureByID(int textureID)
        {
            // Unlike ammo and boost IDs, textureID is 0-based: ID 0 reads Textures[0]. An
            // out-of-range ID throws from the List indexer.
            Texture texture = Textures[textureID];
            if (texture) return texture;
            LogModule.LogError("Ошибка! Не найдена текстура: " + textureID);
            return null;
        }

        private GameObject OnGetWeaponPrefab(int weaponID)
        {
            // Matches on WeaponID alone, so the first prefab with that ID wins.
            GameObject prefab = Weapons.FirstOrDefault(p => p.GetComponent<Resources.IdentifierWeapon>().WeaponID == weaponID);
            if (prefab) return prefab;
            LogModule.LogError("Ошибка! Не найден префаб оружия, WeaponID: " + weaponID);
            return null;
        }

        private GameObject OnGetBoostPrefab(int boostID)
        {
            // boostID is 1-based like the ammo IDs, so boostID 1 reads BoostsPrefab[0].
            GameObject prefab = BoostsPrefab[boostID - 1];
            if (prefab) return prefab;
            LogModule.LogError("Ошибка! Не найден префаб буста, BoostID: " + boostID);
            return null;
        }
    }
}
