/*
 * Stores serializable objects and serves hard-coded game tables, all through static members. The
 * GetData and SaveData overloads take their backend from the static state field or from an
 * explicit mode. For PlayerPrefs they call private helpers that binary-serialize the object,
 * Base64-encode the bytes and store the text under either the type's full name or a key the caller
 * passes. Failures are logged with Debug and come back as default(T) or false instead of being
 * thrown. Each table property builds its list on first access, caches it in a static field and
 * returns that same list from then on. BoostSlots and WeaponSlots read Boosts and Weapons, so
 * those tables are initialized first.
 */
using System;
using System.Collections.Generic;
using PririLix.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace PririLix.Core.Modules
{
    /// <summary>
    /// Static, so every member is process-wide. The mode field and the cached tables are shared by
    /// all callers and last as long as the loaded domain. There is no instance to create or
    /// dispose, and no code in this class sets a cached list back to null once it is built.
    /// </summary>
    public static class DataModule
    {
        #region properties
        
        /// <summary>
        /// Backend for the overloads that take no mode argument. Those overloads read it again on
        /// every call, so assigning it redirects all later loads and saves. It starts as
        /// PlayerPrefs. The overloads that take a DataModuleModes argument ignore it, so a caller
        /// can choose a backend per call.
        /// </summary>
        public static DataModuleModes state = DataModuleModes.PlayerPrefs;

        #endregion

        #region privates

        /// <summary>
        /// Reads the object stored under the key typeof(T).ToString(), which is the
        /// namespace-qualified type name; a type Foo in namespace A.B gives the key A.B.Foo.
        /// Because the key comes from the name, renaming T or moving it to another namespace leaves
        /// earlier saves unreachable through this overload. It pairs with the one-argument
        /// SaveToPlayerPrefs, which writes the same key, and it returns default(T) when the key is
        /// absent or any step fails.
        /// </summary>
        private static T LoadFromPlayerPrefs<T>()
        {
            // The whole read sits in one try block. A malformed Base64 string, bytes the formatter
            // cannot read, or a stored object that does not cast to T all end in the catch below
            // instead of reaching the caller.
            try
            {
                // Checking the key first separates a save that was never written from a real
                // failure. Absence gets a warning, while bad data gets an error log from the
                // catch.
                if (PlayerPrefs.HasKey(typeof(T).ToString()))
                {
                    // The stored string is the Base64 text that SaveToPlayerPrefs wrote. Decoding
                    // it gives back the serialized bytes, which are wrapped in a MemoryStream
                    // because BinaryFormatter reads from a stream. The using block disposes the
                    // stream even when Deserialize throws.
                    using (var stream = new MemoryStream(Convert.FromBase64String(PlayerPrefs.GetString(typeof(T).ToString()))))
                    {
                        var bf = new BinaryFormatter();
                        // Deserialize returns object. The cast to T throws InvalidCastException if
                        // the key holds a different type, and the catch turns that into default(T)
                        // plus an error log.
                        return (T)bf.Deserialize(stream);
                    }
                }
                else
                {
                    // Logged as a warning rather than an error, since there is no key for a type
                    // until its first save.
                    Debug.LogWarning("PlayerPrefs " + typeof(T) + " is not exists");
                    // For value types this is the zeroed value, so a caller cannot tell a missing
                    // save from a saved default value by the result alone.
                    return default(T);
                }
            }
            catch (Exception ex)
            {
                // Logs the exception object itself, so the console shows its type, message and
                // stack. The caller gets only default(T) and no separate sign that an error
                // happened.
                Debug.LogError(ex);
                return default(T);
            }
        }
        /// <summary>
        /// Same read path as the type-keyed overload, but with a key the caller chooses. This lets
        /// several objects of one type be stored side by side under different names. The key must
        /// match the one given to SaveToPlayerPrefs(name, data).
        /// </summary>
        private static T LoadFromPlayerPrefs<T>(string name)
        {
            try
            {
                // name is passed to PlayerPrefs unchanged, and any exception raised for it lands
                // in the catch below.
                if (PlayerPrefs.HasKey(name))
                {
                    using (var stream = new MemoryStream(Convert.FromBase64String(PlayerPrefs.GetString(name))))
                    {
                        var bf = new BinaryFormatter();
                        // The cast checks that the object stored under name really is a T. If the
                        // type saved under that name differs from the requested T, the result is
                        // default(T) plus an error log.
                        return (T)bf.Deserialize(stream);
                    }
                }
                else
                {
                    // The warning includes the key, so a misspelled name can be seen in the log.
                    Debug.LogWarning("PlayerPrefs " + name + " is not exists");
                    return default(T);
                }
            }
            catch (Exception ex)
            {
                // Same policy as the type-keyed loader: every exception, including decoding and
                // cast failures, is logged and then swallowed.
                Debug.LogError(ex);
                return default(T);
            }
        }
        /// <summary>
        /// Writes data under typeof(T).ToString(), the key the parameterless loader reads. T is the
        /// static type at the call site, not the runtime type of data. Saving a derived object
        /// through a base-typed variable stores it under the base type's name, and GetData must
        /// then be asked for that base type.
        /// </summary>
        private static bool SaveToPlayerPrefs<T>(T data)
        {
            try
            {
                using (var stream = new MemoryStream())
                {
                    var bf = new BinaryFormatter();
                    // Serializes the whole object graph reachable from data into the in-memory
                    // stream. If any object in it is of a type the formatter cannot serialize,
                    // this throws, and the catch reports false.
                    bf.Serialize(stream, data);
                
                    // PlayerPrefs holds strings, so the bytes are Base64-encoded before they are
                    // stored. SetString replaces any earlier value under the same key, so each
                    // type keeps a single stored object through this overload.
                    PlayerPrefs.SetString(typeof(T).ToString(), Convert.ToBase64String(stream.GetBuffer()));
                }
                // Success means serialization and SetString both finished without throwing.
                // SaveData passes this flag straight back to its caller.
                return true;
            }
            catch (Exception ex)
            {
                // Any serialization or storage exception ends here: it is logged, and the caller
                // sees only false.
                Debug.LogError(ex);
                return false;
            }
      
        }
        /// <summary>
        /// Name-keyed writer that pairs with LoadFromPlayerPrefs&lt;T&gt;(name). T decides only
        /// what is serialized, not the key. Objects of different types given the same name
        /// overwrite each other, and a later read as the other type then fails its cast and returns
        /// default(T).
        /// </summary>
        private static bool SaveToPlayerPrefs<T>(string name, T data)
        {
            try
            {
                using (var stream = new MemoryStream())
                {
                    var bf = new BinaryFormatter();
                    bf.Serialize(stream, data);
                
                    // Uses the supplied name as the PlayerPrefs key without change, replacing any
                    // value already stored there.
                    PlayerPrefs.SetString(name, Convert.ToBase64String(stream.GetBuffer()));
                }
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex);
                return false;
            }
        }
        

        #endregion
        #region getData
        /// <summary>
        /// Loads a T with the backend chosen by state, under the type-name key. The new()
        /// constraint only limits which types may be requested. On a miss the result is default(T),
        /// not a new T(), so callers that request class types must handle null.
        /// </summary>
        public static T GetData<T>() where T : new()
        {
            // Only the PlayerPrefs case reaches storage. The File and Network cases break out of
            // the switch and fall through to the final return.
            switch (state)
            {
                case DataModuleModes.PlayerPrefs:
                    // Returns directly, so the helper's own default(T) on failure reaches the
                    // caller unchanged.
                    return LoadFromPlayerPrefs<T>();
                case DataModuleModes.File:
                    break;
                case DataModuleModes.Network:
                    break;
            }

            // Reached for File, Network, or any DataModuleModes value the switch does not list,
            // since an enum variable can hold undeclared integer values.
            return default(T);
        }

        /// <summary>
        /// Like the parameterless overload, but the backend comes from mode instead of state, so
        /// the global setting has no effect here. It still uses the type-name key, the same key
        /// SaveData(mode, data) writes.
        /// </summary>
        public static T GetData<T>(DataModuleModes mode) where T : new()
        {
            switch (mode)
            {
                case DataModuleModes.PlayerPrefs:
                    // The PlayerPrefs case uses the type-keyed loader. No GetData overload takes
                    // both an explicit mode and a custom key.
                    return LoadFromPlayerPrefs<T>();
                case DataModuleModes.File:
                    break;
                case DataModuleModes.Network:
                    break;
            }

            // Any other mode returns default(T) without touching storage or logging anything.
            return default(T);
        }
        /// <summary>
        /// Reads the object saved under name with the backend in state. It pairs with
        /// SaveData(name, data). Asking for a name that was saved as a different type logs an error
        /// and returns default(T).
        /// </summary>
        public static T GetData<T>(string name) where T : new()
        {
            switch (state)
            {
                case DataModuleModes.PlayerPrefs:
                    // The name goes unchanged to the name-keyed loader.
                    return LoadFromPlayerPrefs<T>(name);
                case DataModuleModes.File:
                    break;
                case DataModuleModes.Network:
                    break;
            }

            // Modes other than PlayerPrefs return default(T) with no log message, unlike a missing
            // key, which logs a warning.
            return default(T);
        }

        #endregion

        #region SAVE

        /// <summary>
        /// Saves data with the backend in state under the type-name key and returns the helper's
        /// success flag. T is usually inferred from the static type of the argument, so that static
        /// type decides the key.
        /// </summary>
        public static bool SaveData<T>(T data)
        {
            switch (state)
            {
                case DataModuleModes.PlayerPrefs:
                    // Overload resolution picks the one-argument helper, and its result is
                    // returned as it is.
                    return SaveToPlayerPrefs(data);
                case DataModuleModes.File:
                    break;
                case DataModuleModes.Network:
                    break;
            }
            // A caught exception in the helper also produces false, so callers cannot tell a mode
            // that wrote nothing from a failed write by the return value.
            return false;
        }
        
        /// <summary>
        /// Saves data under an explicit name with the backend in state. Read it back with
        /// GetData&lt;T&gt;(name), using the same T.
        /// </summary>
        public static bool SaveData<T>(string name, T data)
        {
            switch (state)
            {
                case DataModuleModes.PlayerPrefs:
                    // Overload resolution picks the two-argument helper, which keys by name rather
                    // than by type.
                    return SaveToPlayerPrefs(name, data);
                case DataModuleModes.File:
                    break;
                case DataModuleModes.Network:
                    break;
            }
            // Reached for any mode other than PlayerPrefs; nothing is written.
            return false;
        }
        /// <summary>
        /// Saves under the type-name key with an explicitly chosen backend and ignores state.
        /// Unlike the name overload, the mode comes first and the data second. Because the first
        /// parameter is an enum and not a string, a call passing a string first binds to the name
        /// overload instead.
        /// </summary>
        public static bool SaveData<T>(DataModuleModes mode, T data)
        {
            switch (mode)
            {
                case DataModuleModes.PlayerPrefs:
                    // Uses the type-keyed helper, matching the key GetData<T>(mode) reads.
                    return SaveToPlayerPrefs(data);
                case DataModuleModes.File:
                    break;
                case DataModuleModes.Network:
                    break;
            }
            // Modes other than PlayerPrefs write nothing and return false.
            return false;
        }
        
        #endregion

        
#region Tables

        /// <summary>
        /// Cache behind Bodies. It is null until the first get and is then the one list every later
        /// get returns.
        /// </summary>
        private static List<BodyRow> _bodies;
        /// <summary>
        /// Body upgrade table: for each robot (RobotID 1 and 2), three bodies (BodyID 1 to 3), each
        /// with three modification levels. A row is identified by its RobotID, BodyID and
        /// ModificationLevel together, since BodyID and Name repeat across robots. Within each
        /// robot, Armor rises by 200 per row in list order (Raptor 800 to 2400, Rhino 1200 to 2800)
        /// and DamageMultiplier rises by 0.1 per row.
        /// </summary>
        public static List<BodyRow> Bodies
        {
            get
            {
                // The list is built once and reused. Flag changes callers make on these rows, such
                // as IsUnlock, stay in the shared list for the rest of the run.
                if (_bodies != null) { return _bodies; }
                
                #region init
			
			
                // The list is assigned to the field first, and rows are then appended in RobotID,
                // BodyID and ModificationLevel order, which is the order callers see when they
                // iterate.
                _bodies = new List<BodyRow>();
            	
                //*****************************	
                //Raptor 1
            	
                _bodies.Add(new BodyRow
                {
                    RobotID = 1,
                    BodyID = 1, 
                    ModificationLevel = 1,
                    Speed = 8,
                    Armor = 800,
                    DamageMultiplier = 1.0f,
                    Price = 0,
                    IsUnlock = true,
                    IsActive = true,
                    IsCurrentModification = true,
                    Name = "Body 1",
                    Description = "Raptor  body   modification"
                });
			
                // Level 2 of a body keeps the level 1 Speed and adds 200 Armor and 0.1
                // DamageMultiplier. Only level 1 rows set IsCurrentModification to true, so every
                // body starts at its first modification.
                _bodies.Add(new BodyRow
                {
                    RobotID = 1,
                    BodyID = 1,
                    ModificationLevel = 2,
                    Speed = 8,
                    Armor = 1000,
                    DamageMultiplier = 1.1f,
                    Price = 5,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Body 1",
                    Description = "Raptor  body   modification"
                });
            
                // Top modification of Raptor body 1: Armor 1200 and DamageMultiplier 1.2. It costs
                // 5, the same as level 2.
                _bodies.Add(new BodyRow
                {
                    RobotID = 1,
                    BodyID = 1,
                    ModificationLevel = 3,
                    Speed = 8,
                    Armor = 1200,
                    DamageMultiplier = 1.2f,
                    Price = 5,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Body 1",
                    Description = "Raptor  body   modification"
                });
                //*****************************	
                //Raptor 2
            	
                _bodies.Add(new BodyRow
                {
                    RobotID = 1,
                    BodyID = 2,
                    ModificationLevel = 1,
                    Speed = 9,
                    Armor = 1400,
                    DamageMultiplier = 1.3f,
                    Price = 10,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = true,
                    Name = "Body 2",
                    Description = "Raptor  body   modification"
                });
			
                // Speed depends only on BodyID. It is 8, 9 and 10 for bodies 1, 2 and 3 in both
                // robots and does not change with ModificationLevel.
                _bodies.Add(new BodyRow
                {
                    RobotID = 1,
                    BodyID = 2,
                    ModificationLevel = 2,
                    Speed = 9,
                    Armor = 1600,
                    DamageMultiplier = 1.4f,
                    Price = 12,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Body 2",
                    Description = "Raptor  body   modification"
                });
            
                // Armor 1800, 200 above the row before; DamageMultiplier 1.5 and Price 12, the
                // same price as level 2.
                _bodies.Add(new BodyRow
                {
                    RobotID = 1,
                    BodyID = 2,
                    ModificationLevel = 3,
                    Speed = 9,
                    Armor = 1800,
                    DamageMultiplier = 1.5f,
                    Price = 12,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Body 2",
                    Description = "Raptor  body   modification"
                });
                //*****************************	
                //Raptor 3
            	
                _bodies.Add(new BodyRow
                {
                    RobotID = 1,
                    BodyID = 3,
                    ModificationLevel = 1,
                    Speed = 10,
                    Armor = 2000,
                    DamageMultiplier = 1.6f,
                    Price = 25,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = true,
                    Name = "Body 3",
                    Description = "Raptor  body   modification"
                });
			
                // Every Raptor body 3 row costs 25, whereas bodies 1 and 2 charge less for later
                // levels than their level 1 entry price would suggest.
                _bodies.Add(new BodyRow
                {
                    RobotID = 1,
                    BodyID = 3,
                    ModificationLevel = 2,
                    Speed = 10,
                    Armor = 2200,
                    DamageMultiplier = 1.7f,
                    Price = 25,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Body 3",
                    Description = "Raptor  body   modification"
                });
            
                // Last Raptor row: Armor 2400 and DamageMultiplier 1.8, which ends the 800 to 2400
                // progression in steps of 200.
                _bodies.Add(new BodyRow
                {
                    RobotID = 1,
                    BodyID = 3,
                    ModificationLevel = 3,
                    Speed = 10,
                    Armor = 2400,
                    DamageMultiplier = 1.8f,
                    Price = 25,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Body 3",
                    Description = "Raptor  body   modification"
                });
            //---------------------------------------------------------------------------------------
                //*****************************	
                //Rhino 1
            	
                _bodies.Add(new BodyRow
                {
                    RobotID = 2,
                    BodyID = 1,
                    ModificationLevel = 1,
                    Speed = 8,
                    Armor = 1200,
                    DamageMultiplier = 1.2f,
                    Price = 0,
                    IsUnlock = true,
                    IsActive = true,
                    IsCurrentModification = true,
                    Name = "Body 1",
                    Description = "Rhino  body   modification"
                });
			
                // Rhino rows follow the Raptor layout with every Armor value 400 higher and every
                // DamageMultiplier 0.2 higher. Body 1 level 2 is 1400 and 1.3 here, against 1000
                // and 1.1 for Raptor. As with Raptor, the body 1 level 1 row above is the only
                // free, unlocked row for this robot.
                _bodies.Add(new BodyRow
                {
                    RobotID = 2,
                    BodyID = 1,
                    ModificationLevel = 2,
                    Speed = 8,
                    Armor = 1400,
                    DamageMultiplier = 1.3f,
                    Price = 10,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Body 1",
                    Description = "Rhino  body   modification"
                });
            
                // Rhino body 1 prices run 0, 10, 12, against 0, 5, 5 for Raptor body 1.
                _bodies.Add(new BodyRow
                {
                    RobotID = 2,
                    BodyID = 1,
                    ModificationLevel = 3,
                    Speed = 8,
                    Armor = 1600,
                    DamageMultiplier = 1.4f,
                    Price = 12,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Body 1",
                    Description = "Rhino  body   modification"
                });
                //*****************************	
                //Rhino 2
            	
                _bodies.Add(new BodyRow
                {
                    RobotID = 2,
                    BodyID = 2,
                    ModificationLevel = 1,
                    Speed = 9,
                    Armor = 1800,
                    DamageMultiplier = 1.5f,
                    Price = 15,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = true,
                    Name = "Body 2",
                    Description = "Rhino  body   modification"
                });
			
                // Rhino body 2 costs 15 at every level. At level 2 it has Armor 2000 and
                // multiplier 1.6.
                _bodies.Add(new BodyRow
                {
                    RobotID = 2,
                    BodyID = 2,
                    ModificationLevel = 2,
                    Speed = 9,
                    Armor = 2000,
                    DamageMultiplier = 1.6f,
                    Price = 15,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Body 2",
                    Description = "Rhino  body   modification"
                });
            
                // Same Armor (2200) and multiplier (1.7) as Raptor body 3 level 2, but Speed 9
                // instead of 10, because Speed follows BodyID.
                _bodies.Add(new BodyRow
                {
                    RobotID = 2,
                    BodyID = 2,
                    ModificationLevel = 3,
                    Speed = 9,
                    Armor = 2200,
                    DamageMultiplier = 1.7f,
                    Price = 15,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Body 2",
                    Description = "Rhino  body   modification"
                });
                //*****************************	
                //Rhino 3
            	
                _bodies.Add(new BodyRow
                {
                    RobotID = 2,
                    BodyID = 3,
                    ModificationLevel = 1,
                    Speed = 10,
                    Armor = 2400,
                    DamageMultiplier = 1.8f,
                    Price = 25,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = true,
                    Name = "Body 3",
                    Description = "Rhino  body   modification"
                });
			
                // Armor 2600 and multiplier 1.9, values no Raptor row reaches.
                _bodies.Add(new BodyRow
                {
                    RobotID = 2,
                    BodyID = 3,
                    ModificationLevel = 2,
                    Speed = 10,
                    Armor = 2600,
                    DamageMultiplier = 1.9f,
                    Price = 25,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Body 3",
                    Description = "Rhino  body   modification"
                });
            
                // Highest row in the table: Armor 2800 and DamageMultiplier 2, written as the
                // float literal 2f.
                _bodies.Add(new BodyRow
                {
                    RobotID = 2,
                    BodyID = 3,
                    ModificationLevel = 3,
                    Speed = 10,
                    Armor = 2800,
                    DamageMultiplier = 2f,
                    Price = 25,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Body 3",
                    Description = "Rhino  body   modification"
                });

                #endregion
		
                // Returns the cached list itself, not a copy. A caller that adds, removes or edits
                // rows changes what every later caller sees.
                return _bodies;
            }
        }

        /// <summary>
        /// Cache behind BoostSlots; null until the first get.
        /// </summary>
        private static List<BoostSlotRow> _boostSLots;
        /// <summary>
        /// Four boost slots, SlotID 1 to 4, priced 0, 7, 12 and 15. Building this list reads
        /// Boosts, so the first access here also builds the boost table if it is still null.
        /// </summary>
        public static List<BoostSlotRow> BoostSlots
        {
            get
            {
                // After the first build the cached list is returned. The slot contents set below
                // are only the starting state.
                if (_boostSLots != null) { return _boostSLots; }
                
                #region init
			
				
                _boostSLots = new List<BoostSlotRow>();
			
                // Slot 1 starts free, active and unlocked, holding the Boosts row whose BoostID
                // equals the integer value of Id.Boost.Lasersight. First returns the earliest
                // match in list order, which is that boost's ModificationLevel 1 row because
                // Boosts lists level 1 first. First throws InvalidOperationException if no row
                // matches.
                _boostSLots.Add(new BoostSlotRow
                {
                    SlotID = 1 , 
                    Boost = Boosts.First(b => b.BoostID == (int)Id.Boost.Lasersight),
                    Price = 0,
                    IsActive = true,
                    IsUnlock = true ,
                    Description = "Boost slot"
                });
			
                // Slots 2 to 4 start locked and inactive. Each holds a BoostRow made by its
                // parameterless constructor rather than a row taken from Boosts, so its fields
                // hold that type's defaults.
                _boostSLots.Add(new BoostSlotRow
                {
                    SlotID = 2 , 
                    Boost = new BoostRow(),
                    Price = 7,
                    IsActive = false,
                    IsUnlock = false ,
                    Description = "Boost slot"
                });
			
                // Slot 3 costs 12 and starts with the same kind of default BoostRow as slot 2.
                _boostSLots.Add(new BoostSlotRow
                {
                    SlotID = 3 , 
                    Boost = new BoostRow(),
                    Price = 12,
                    IsActive = false,
                    IsUnlock = false ,
                    Description = "Boost slot"
                });
			
                // Last slot, price 15, also with a default BoostRow.
                _boostSLots.Add(new BoostSlotRow
                {
                    SlotID = 4 , 
                    Boost = new BoostRow(),
                    Price = 15,
                    IsActive = false,
                    IsUnlock = false ,
                    Description = "Boost slot"
                });
				
                #endregion
                
                // Returned as the shared cached list.
                return _boostSLots;
            }
        }

        /// <summary>
        /// Cache behind Boosts. It can also be filled indirectly the first time BoostSlots is read.
        /// </summary>
        private static List<BoostRow> _boosts;
        /// <summary>
        /// Boost upgrade table: five boosts (BoostID 1 to 5), each with three ModificationLevel
        /// rows in ascending order. Value1 to Value5 are unnamed numeric parameters whose meaning
        /// depends on BoostID. Value5 is 0 in every row, and Value4 is nonzero only for BoostID 4.
        /// UnitPrice is the same within each boost, while Price changes per level.
        /// </summary>
        public static List<BoostRow> Boosts
        {
            get
            {
                // Same lazy pattern: built once, then the cached list is returned.
                if (_boosts != null) { return _boosts; }
                
                #region init
			
                // Rows are appended grouped by BoostID with level 1 first. BoostSlots relies on
                // this order to pick level 1 with First.
                _boosts = new List<BoostRow>();
			
                //*****************************	
                //Laser Sight
                _boosts.Add(new BoostRow
                {
                    BoostID = 1,
                    ModificationLevel = 1,
                    Value1 = 20,
                    Value2 = 0,
                    Value3 = 0,
                    Value4 = 0,
                    Value5 = 0,
                    Price = 0,
                    UnitPrice = 0,
                    IsUnlock = true,
                    IsActive = true,
                    IsCurrentModification = true,
                    Name = "Laser Sight",
                    Description = "Help in aiming" 
                });
			
                // Laser Sight uses only Value1, which rises 20, 25, 30 across its three levels.
                // Its UnitPrice is 0 at every level.
                _boosts.Add(new BoostRow
                {
                    BoostID = 1,
                    ModificationLevel = 2,
                    Value1 = 25,
                    Value2 = 0,
                    Value3 = 0,
                    Value4 = 0,
                    Value5 = 0,
                    Price = 7,
                    UnitPrice = 0,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Laser Sight",
                    Description = "Help in aiming" 
                });
            
                // Level 3 of BoostID 1 costs 12, after 7 for level 2.
                _boosts.Add(new BoostRow
                {
                    BoostID = 1,
                    ModificationLevel = 3,
                    Value1 = 30,
                    Value2 = 0,
                    Value3 = 0,
                    Value4 = 0,
                    Value5 = 0,
                    Price = 12,
                    UnitPrice = 0,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Laser Sight",
                    Description = "Help in aiming" 
                });
			
                //*****************************	
                //Magnetic Wave
                _boosts.Add(new BoostRow
                {
                    BoostID = 2,
                    ModificationLevel = 1,
                    Value1 = 30,
                    Value2 = 7,
                    Value3 = 12,
                    Value4 = 0,
                    Value5 = 0,
                    Price = 5,
                    UnitPrice = 100,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = true,
                    Name = "Magnetic Wave",
                    Description = "Creating around the robot a wave, which freeze the enemies" 
                });
			
                // Magnetic Wave level 2: Value1 and Value2 rise (30 to 40, 7 to 9) while Value3
                // falls (12 to 10). Level 3 repeats the pattern with 50, 11 and 8.
                _boosts.Add(new BoostRow
                {
                    BoostID = 2,
                    ModificationLevel = 2,
                    Value1 = 40,
                    Value2 = 9,
                    Value3 = 10,
                    Value4 = 0,
                    Value5 = 0,
                    Price = 7,
                    UnitPrice = 100,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Magnetic Wave",
                    Description = "Creating around the robot a wave, which freeze the enemies" 
                });
			
                // Magnetic Wave level 3, price 10. UnitPrice stays 100 across all three levels.
                _boosts.Add(new BoostRow
                {
                    BoostID = 2,
                    ModificationLevel = 3,
                    Value1 = 50,
                    Value2 = 11,
                    Value3 = 8,
                    Value4 = 0,
                    Value5 = 0,
                    Price = 10,
                    UnitPrice = 100,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Magnetic Wave",
                    Description = "Creating around the robot a wave, which freeze the enemies" 
                });
			
			
                //*****************************	
                //Rocket Salvo
                _boosts.Add(new BoostRow
                {
                    BoostID = 3,
                    ModificationLevel = 1,
                    Value1 = 500,
                    Value2 = 25,
                    Value3 = 10,
                    Value4 = 0,
                    Value5 = 0,
                    Price = 7,
                    UnitPrice = 120,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = true,
                    Name = "Rocket Salvo",
                    Description = "4 rockets salvo fire. Very destructive" 
                });
			
                // Rocket Salvo level 2: Value1 goes from 500 to 600, Value2 from 25 to 30 and
                // Value3 from 10 to 8. UnitPrice is 120 at every level.
                _boosts.Add(new BoostRow
                {
                    BoostID = 3,
                    ModificationLevel = 2,
                    Value1 = 600,
                    Value2 = 30,
                    Value3 = 8,
                    Value4 = 0,
                    Value5 = 0,
                    Price = 10,
                    UnitPrice = 120,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Rocket Salvo",
                    Description = "4 rockets salvo fire. Very destructive" 
                });
			
                // Rocket Salvo top level: Value1 700, Value2 35, Value3 6, price 12.
                _boosts.Add(new BoostRow
                {
                    BoostID = 3,
                    ModificationLevel = 3,
                    Value1 = 700,
                    Value2 = 35,
                    Value3 = 6,
                    Value4 = 0,
                    Value5 = 0,
                    Price = 12,
                    UnitPrice = 120,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Rocket Salvo",
                    Description = "4 rockets salvo fire. Very destructive" 
                });
			
			
                //*****************************	
                //Acceleration
                _boosts.Add(new BoostRow
                {
                    BoostID = 4,
                    ModificationLevel = 1,
                    Value1 = 8,
                    Value2 = 1.1f,
                    Value3 = 1.2f,
                    Value4 = 15,
                    Value5 = 0,
                    Price = 7,
                    UnitPrice = 120,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = true,
                    Name = "Acceleration",
                    Description = "Temporary speed and damage increasing" 
                });
			
                // Acceleration is the only boost with fractional values and a nonzero Value4. At
                // level 2, Value2 is 1.2 and Value3 is 1.3, each 0.1 above level 1, while Value4
                // falls from 15 to 12.
                _boosts.Add(new BoostRow
                {
                    BoostID = 4,
                    ModificationLevel = 2,
                    Value1 = 10,
                    Value2 = 1.2f,
                    Value3 = 1.3f,
                    Value4 = 12,
                    Value5 = 0,
                    Price = 10,
                    UnitPrice = 120,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Acceleration",
                    Description = "Temporary speed and damage increasing" 
                });
			
                // Acceleration level 3: Value1 12, Value2 1.3, Value3 1.4, Value4 10.
                _boosts.Add(new BoostRow
                {
                    BoostID = 4,
                    ModificationLevel = 3,
                    Value1 = 12,
                    Value2 = 1.3f,
                    Value3 = 1.4f,
                    Value4 = 10,
                    Value5 = 0,
                    Price = 12,
                    UnitPrice = 120,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Acceleration",
                    Description = "Temporary speed and damage increasing" 
                });
			
			
                //*****************************	
                //Mines
                _boosts.Add(new BoostRow
                {
                    BoostID = 5,
                    ModificationLevel = 1,
                    Value1 = 400,
                    Value2 = 8,
                    Value3 = 12,
                    Value4 = 0,
                    Value5 = 0,
                    Price = 10,
                    UnitPrice = 150,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = true,
                    Name = "Mines",
                    Description = "Mine emission around the robot" 
                });
			
                // Mines level 2: Value1 goes from 400 to 500, Value2 from 8 to 10 and Value3 from
                // 12 to 10. Its UnitPrice of 150 is the highest in the table.
                _boosts.Add(new BoostRow
                {
                    BoostID = 5,
                    ModificationLevel = 2,
                    Value1 = 500,
                    Value2 = 10,
                    Value3 = 10,
                    Value4 = 0,
                    Value5 = 0,
                    Price = 12,
                    UnitPrice = 150,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Mines",
                    Description = "Mine emission around the robot" 
                });
			
                // Mines level 3 costs 15, the most expensive boost upgrade in the table.
                _boosts.Add(new BoostRow
                {
                    BoostID = 5,
                    ModificationLevel = 3,
                    Value1 = 600,
                    Value2 = 12,
                    Value3 = 8,
                    Value4 = 0,
                    Value5 = 0,
                    Price = 15,
                    UnitPrice = 150,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Mines",
                    Description = "Mine emission around the robot" 
                });
				
                #endregion
                
                // Returned as the shared cached list.
                return _boosts;
            }
        }

        /// <summary>
        /// Cache behind BotProfiles; null until the first get.
        /// </summary>
        private static List<BotProfileRow> _botProfiles;
        /// <summary>
        /// Enemy profiles, referenced by ProfileID from the wave lists in Maps. Profiles come in
        /// pairs. Odd ProfileIDs use BotID 1000 with Weapon1ID and Weapon2ID both 1, and even ones
        /// use BotID 2000 with weapons 1 and 2. Both members of a pair share MachinegunDamage and
        /// ShotgunDamage, which rise by 0.1 per pair, from 1 for profiles 1 and 2 to 2 for profiles
        /// 21 and 22. Weapon3ID, Weapon4ID and RocketLauncherDamage are 0 in every row.
        /// </summary>
        public static List<BotProfileRow> BotProfiles
        {
            get
            {
                // Same lazy pattern: built once, then the cached list is returned.
                if (_botProfiles != null) { return _botProfiles; }
                
                #region init
                
                // Rows are added in ProfileID order from 1 to 22, so a ProfileID maps to list
                // index ProfileID minus 1; profile 7, for example, is at index 6.
                _botProfiles = new List<BotProfileRow>();
                
                // Profile 1 is the only row with SkinID 0; it has health 150 and speed 7.
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 1,
                    BotID = 1000,
                    BodyID = 1,
                    SkinID = 0,
                    Health = 150,
                    Speed = 7,
                    Weapon1ID = 1,
                    Weapon2ID = 1,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1f,
                    ShotgunDamage = 1f,
                    RocketLauncherDamage = 0f
                });
              
                // Profile 2 is the BotID 2000 partner of profile 1: more health (285) but slower
                // (speed 5).
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 2,
                    BotID = 2000,
                    BodyID = 1,
                    SkinID = 5,
                    Health = 285,
                    Speed = 5,
                    Weapon1ID = 1,
                    Weapon2ID = 2,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1f,
                    ShotgunDamage = 1f,
                    RocketLauncherDamage = 0f
                });
         
                //--------------
         
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 3,
                    BotID = 1000,
                    BodyID = 1,
                    SkinID = 1,
                    Health = 180,
                    Speed = 7,
                    Weapon1ID = 1,
                    Weapon2ID = 1,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.1f,
                    ShotgunDamage = 1.1f,
                    RocketLauncherDamage = 0f
                });
         
                // Profile 4 has health 320, 35 above profile 2. BotID 2000 health grows by 35 per
                // pair up to 600 at profile 20, then by 50 to 650 at profile 22.
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 4,
                    BotID = 2000,
                    BodyID = 1,
                    SkinID = 5,
                    Health = 320,
                    Speed = 5,
                    Weapon1ID = 1,
                    Weapon2ID = 2,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.1f,
                    ShotgunDamage = 1.1f,
                    RocketLauncherDamage = 0f
                });
         
                //--------------
		
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 5,
                    BotID = 1000,
                    BodyID = 1,
                    SkinID = 1,
                    Health = 210,
                    Speed = 7,
                    Weapon1ID = 1,
                    Weapon2ID = 1,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.2f,
                    ShotgunDamage = 1.2f,
                    RocketLauncherDamage = 0f
                });
         
                // Profile 6 raises health to 355 and changes SkinID from 5 to 6; its damage
                // multipliers are 1.2.
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 6,
                    BotID = 2000,
                    BodyID = 1,
                    SkinID = 6,
                    Health = 355,
                    Speed = 5,
                    Weapon1ID = 1,
                    Weapon2ID = 2,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.2f,
                    ShotgunDamage = 1.2f,
                    RocketLauncherDamage = 0f
                });
         
                //--------------
		
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 7,
                    BotID = 1000,
                    BodyID = 2,
                    SkinID = 2,
                    Health = 220,
                    Speed = 7,
                    Weapon1ID = 1,
                    Weapon2ID = 1,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.3f,
                    ShotgunDamage = 1.3f,
                    RocketLauncherDamage = 0f
                });
         
                // From pair 7/8 onward both members use BodyID 2; profile 8 has health 390. BodyID
                // becomes 3 from pair 15/16.
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 8,
                    BotID = 2000,
                    BodyID = 2,
                    SkinID = 6,
                    Health = 390,
                    Speed = 5,
                    Weapon1ID = 1,
                    Weapon2ID = 2,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.3f,
                    ShotgunDamage = 1.3f,
                    RocketLauncherDamage = 0f
                });
         
                //--------------
		
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 9,
                    BotID = 1000,
                    BodyID = 2,
                    SkinID = 2,
                    Health = 250,
                    Speed = 8,
                    Weapon1ID = 1,
                    Weapon2ID = 1,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.4f,
                    ShotgunDamage = 1.4f,
                    RocketLauncherDamage = 0f
                });
         
                // Profile 10 has speed 6, up from 5. The BotID 1000 profiles moved from speed 7 to
                // 8 one row earlier, at profile 9.
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 10,
                    BotID = 2000,
                    BodyID = 2,
                    SkinID = 6,
                    Health = 425,
                    Speed = 6,
                    Weapon1ID = 1,
                    Weapon2ID = 2,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.4f,
                    ShotgunDamage = 1.4f,
                    RocketLauncherDamage = 0f
                });
         
                //--------------
		
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 11,
                    BotID = 1000,
                    BodyID = 2,
                    SkinID = 2,
                    Health = 280,
                    Speed = 8,
                    Weapon1ID = 1,
                    Weapon2ID = 1,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.5f,
                    ShotgunDamage = 1.5f,
                    RocketLauncherDamage = 0f
                });
         
                // Profile 12 changes to SkinID 7; health 460.
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 12,
                    BotID = 2000,
                    BodyID = 2,
                    SkinID = 7,
                    Health = 460,
                    Speed = 6,
                    Weapon1ID = 1,
                    Weapon2ID = 2,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.5f,
                    ShotgunDamage = 1.5f,
                    RocketLauncherDamage = 0f
                });
				
                //--------------
		
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 13,
                    BotID = 1000,
                    BodyID = 2,
                    SkinID = 3,
                    Health = 310,
                    Speed = 8,
                    Weapon1ID = 1,
                    Weapon2ID = 1,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.6f,
                    ShotgunDamage = 1.6f,
                    RocketLauncherDamage = 0f
                });
         
                // Profile 14 is the last BodyID 2 row, with health 495; its partner, profile 13,
                // has 310.
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 14,
                    BotID = 2000,
                    BodyID = 2,
                    SkinID = 7,
                    Health = 495,
                    Speed = 6,
                    Weapon1ID = 1,
                    Weapon2ID = 2,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.6f,
                    ShotgunDamage = 1.6f,
                    RocketLauncherDamage = 0f
                });
				
                //--------------
		
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 15,
                    BotID = 1000,
                    BodyID = 3,
                    SkinID = 3,
                    Health = 340,
                    Speed = 9,
                    Weapon1ID = 1,
                    Weapon2ID = 1,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.7f,
                    ShotgunDamage = 1.7f,
                    RocketLauncherDamage = 0f
                });
         
                // Profile 16 uses BodyID 3 and SkinID 9, with health 530 and speed 7. Its partner,
                // profile 15, has speed 9.
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 16,
                    BotID = 2000,
                    BodyID = 3,
                    SkinID = 9,
                    Health = 530,
                    Speed = 7,
                    Weapon1ID = 1,
                    Weapon2ID = 2,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.7f,
                    ShotgunDamage = 1.7f,
                    RocketLauncherDamage = 0f
                });
				
                //--------------
		
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 17,
                    BotID = 1000,
                    BodyID = 3,
                    SkinID = 3,
                    Health = 370,
                    Speed = 9,
                    Weapon1ID = 1,
                    Weapon2ID = 1,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.8f,
                    ShotgunDamage = 1.8f,
                    RocketLauncherDamage = 0f
                });
         
                // Profile 18 has health 565; its odd partner, profile 17, has 370.
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 18,
                    BotID = 2000,
                    BodyID = 3,
                    SkinID = 9,
                    Health = 565,
                    Speed = 7,
                    Weapon1ID = 1,
                    Weapon2ID = 2,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.8f,
                    ShotgunDamage = 1.8f,
                    RocketLauncherDamage = 0f
                });
				
                //--------------
		
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 19,
                    BotID = 1000,
                    BodyID = 3,
                    SkinID = 4,
                    Health = 400,
                    Speed = 9,
                    Weapon1ID = 1,
                    Weapon2ID = 1,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.9f,
                    ShotgunDamage = 1.9f,
                    RocketLauncherDamage = 0f
                });
         
                // Profile 20 uses SkinID 8, with health 600 and multipliers 1.9.
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 20,
                    BotID = 2000,
                    BodyID = 3,
                    SkinID = 8,
                    Health = 600,
                    Speed = 7,
                    Weapon1ID = 1,
                    Weapon2ID = 2,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 1.9f,
                    ShotgunDamage = 1.9f,
                    RocketLauncherDamage = 0f
                });
				
                //--------------
		
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 21,
                    BotID = 1000,
                    BodyID = 3,
                    SkinID = 4,
                    Health = 450,
                    Speed = 9,
                    Weapon1ID = 1,
                    Weapon2ID = 1,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 2f,
                    ShotgunDamage = 2f,
                    RocketLauncherDamage = 0f
                });
         
                // Profile 22 is the strongest: health 650 and multipliers 2. In both maps, every
                // wave from WaveID 11 onward uses profiles 21 and 22.
                _botProfiles.Add(new BotProfileRow
                {
                    ProfileID = 22,
                    BotID = 2000,
                    BodyID = 3,
                    SkinID = 8,
                    Health = 650,
                    Speed = 7,
                    Weapon1ID = 1,
                    Weapon2ID = 2,
                    Weapon3ID = 0,
                    Weapon4ID = 0,
                    MachinegunDamage = 2f,
                    ShotgunDamage = 2f,
                    RocketLauncherDamage = 0f
                });         	
                
                #endregion

                // Returned as the shared cached list.
                return _botProfiles;
            }
        }
        
        /// <summary>
        /// Cache behind Levels; null until the first get.
        /// </summary>
        private static List<LevelRow> _levels;
        /// <summary>
        /// Experience thresholds for LevelID 1 to 20, with a gold bonus per level. Experience rises
        /// strictly with LevelID, so the list is ordered the same way by both. Level 1 starts at 0,
        /// and the gap between consecutive levels grows from 2000 (levels 1 to 2) to 40000 (levels
        /// 19 to 20). A total of 50000, for example, lies between LevelID 9 at 49500 and LevelID 10
        /// at 64500.
        /// </summary>
        public static List<LevelRow> Levels
        {
            get
            {
                // Same lazy pattern: built once, then the cached list is returned.
                if (_levels != null) { return _levels; }
                
                #region init
                
                // Rows are added in LevelID order, so LevelID n is at index n minus 1.
                _levels = new List<LevelRow>();
                // Starting row: Experience 0 and BonusGold 0.
                _levels.Add(new LevelRow { LevelID = 1, Experience = 0, BonusGold = 0 });
                // 2000 experience above level 1; BonusGold starts at 10.
                _levels.Add(new LevelRow { LevelID = 2, Experience = 2000, BonusGold = 10 });
                // From here BonusGold comes in equal pairs rising by 5: 15, 15, 20, 20 and so on,
                // up to 55 for levels 19 and 20.
                _levels.Add(new LevelRow { LevelID = 3, Experience = 4500, BonusGold = 15 });

                // Gap of 3500 from level 3 (4500 to 8000).
                _levels.Add(new LevelRow { LevelID = 4, Experience = 8000, BonusGold = 15 });
                // Gap of 5000 from level 4.
                _levels.Add(new LevelRow { LevelID = 5, Experience = 13000, BonusGold = 20 });
                // Gap of 6500 from level 5.
                _levels.Add(new LevelRow { LevelID = 6, Experience = 19500, BonusGold = 20 });

                // 27500, which is 8000 above level 6.
                _levels.Add(new LevelRow { LevelID = 7, Experience = 27500, BonusGold = 25 });
                // Gap of 10000 from level 7.
                _levels.Add(new LevelRow { LevelID = 8, Experience = 37500, BonusGold = 25 });
                // Gap of 12000 from level 8.
                _levels.Add(new LevelRow { LevelID = 9, Experience = 49500, BonusGold = 30 });

                // 64500, which is 15000 above level 9.
                _levels.Add(new LevelRow { LevelID = 10, Experience = 64500, BonusGold = 30 });
                // Gap of 18000 from level 10.
                _levels.Add(new LevelRow { LevelID = 11, Experience = 82500, BonusGold = 35 });
                // Gap of 20000 from level 11.
                _levels.Add(new LevelRow { LevelID = 12, Experience = 102500, BonusGold = 35 });

                // Gap of 23000 from level 12.
                _levels.Add(new LevelRow { LevelID = 13, Experience = 125500, BonusGold = 40 });
                // Gap of 24500 from level 13.
                _levels.Add(new LevelRow { LevelID = 14, Experience = 150000, BonusGold = 40 });
                // Gap of 28000 from level 14.
                _levels.Add(new LevelRow { LevelID = 15, Experience = 178000, BonusGold = 45 });

                // Gap of 30000 from level 15.
                _levels.Add(new LevelRow { LevelID = 16, Experience = 208000, BonusGold = 45 });
                // Gap of 32000 from level 16.
                _levels.Add(new LevelRow { LevelID = 17, Experience = 240000, BonusGold = 50 });
                // Gap of 35000 from level 17.
                _levels.Add(new LevelRow { LevelID = 18, Experience = 275000, BonusGold = 50 });

                // Gap of 38000 from level 18.
                _levels.Add(new LevelRow { LevelID = 19, Experience = 313000, BonusGold = 55 });
                // Final row: 353000, which is 40000 above level 19. The list has no row beyond
                // LevelID 20.
                _levels.Add(new LevelRow { LevelID = 20, Experience = 353000, BonusGold = 55 });
                

                #endregion

                // Returned as the shared cached list.
                return _levels;
            }
        }
        
        /// <summary>
        /// Cache behind Maps; null until the first get.
        /// </summary>
        private static List<GameMapRow> _maps;
        /// <summary>
        /// Two maps, each with its own list of waves. A wave lists BotInWaveRow entries whose
        /// ProfileID points into BotProfiles. For WaveID n from 1 to 10 the profiles are 2n minus 1
        /// and 2n, and every wave with WaveID 11 to 20 uses profiles 21 and 22. In every entry
        /// BotsOnMap is smaller than TotalBots. The two wave lists hold the same values; the maps
        /// differ in SceneID, Price, IsUnlock and Name.
        /// </summary>
        public static List<GameMapRow> Maps
        {
            get
            {
                // Same lazy pattern: built once, then the cached list is returned.
                if (_maps != null) { return _maps; }
                
                #region init
                
                // Each map's Waves list is built inline with its own new objects, so the two maps
                // share no WaveRow instances. Editing a wave on one map leaves the other map
                // unchanged.
                _maps = new List<GameMapRow>();
                // SceneID 2, free and unlocked from the start.
                _maps.Add(new GameMapRow
                {
                    SceneID = 2,
                    Price = 0,
                    IsUnlock = true,
                    Name = "Lost base",
                    Description = string.Empty,
                    Waves = new List<WaveRow>
                    {
                        new WaveRow
                        {
                            // In wave 1, TotalBots sums to 5 + 4 = 9 across its two profiles and
                            // BotsOnMap to 3 + 2 = 5. Rewards grow with WaveID: BonusPoints goes
                            // from 50 here to 120 by WaveID 9, BonusExperience from 50 to 80, and
                            // BonusSilver from 10 to 15 at WaveID 10. Every wave has
                            // PauseBeforeWave 1 and On true.
                            WaveID = 1,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 50,
                            BonusSilver = 10,
                            BonusPoints = 50,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 1, BotsOnMap = 3, TotalBots = 5},
                                new BotInWaveRow{ProfileID = 2, BotsOnMap = 2, TotalBots = 4}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 2,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 50,
                            BonusSilver = 10,
                            BonusPoints = 50,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 3, BotsOnMap = 4, TotalBots = 6},
                                new BotInWaveRow{ProfileID = 4, BotsOnMap = 3, TotalBots = 5}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 3,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 50,
                            BonusSilver = 10,
                            BonusPoints = 60,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 5, BotsOnMap = 4, TotalBots = 7},
                                new BotInWaveRow{ProfileID = 6, BotsOnMap = 3, TotalBots = 5}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 3,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 50,
                            BonusSilver = 10,
                            BonusPoints = 60,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 5, BotsOnMap = 4, TotalBots = 7},
                                new BotInWaveRow{ProfileID = 6, BotsOnMap = 3, TotalBots = 5}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 4,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 60,
                            BonusSilver = 10,
                            BonusPoints = 70,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 7, BotsOnMap = 4, TotalBots = 8},
                                new BotInWaveRow{ProfileID = 8, BotsOnMap = 3, TotalBots = 6}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 5,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 60,
                            BonusSilver = 10,
                            BonusPoints = 80,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 9, BotsOnMap = 5, TotalBots = 9},
                                new BotInWaveRow{ProfileID = 10, BotsOnMap = 4, TotalBots = 6}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 6,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 60,
                            BonusSilver = 10,
                            BonusPoints = 90,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 11, BotsOnMap = 5, TotalBots = 10},
                                new BotInWaveRow{ProfileID = 12, BotsOnMap = 4, TotalBots = 7}
                            }
                        }
                        ,new WaveRow
                        {
                            WaveID = 7,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 70,
                            BonusSilver = 10,
                            BonusPoints = 100,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 13, BotsOnMap = 5, TotalBots = 11},
                                new BotInWaveRow{ProfileID = 14, BotsOnMap = 4, TotalBots = 7}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 8,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 70,
                            BonusSilver = 10,
                            BonusPoints = 110,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 15, BotsOnMap = 5, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 16, BotsOnMap = 4, TotalBots = 8}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 9,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 70,
                            BonusSilver = 10,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 17, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 18, BotsOnMap = 4, TotalBots = 8}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 10,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 19, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 20, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 11,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 12,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 13,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 14,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 15,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 16,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 17,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 18,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 19,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 20,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        }
                    }
                });
                // Second map: SceneID 3, price 5000, locked at the start. Its wave values match
                // the first map's.
                _maps.Add(new GameMapRow
                {
                    SceneID = 3,
                    Price = 5000,
                    IsUnlock = false,
                    Name = "Nightmare",
                    Description = string.Empty,
                    Waves = new List<WaveRow>
                    {
                        new WaveRow
                        {
                            // Same opening wave as the first map: profiles 1 and 2 with TotalBots
                            // 5 and 4, and BotsOnMap 3 and 2.
                            WaveID = 1,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 50,
                            BonusSilver = 10,
                            BonusPoints = 50,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 1, BotsOnMap = 3, TotalBots = 5},
                                new BotInWaveRow{ProfileID = 2, BotsOnMap = 2, TotalBots = 4}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 2,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 50,
                            BonusSilver = 10,
                            BonusPoints = 50,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 3, BotsOnMap = 4, TotalBots = 6},
                                new BotInWaveRow{ProfileID = 4, BotsOnMap = 3, TotalBots = 5}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 3,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 50,
                            BonusSilver = 10,
                            BonusPoints = 60,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 5, BotsOnMap = 4, TotalBots = 7},
                                new BotInWaveRow{ProfileID = 6, BotsOnMap = 3, TotalBots = 5}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 3,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 50,
                            BonusSilver = 10,
                            BonusPoints = 60,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 5, BotsOnMap = 4, TotalBots = 7},
                                new BotInWaveRow{ProfileID = 6, BotsOnMap = 3, TotalBots = 5}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 4,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 60,
                            BonusSilver = 10,
                            BonusPoints = 70,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 7, BotsOnMap = 4, TotalBots = 8},
                                new BotInWaveRow{ProfileID = 8, BotsOnMap = 3, TotalBots = 6}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 5,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 60,
                            BonusSilver = 10,
                            BonusPoints = 80,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 9, BotsOnMap = 5, TotalBots = 9},
                                new BotInWaveRow{ProfileID = 10, BotsOnMap = 4, TotalBots = 6}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 6,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 60,
                            BonusSilver = 10,
                            BonusPoints = 90,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 11, BotsOnMap = 5, TotalBots = 10},
                                new BotInWaveRow{ProfileID = 12, BotsOnMap = 4, TotalBots = 7}
                            }
                        }
                        ,new WaveRow
                        {
                            WaveID = 7,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 70,
                            BonusSilver = 10,
                            BonusPoints = 100,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 13, BotsOnMap = 5, TotalBots = 11},
                                new BotInWaveRow{ProfileID = 14, BotsOnMap = 4, TotalBots = 7}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 8,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 70,
                            BonusSilver = 10,
                            BonusPoints = 110,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 15, BotsOnMap = 5, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 16, BotsOnMap = 4, TotalBots = 8}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 9,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 70,
                            BonusSilver = 10,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 17, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 18, BotsOnMap = 4, TotalBots = 8}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 10,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 19, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 20, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 11,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 12,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 13,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 14,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 15,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 16,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 17,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 18,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 19,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        },
                        new WaveRow
                        {
                            WaveID = 20,
                            On = true,
                            PauseBeforeWave = 1,
                            BonusExperience = 80,
                            BonusSilver = 15,
                            BonusPoints = 120,
                            Bots = new List<BotInWaveRow>
                            {
                                new BotInWaveRow{ProfileID = 21, BotsOnMap = 6, TotalBots = 12},
                                new BotInWaveRow{ProfileID = 22, BotsOnMap = 4, TotalBots = 10}
                            }
                        }
                    }
                });
               
                #endregion

                // Returned as the shared cached list.
                return _maps;
            }
        }
        
        /// <summary>
        /// Cache behind Robots; null until the first get.
        /// </summary>
        private static List<RobotRow> _robots;
        /// <summary>
        /// Two robots, RobotID 1 and 2, the same ids that Bodies and Skins use in their RobotID
        /// column. Robot 1 is free, unlocked and active; robot 2 costs 5000 and starts locked and
        /// inactive.
        /// </summary>
        public static List<RobotRow> Robots
        {
            get
            {
                // Same lazy pattern: built once, then the cached list is returned.
                if (_robots != null) { return _robots; }
                
                #region init
			
			
                _robots = new List<RobotRow>();
            	
                // Robot 1 is the only row here that starts with IsActive set to true.
                _robots.Add(new RobotRow
                {
                    RobotID = 1,
                    Price = 0,
                    IsUnlock = true,
                    IsActive = true,
                    Name = "RAPTOR",
                    Description = "MODEL 1"
                });
			
                // RobotID 2 matches the Bodies and Skins rows whose Description names Rhino.
                _robots.Add(new RobotRow
                {
                    RobotID = 2,
                    Price = 5000,
                    IsUnlock = false,
                    IsActive = false,
                    Name = "RHINO",
                    Description = "MODEL 2"
                });
            
               #endregion  
		
                // Returned as the shared cached list.
                return _robots;
            }
        }

        /// <summary>
        /// Cache behind Skins; null until the first get.
        /// </summary>
        private static List<SkinRow> _skins;
        /// <summary>
        /// Five skins per robot, SkinID 1 to 5. A skin is identified by its RobotID and SkinID
        /// together, since SkinID repeats across robots. SkinID 1 is free, unlocked and active for
        /// each robot, and the rest cost 1000 and start locked.
        /// </summary>
        public static List<SkinRow> Skins
        {
            get
            {
                // Same lazy pattern: built once, then the cached list is returned.
                if (_skins != null) { return _skins; }
                
                #region init
			
                // Rows are grouped by RobotID, robot 1 first and SkinID ascending within each
                // robot.
                _skins = new List<SkinRow>();
                //*******************************
                //Robot 1 (Raptor)
                
                _skins.Add(new SkinRow { RobotID = 1, SkinID = 1, Price = 0, IsActive = true, IsUnlock = true, Name = "Skin 1", Description = "Raptor skin" });
                
                // Skins 2 to 5 of each robot all cost 1000 and differ only by SkinID and Name.
                _skins.Add(new SkinRow { RobotID = 1, SkinID = 2, Price = 1000, IsActive = false, IsUnlock = false, Name = "Skin 2", Description = "Raptor skin" });
                
                _skins.Add(new SkinRow { RobotID = 1, SkinID = 3, Price = 1000, IsActive = false, IsUnlock = false, Name = "Skin 3", Description = "Raptor skin" });
                
                _skins.Add(new SkinRow { RobotID = 1, SkinID = 4, Price = 1000, IsActive = false, IsUnlock = false, Name = "Skin 4", Description = "Raptor skin" });
                
                _skins.Add(new SkinRow { RobotID = 1, SkinID = 5, Price = 1000, IsActive = false, IsUnlock = false, Name = "Skin 5", Description = "Raptor skin" });
                //*******************************
                //Robot 2 (Rhino)
                
                _skins.Add(new SkinRow { RobotID = 2, SkinID = 1, Price = 0, IsActive = true, IsUnlock = true, Name = "Skin 1", Description = "Rhino skin" });
                
                // Rhino's paid skins have the same prices and flags as Raptor's.
                _skins.Add(new SkinRow { RobotID = 2, SkinID = 2, Price = 1000, IsActive = false, IsUnlock = false, Name = "Skin 2", Description = "Rhino skin" });
                
                _skins.Add(new SkinRow { RobotID = 2, SkinID = 3, Price = 1000, IsActive = false, IsUnlock = false, Name = "Skin 3", Description = "Rhino skin" });
                
                _skins.Add(new SkinRow { RobotID = 2, SkinID = 4, Price = 1000, IsActive = false, IsUnlock = false, Name = "Skin 4", Description = "Rhino skin" });
                
                _skins.Add(new SkinRow { RobotID = 2, SkinID = 5, Price = 1000, IsActive = false, IsUnlock = false, Name = "Skin 5", Description = "Rhino skin" });
                #endregion
                
                // Returned as the shared cached list.
                return _skins;
            }
        }

        /// <summary>
        /// Cache behind WeaponSlots; null until the first get.
        /// </summary>
        private static List<WeaponSlotRow> _weaponSlots;
        /// <summary>
        /// Four weapon slots, priced 0, 5, 7 and 12. Building this list reads Weapons, so the first
        /// access here also builds the weapon table if it is still null.
        /// </summary>
        public static List<WeaponSlotRow> WeaponSlots
        {
            get
            {
                // After the first build the cached list is returned. The slot contents set below
                // are only the starting state.
                if (_weaponSlots != null) { return _weaponSlots; }
                
                #region init
			
                
                _weaponSlots = new List<WeaponSlotRow>();
			
                // Slot 1 starts with the first Weapons row that has WeaponID 1. Because Weapons
                // lists each weapon's level 1 row first, this is the level 1 machine gun row.
                // First throws InvalidOperationException if no row has WeaponID 1.
                _weaponSlots.Add(new WeaponSlotRow
                {
                    SlotID = 1 , 
                    Weapon = Weapons.First(w => w.WeaponID == 1),
                    Price = 0,
                    IsActive = true,
                    IsUnlock = true ,
                    Description = "Weapon slot"
                });
			
                // Slots 2 to 4 start locked and inactive. Each holds a WeaponRow made by its
                // parameterless constructor rather than a row from Weapons.
                _weaponSlots.Add(new WeaponSlotRow
                {
                    SlotID = 2 , 
                    Weapon = new WeaponRow(),
                    Price = 5,
                    IsActive = false,
                    IsUnlock = false ,
                    Description = "Weapon slot"
                });
			
                // Slot 3 costs 7 and starts with a default WeaponRow.
                _weaponSlots.Add(new WeaponSlotRow
                {
                    SlotID = 3 , 
                    Weapon = new WeaponRow(),
                    Price = 7,
                    IsActive = false,
                    IsUnlock = false ,
                    Description = "Weapon slot"
                });
			
                // Last slot, price 12, also with a default WeaponRow.
                _weaponSlots.Add(new WeaponSlotRow
                {
                    SlotID = 4 , 
                    Weapon = new WeaponRow(),
                    Price = 12,
                    IsActive = false,
                    IsUnlock = false ,
                    Description = "Weapon slot"
                });
				
                #endregion
                
                // Returned as the shared cached list.
                return _weaponSlots;
            }
        }

        /// <summary>
        /// Cache behind Weapons. It can also be filled indirectly the first time WeaponSlots is
        /// read.
        /// </summary>
        private static List<WeaponRow> _weapons;
        /// <summary>
        /// Weapon upgrade table: four weapons (WeaponID 1 to 4), each with three ModificationLevel
        /// rows. For every weapon, each level up lowers ReloadTime by 1, Scatter goes 10, 5, 1, and
        /// Rate, Ammo and Damage rise. Only WeaponID 1 level 1 is free, unlocked and active, and
        /// each weapon's level 1 row is its current modification.
        /// </summary>
        public static List<WeaponRow> Weapons
        {
            get
            {
                // Same lazy pattern: built once, then the cached list is returned.
                if (_weapons != null) { return _weapons; }
                
                #region init
			
                // Rows are appended grouped by WeaponID with level 1 first. WeaponSlots relies on
                // that order when it takes the first WeaponID 1 match.
                _weapons =new List<WeaponRow>();

                //*****************************	
                //Machine gun
                
                _weapons.Add(new WeaponRow
                {
                    WeaponID = 1,
                    ModificationLevel = 1,
                    Rate = 1000,
                    Ammo = 200,
                    Damage = 8,
                    ReloadTime = 6f,
                    Scatter = 10,
                    Price = 0,
                    IsUnlock = true,
                    IsActive = true,
                    IsCurrentModification = true,
                    Name = "Machine Gun",
                    Description = "Effective weapon for any range"
                });
			
                // Machine gun level 2: Rate 1050, Ammo 300 and Damage 12, which are 50, 100 and 4
                // above level 1.
                _weapons.Add(new WeaponRow
                {
                    WeaponID = 1,
                    ModificationLevel = 2,
                    Rate = 1050,
                    Ammo = 300,
                    Damage = 12,
                    ReloadTime = 5f,
                    Scatter = 5,
                    Price = 10,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Machine Gun",
                    Description = "Effective weapon for any range"
                
                });
            
                // Level 3 continues with the same steps: Rate 1100, Ammo 400, Damage 16.
                _weapons.Add(new WeaponRow
                {
                    WeaponID = 1,
                    ModificationLevel = 3,
                    Rate = 1100,
                    Ammo = 400,
                    Damage = 16,
                    ReloadTime = 4f,
                    Scatter = 1,
                    Price = 15,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Machine Gun",
                    Description = "Effective weapon for any range"
                
                });
			
			
                //*****************************	
                //Shotgun
			
			
                _weapons.Add(new WeaponRow
                {
                    WeaponID = 2,
                    ModificationLevel = 1,
                    Rate = 100,
                    Ammo = 8,
                    Damage = 20,
                    ReloadTime = 6f,
                    Scatter = 10,
                    Price = 5,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = true,
                    Name = "Shotgun",
                    Description = "Excellent short-range weapon"
                });
			
                // Shotgun level 2 doubles Damage from 20 to 40 and raises Ammo from 8 to 12.
                _weapons.Add(new WeaponRow
                {
                    WeaponID = 2,
                    ModificationLevel = 2,
                    Rate = 150,
                    Ammo = 12,
                    Damage = 40,
                    ReloadTime = 5f,
                    Scatter = 5,
                    Price = 10,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Shotgun",
                    Description = "Excellent short-range weapon"
                });
			
                // Shotgun level 3: Damage 60, another 20 more, and Rate 200.
                _weapons.Add(new WeaponRow
                {
                    WeaponID = 2,
                    ModificationLevel = 3,
                    Rate = 200,
                    Ammo = 15,
                    Damage = 60,
                    ReloadTime = 4f,
                    Scatter = 1,
                    Price = 15,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Shotgun",
                    Description = "Excellent short-range weapon"
                });
			
			
                //*****************************	
                //Rocket launcher
				
                _weapons.Add(new WeaponRow
                {
                    WeaponID = 3,
                    ModificationLevel = 1,
                    Rate = 50,
                    Ammo = 6,
                    Damage = 275,
                    ReloadTime = 7f,
                    Scatter = 10,
                    Price = 10,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = true,
                    Name = "Rocket Launcher",
                    Description = "High power, but low speed of rocket"
                
                });
			
                // Rocket launcher Damage rises by 25 per level: 275, 300, 325.
                _weapons.Add(new WeaponRow
                {
                    WeaponID = 3,
                    ModificationLevel = 2,
                    Rate = 55,
                    Ammo = 8,
                    Damage = 300,
                    ReloadTime = 6f,
                    Scatter = 5,
                    Price = 15,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Rocket Launcher",
                    Description = "High power, but low speed of rocket"
                
                });
            
                // Top rocket launcher level: Ammo 10, price 25.
                _weapons.Add(new WeaponRow
                {
                    WeaponID = 3,
                    ModificationLevel = 3,
                    Rate = 60,
                    Ammo = 10,
                    Damage = 325,
                    ReloadTime = 5f,
                    Scatter = 1,
                    Price = 25,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Rocket Launcher",
                    Description = "High power, but low speed of rocket"
                
                });
				
                //*****************************	
                //Gauss gun
                
                _weapons.Add(new WeaponRow
                {
                    WeaponID = 4,
                    ModificationLevel = 1,
                    Rate = 60,
                    Ammo = 4,
                    Damage = 325,
                    ReloadTime = 7f,
                    Scatter = 10,
                    Price = 15,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = true,
                    Name = "Gauss Gun",
                    Description = "High power, but low speed of rocket"
                
                });
			
                // Gauss gun level 2: Damage 350 and Ammo 5. Its level 1 row has the same Rate (60)
                // and Damage (325) as the top rocket launcher level.
                _weapons.Add(new WeaponRow
                {
                    WeaponID = 4,
                    ModificationLevel = 2,
                    Rate = 65,
                    Ammo = 5,
                    Damage = 350,
                    ReloadTime = 6f,
                    Scatter = 5,
                    Price = 20,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Gauss Gun",
                    Description = "High power, but low speed of rocket"
                
                });
            
                // Last row: Damage 375, Rate 70, Price 25.
                _weapons.Add(new WeaponRow
                {
                    WeaponID = 4,
                    ModificationLevel = 3,
                    Rate = 70,
                    Ammo = 6,
                    Damage = 375,
                    ReloadTime = 5f,
                    Scatter = 1,
                    Price = 25,
                    IsUnlock = false,
                    IsActive = false,
                    IsCurrentModification = false,
                    Name = "Gauss Gun",
                    Description = "High power, but low speed of rocket"
                
                	
                });
                
                #endregion

                // Returned as the shared cached list.
                return _weapons;
            }
        }

        #endregion
    }
}
