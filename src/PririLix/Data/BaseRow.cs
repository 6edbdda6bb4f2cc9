/*
 * Defines the serializable row types for robots, bodies, skins, weapons, boosts, maps, waves,
 * bots, levels, scores and settings. Each class derives from BaseRow and maps most fields to XML
 * attributes, while nested rows and lists become child elements. A robot row carries its body,
 * skin, weapon slots and boost slots, a map row carries its waves, and each wave carries its bot
 * entries. Two classes add computed, read-only values: settings split a dotted version string, and
 * waves total their bots to decide whether they are complete.
 */
namespace PririLix.Data {
	using System;
	using System.Xml.Serialization;

	[Serializable]
	public class BaseRow {
		/// <summary>
		/// This field carries no attribute marker, so XmlSerializer writes it as a child element of
		/// every derived row rather than as an attribute.
		/// </summary>
		public bool IsPurchasing;
	}
	[Serializable]
	public class BodyRow : BaseRow {
		[XmlAttributeAttribute("RobotID")]
		public int RobotID;
		[XmlAttributeAttribute("BodyID")]
		public int BodyID;
		[XmlAttributeAttribute("Speed")]
		public int Speed;
		[XmlAttributeAttribute("Armor")]
		public int Armor;
		[XmlAttributeAttribute("DamageMultiplier")]
		public float DamageMultiplier;
		[XmlAttributeAttribute("ModificationLevel")]
		public int ModificationLevel;
		[XmlAttributeAttribute("Price")]
		public int Price;
		[XmlAttributeAttribute("IsActive")]
		public bool IsActive;
		[XmlAttributeAttribute("IsUnlock")]
		public bool IsUnlock;
		[XmlAttributeAttribute("IsCurrentModification")]
		public bool IsCurrentModification;
		[XmlAttributeAttribute("Name")]
		public string Name = string.Empty;
		[XmlAttributeAttribute("Description")]
		public string Description = string.Empty;
	}
	[Serializable]
	public class BoostRow : BaseRow {
		[XmlAttributeAttribute("BoostID")]
		public int BoostID;
		[XmlAttributeAttribute("Value1")]
		public float Value1;
		[XmlAttributeAttribute("Value2")]
		public float Value2;
		[XmlAttributeAttribute("Value3")]
		public float Value3;
		[XmlAttributeAttribute("Value4")]
		public float Value4;
		[XmlAttributeAttribute("Value5")]
		public float Value5;
		[XmlAttributeAttribute("ModificationLevel")]
		public int ModificationLevel;
		[XmlAttributeAttribute("Price")]
		public int Price;
		[XmlAttributeAttribute("IsActive")]
		public bool IsActive;
		[XmlAttributeAttribute("IsUnlock")]
		public bool IsUnlock;
		[XmlAttributeAttribute("IsCurrentModification")]
		public bool IsCurrentModification;
		[XmlAttributeAttribute("Quantity")]
		public int Quantity;
		[XmlAttributeAttribute("UnitPrice")]
		public int UnitPrice;
		[XmlAttributeAttribute("Name")]
		public string Name = string.Empty;
		[XmlAttributeAttribute("Description")]
		public string Description = string.Empty;
	}
	[Serializable]
	public class BoostSlotRow: BaseRow {
		[XmlAttributeAttribute("SlotID")]
		public int SlotID;
		/// <summary>
		/// Nested rows without an attribute marker become child elements. This one starts as an
		/// empty BoostRow, so a slot read without a Boost element still holds a default boost
		/// instead of null.
		/// </summary>
		public BoostRow Boost = new BoostRow();
		[XmlAttributeAttribute("Description")]
		public string Description = string.Empty;
		[XmlAttributeAttribute("Price")]
		public int Price;
		[XmlAttributeAttribute("IsUnlock")]
		public bool IsUnlock;
		[XmlAttributeAttribute("IsActive")]
		public bool IsActive;
	}
	[Serializable]
	public class BotInWaveRow: BaseRow {
		[XmlAttributeAttribute("ProfileID")]
		public int ProfileID;
		[XmlAttributeAttribute("BotsOnMap")]
		public int BotsOnMap;
		[XmlAttributeAttribute("TotalBots")]
		public int TotalBots;
	}
	[Serializable]
	public class BotProfileRow: BaseRow {
		[XmlAttributeAttribute("ProfileID")]
		public int ProfileID;
		[XmlAttributeAttribute("BotID")]
		public int BotID;
		[XmlAttributeAttribute("BodyID")]
		public int BodyID;
		[XmlAttributeAttribute("SkinID")]
		public int SkinID;
		[XmlAttributeAttribute("Health")]
		public int Health;
		[XmlAttributeAttribute("Speed")]
		public int Speed;
		[XmlAttributeAttribute("Weapon1ID")]
		public int Weapon1ID;
		[XmlAttributeAttribute("Weapon2ID")]
		public int Weapon2ID;
		[XmlAttributeAttribute("Weapon3ID")]
		public int Weapon3ID;
		[XmlAttributeAttribute("Weapon4ID")]
		public int Weapon4ID;
		[XmlAttributeAttribute("MachinegunDamage")]
		public float MachinegunDamage;
		[XmlAttributeAttribute("ShotgunDamage")]
		public float ShotgunDamage;
		[XmlAttributeAttribute("RocketLauncherDamage")]
		public float RocketLauncherDamage;
	}
	[Serializable]
	public class GameMapRow : BaseRow {
		[XmlAttributeAttribute("SceneID")]
		public int SceneID;
		[XmlAttributeAttribute("IsActive")]
		public bool IsActive;
		[XmlAttributeAttribute("IsUnlock")]
		public bool IsUnlock;
		/// <summary>
		/// The C# field is Price, but the XML attribute is named GameMap_Price, so map data must
		/// use that name.
		/// </summary>
		[XmlAttributeAttribute("GameMap_Price")]
		public int Price;
		[XmlAttributeAttribute("Name")]
		public string Name = string.Empty;
		[XmlAttributeAttribute("Description")]
		public string Description = string.Empty;
		/// <summary>
		/// Waves are written as one Waves element holding a Wave element per row. The list starts
		/// empty rather than null.
		/// </summary>
		[XmlArrayAttribute("Waves"), XmlArrayItemAttribute("Wave")]
		public System.Collections.Generic.List<WaveRow> Waves = new System.Collections.Generic.List<WaveRow>();
	}
	[Serializable]
	public class LevelRow : BaseRow {
		[XmlAttributeAttribute("LevelID")]
		public int LevelID;
		[XmlAttributeAttribute("Experience")]
		public int Experience;
		[XmlAttributeAttribute("BonusGold")]
		public int BonusGold;
		[XmlAttributeAttribute("IsRewarded")]
		public bool IsRewarded;
	}
	[Serializable]
	public class RobotRow: BaseRow {
		[XmlAttributeAttribute("RobotID")]
		public int RobotID;
		/// <summary>
		/// Body and Skin have no initializer, unlike the boost slot's nested boost, so they stay
		/// null when their elements are absent. The two slot lists likewise start as null.
		/// </summary>
		public BodyRow Body;
		public SkinRow Skin;
		[XmlArrayAttribute("WeaponSlots"), XmlArrayItemAttribute("WeaponSlot")]
		public System.Collections.Generic.List<WeaponSlotRow> WeaponSlots;
		[XmlArrayAttribute("BoostSlots"), XmlArrayItemAttribute("BoostSlot")]
		public System.Collections.Generic.List<BoostSlotRow> BoostSlots;
		[XmlAttributeAttribute("Price")]
		public int Price;
		[XmlAttributeAttribute("IsActive")]
		public bool IsActive;
		[XmlAttributeAttribute("IsUnlock")]
		public bool IsUnlock;
		[XmlAttributeAttribute("Name")]
		public string Name = string.Empty;
		[XmlAttributeAttribute("Description")]
		public string Description = string.Empty;
	}
	[Serializable]
	public class ScoreRow : BaseRow {
		[XmlAttributeAttribute("ScoreID")]
		public int ScoreID;
		[XmlAttributeAttribute("Points")]
		public int Points;
		[XmlAttributeAttribute("Killed")]
		public int Killed;
		[XmlAttributeAttribute("Waves")]
		public int Waves;
		[XmlAttributeAttribute("PlayerName")]
		public string PlayerName = string.Empty;
	}
	/// <summary>
	/// Settings reuse the row base and the attribute mapping, so they serialize the same way as the
	/// data rows.
	/// </summary>
	[Serializable]
	public class SettingsData : BaseRow {
		[XmlAttributeAttribute("QualityLevel")]
		public int QualityLevel;
		[XmlAttributeAttribute("MusicVolume")]
		public float MusicVolume;
		[XmlAttributeAttribute("Version")]
		public string Version = string.Empty;
		/// <summary>
		/// Each read splits Version on dots and parses the needed part. For "1.4.12" the three
		/// properties give 1, 4 and 12. XmlSerializer does not write get-only properties, so only
		/// Version itself is stored.
		/// </summary>
		public int MajorVersion {
			get {
				string[] v = Version.Split('.');
				// A version with fewer parts than a property needs throws
				// IndexOutOfRangeException, and a non-numeric part throws FormatException.
				return int.Parse(v[0]);
			}
		}
		public int MinorVersion {
			get {
				string[] v = Version.Split('.');
				return int.Parse(v[1]);
			}
		}
		public int Build {
			get {
				string[] v = Version.Split('.');
				return int.Parse(v[2]);
			}
		}
	}
	[Serializable]
	public class SkinRow : BaseRow {
		[XmlAttributeAttribute("RobotID")]
		public int RobotID;
		[XmlAttributeAttribute("SkinID")]
		public int SkinID;
		[XmlAttributeAttribute("Price")]
		public int Price;
		[XmlAttributeAttribute("IsActive")]
		public bool IsActive;
		[XmlAttributeAttribute("IsUnlock")]
		public bool IsUnlock;
		[XmlAttributeAttribute("Name")]
		public string Name = string.Empty;
		[XmlAttributeAttribute("Description")]
		public string Description = string.Empty;
	}
	[Serializable]
	public class WaveRow: BaseRow {
		/// <summary>
		/// These two counters have no attribute marker, so XmlSerializer writes them as child
		/// elements. IsComplete compares DestroyedBots against the computed total.
		/// </summary>
		public int BornBots;
		public int DestroyedBots;
		int _waveID;
		bool _on;
		System.Collections.Generic.List<BotInWaveRow> _bots;
		float _pauseBeforeWave;
		int _numberOfBots;
		[XmlAttributeAttribute("On")]
		public bool On;
		[XmlAttributeAttribute("WaveID")]
		public int WaveID;
		[XmlArrayAttribute("Bots"), XmlArrayItemAttribute("Bot")]
		public System.Collections.Generic.List<BotInWaveRow> Bots;
		[XmlAttributeAttribute("PauseBeforeWave")]
		public float PauseBeforeWave;
		[XmlAttributeAttribute("BonusExperience")]
		public int BonusExperience;
		[XmlAttributeAttribute("BonusSilver")]
		public int BonusSilver;
		[XmlAttributeAttribute("BonusPoints")]
		public int BonusPoints;
		int _bonusExperience = 10;
		int _bonusSilver = 100;
		int _bonusPoints = 50;
		public int NumberOfBots {
			get {
				int n = 0;
				// Sums TotalBots over every entry in Bots on each read. Entries with 5 and 3 give
				// 8, and an empty list gives 0.
				foreach(BotInWaveRow botInWaveRow in Bots){
					n += botInWaveRow.TotalBots;
				}
				return n;
			}
		}
		public bool IsComplete {
			get {
				// In the 5-and-3 example the wave is complete once DestroyedBots reaches 8. With
				// no bot entries it is complete as soon as DestroyedBots is zero or more.
				if (DestroyedBots >= NumberOfBots) {
					return true;
				}
				return false;
			}
		}
	}
	[Serializable]
	public class WeaponRow: BaseRow {
		[XmlAttributeAttribute("IsActive")]
		public bool IsActive;
		[XmlAttributeAttribute("IsUnlock")]
		public bool IsUnlock;
		[XmlAttributeAttribute("Price")]
		public int Price;
		[XmlAttributeAttribute("WeaponID")]
		public int WeaponID;
		[XmlAttributeAttribute("Rate")]
		public int Rate;
		[XmlAttributeAttribute("Ammo")]
		public int Ammo;
		[XmlAttributeAttribute("Damage")]
		public int Damage;
		[XmlAttributeAttribute("ReloadTime")]
		public float ReloadTime;
		[XmlAttributeAttribute("Scatter")]
		public float Scatter;
		[XmlAttributeAttribute("ModificationLevel")]
		public int ModificationLevel;
		[XmlAttributeAttribute("IsCurrentModification")]
		public bool IsCurrentModification;
		[XmlAttributeAttribute("Name")]
		public string Name = string.Empty;
		[XmlAttributeAttribute("Description")]
		public string Description = string.Empty;
	}
	[Serializable]
	public class WeaponSlotRow: BaseRow {
		[XmlAttributeAttribute("SlotID")]
		public int SlotID;
		/// <summary>
		/// Weapon has no initializer, so a slot without a Weapon element keeps null here.
		/// </summary>
		public WeaponRow Weapon;
		[XmlAttributeAttribute("Description")]
		public string Description = string.Empty;
		[XmlAttributeAttribute("Price")]
		public int Price;
		[XmlAttributeAttribute("IsUnlock")]
		public bool IsUnlock;
		[XmlAttributeAttribute("IsActive")]
		public bool IsActive;
	}
}
