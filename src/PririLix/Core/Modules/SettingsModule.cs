/*
 * Lazily loads and caches the player profile and the static game tables, and computes level
 * progress from the level table. User is the entry point. On first access it loads the saved
 * profile, or builds, activates and saves a default one, then attaches the Sub helper objects that
 * wrap the profile. Maps, Map, BotProfiles and Levels also fill their static caches on first read.
 * The level methods read User and Levels, and SetNewLevel changes the cached profile without
 * saving it, so SaveUser must be called to persist the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PririLix.Core.Modules.Settings;
using PririLix.Data;

namespace PririLix.Core.Modules
{
    public static class SettingsModule
    {
        /// <summary>
        /// Cached profile; the User getter fills it and SaveUser writes it out as it is.
        /// </summary>
        private static UserData user;
        private static LinkedList<GameMapRow> _maps;
        /// <summary>
        /// Currently selected node of Maps; stays null until Map is first read.
        /// </summary>
        private static LinkedListNode<GameMapRow> map ;
        private static List<BotProfileRow> botProfiles;
        private static List<LevelRow> levels;

        /// <summary>
        /// Writes the cached profile under the "PririLix_User" key; any exception is logged and
        /// turned into false, so callers must check the result to know the save happened.
        /// </summary>
        public static bool SaveUser()
        {
            try
            {
                DataModule.SaveData("PririLix_User", user);
                UnityEngine.Debug.Log("Save User");
                return true;
            }
            catch (System.Exception ex)
            {
                UnityEngine.Debug.LogError("Save Wholly User Error! " + ex);
                return false;
            }
        }


        public static float GetLevelAmount()
        {
            // At the last level there is no next row, so the level is stepped back one to stay in
            // range; only the returned value is affected, not the stored profile.
            var level = User.Level;
            if (Levels.Count == level)
            {
                level--;
            }
            // Example with Levels thresholds 0, 100 and 250, and a user at level 2 with 160
            // experience: next is 250, cur is 160 - 100 = 60 and range is 250 - 100 = 150. The
            // result is 0.4 of the way to level 3.
            var next = Levels[level].Experience;
            var cur = User.Experience - Levels[level - 1].Experience;
            var range = next - Levels[level - 1].Experience;
            return (float)cur / range;
        }

        public static int GetBonusGold(int level)
        {
            // level is 1-based, so level 1 reads the first row.
            return Levels[level - 1].BonusGold;
        }

        public static bool SetNewLevel()
        {
            // At or past the last row there is no higher level to reach.
            if (User.Level >= Levels.Count)
                return false;

            var levelChanged = false;
            // Scans every row and raises Level to the highest row whose threshold the experience
            // meets; it never lowers Level. With thresholds 0, 100 and 250, level 1 and 260
            // experience, index 1 sets level 2 and index 2 sets level 3, so the method returns
            // true.
            for (var index = 0; index < Levels.Count; index++)
            {
                if (User.Experience >= Levels[index].Experience)
                {
                    if (User.Level < index + 1)
                    {
                        User.Level = index + 1;
                        levelChanged = true;
                    }
                }
            }
            return levelChanged;
        }

        public static UserData GetDefaultUser()
        {
            var user = new UserData
            {
                Level = 1,
                Gold = 0,
                Silver = 1000,
                Experience = 0,
                Robots = DataModule.Robots,
                Bodies = DataModule.Bodies,
                Weapons = DataModule.Weapons,
                Boosts = DataModule.Boosts,
                Skins = DataModule.Skins,
                Score = new List<ScoreRow>(),
                SourceMaps = DataModule.Maps,
                Settings = new SettingsData()
            };
            // Each robot gets body 1 at modification level 1, skin 1, four weapon slots and four
            // boost slots, with only the first slot of each unlocked and filled. Enumerable.First
            // throws InvalidOperationException if a table has no matching row.
            foreach (var robot in user.Robots)
            {
                robot.Body = user.Bodies.First(b =>
                    b.RobotID == robot.RobotID && b.BodyID == 1 && b.ModificationLevel == 1);
                robot.WeaponSlots = new List<WeaponSlotRow>()
                {
                    new WeaponSlotRow()
                    {
                        SlotID = 1,
                        Weapon = user.Weapons.First(w => w.WeaponID == 1),
                        Price = 0,
                        IsActive = true,
                        IsUnlock = true,
                        Description = "Weapon slot"
                    },
                    new WeaponSlotRow()
                    {
                        SlotID = 2,
                        Weapon = new WeaponRow(),
                        Price = 5,
                        IsActive = false,
                        IsUnlock = false,
                        Description = "Weapon slot"
                    },
                    new WeaponSlotRow()
                    {
                        SlotID = 3,
                        Weapon = new WeaponRow(),
                        Price = 7,
                        IsActive = false,
                        IsUnlock = false,
                        Description = "Weapon slot"
                    },
                    new WeaponSlotRow()
                    {
                        SlotID = 4,
                        Weapon = new WeaponRow(),
                        Price = 12,
                        IsActive = false,
                        IsUnlock = false,
                        Description = "Weapon slot"
                    }
                };
                robot.BoostSlots = new List<BoostSlotRow>()
                {
                    new BoostSlotRow()
                    {
                        SlotID = 1,
                        Boost = user.Boosts.First(b => b.BoostID == (int)Id.Boost.Lasersight),
                        Price = 0,
                        IsActive = true,
                        IsUnlock = true,
                        Description = "Boost slot"
                    },
                    new BoostSlotRow()
                    {
                        SlotID = 2,
                        Boost = new BoostRow(),
                        Price = 7,
                        IsActive = false,
                        IsUnlock = false,
                        Description = "Boost slot"
                    },
                    new BoostSlotRow()
                    {
                        SlotID = 3,
                        Boost = new BoostRow(),
                        Price = 12,
                        IsActive = false,
                        IsUnlock = false,
                        Description = "Boost slot"
                    },
                    new BoostSlotRow()
                    {
                        SlotID = 4,
                        Boost = new BoostRow(),
                        Price = 15,
                        IsActive = false,
                        IsUnlock = false,
                        Description = "Boost slot"
                    }
                };
                robot.Skin = user.Skins.First(s => s.RobotID == robot.RobotID && s.SkinID == 1);
            }
            // Quality and music volume are set after the robot setup; the other settings stay as
            // new SettingsData() leaves them.
            user.Settings.QualityLevel = (int)QualityLevel.Medium;
            user.Settings.MusicVolume = 0.5f;

            return user;
        }

        public static UserData User
        {
            get
            {
                if (user != null) return user;
                var userData = DataModule.GetData<UserData>("PririLix_User");
                // A missing profile and a profile with IsActive false both count as absent and are
                // replaced by the default.
                if (userData?.IsActive ?? false)
                {
                    user = userData;
                    UnityEngine.Debug.Log("Load User");
                }
                else
                {
                    user = GetDefaultUser();
                    user.IsActive = true;
                    // The save result is ignored; a failed save only logs, and the default profile
                    // stays in memory for this session.
                    SaveUser();
                }
                // The Sub helpers are created each time the cache is filled and receive the
                // profile they wrap; the setter stores a value without creating them.
                user.Body = new UserData.SubBody(user);
                user.Boost = new UserData.SubBoost(user);
                user.BoostSlot = new UserData.SubBoostSlot(user);
                user.Skin = new UserData.SubSkin(user);
                user.Weapon = new UserData.SubWeapon(user);
                user.WeaponSlot = new UserData.SubWeaponSlot(user);
                user.Robot = new UserData.SubRobot(user);
                return user;
            }
            set
            {
                user = value;
            }
        }

        public static LinkedList<GameMapRow> Maps
        {
            get
            {
                if (_maps != null) return _maps;
                // Copies the SourceMaps sequence once into a linked list, so later edits to
                // SourceMaps are not seen through Maps.
                _maps =new LinkedList<GameMapRow>(User.SourceMaps);
                return _maps;
            }
        }

        public static LinkedListNode<GameMapRow> Map
        {
            get
            {
                if (map != null) return map;
                // Starts at the first map; if Maps is empty, First is null and the next read tries
                // again.
                map = Maps.First;
                return map;
            }
            set
            {
                map = value;
            }
        }

        public static List<BotProfileRow> BotProfiles
        {
            get
            {
                if (botProfiles != null) return botProfiles;
                // Cached on first read; later reads return the same list.
                botProfiles = DataModule.BotProfiles;
                return botProfiles;
            }
        }

        public static List<LevelRow> Levels
        {
            get
            {
                if (levels != null) return levels;
                levels = DataModule.Levels;
                return levels;
            }
        }
    }
}
