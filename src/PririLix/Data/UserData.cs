/*
 * Keeps a player's profile, serialized to XML under a User root, and adds helper objects that
 * select, buy and upgrade robots, bodies, boosts, skins, weapons and their slots. Each helper
 * holds a reference back to this UserData and works out its Current item on every read, by
 * scanning a list for the row whose IsActive is set, so activating means setting IsActive across
 * that list. The robot helper scopes the rest: bodies and skins are filtered by the active robot,
 * and both slot lists are read from it, so changing robot changes what those helpers see.
 * Purchases run in order: request, then accept or cancel. A request activates the item and marks
 * it purchasing, accept charges gold or silver and unlocks it, and cancel reactivates the item
 * remembered in a lastActive field. Each method that changes gold or silver ends with
 * SettingsModule.SaveUser and reports through a Boolean callback, turning exceptions into false.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using PririLix.Core.Modules;

namespace PririLix.Data
{
	/// <summary>
	/// Класс пользователя;
	/// </summary>
	[Serializable]
	[XmlRoot("User")]
	public class UserData : BaseRow
	{
		/// <summary>
		/// Handed to an Activate that saves, from a purchase request or cancel: a failed activation
		/// throws to that method's catch, so its own callback is called once.
		/// </summary>
		private static readonly Action<Boolean> FailIfNotActivated = activated => {
			// On true this does nothing, so the calling method goes on to its next step and later
			// calls its own callback with true.
			if (!activated) throw new InvalidOperationException("Activation failed");
		};

		[XmlAttribute("Level")]
		public Int32 Level;

		[XmlAttribute("Gold")]
		public Int32 Gold;

		[XmlAttribute("Silver")]
		public Int32 Silver;

		[XmlArray("Robots")]
		[XmlArrayItem("Robot")]
		public List<RobotRow> Robots;
			 
		/// <summary>
		/// Bodies and Skins hold rows for all robots and are narrowed to the active robot by
		/// SubRobot, while Weapons and Boosts are always scanned as whole lists.
		/// </summary>
		[XmlArray("Bodies")]
		[XmlArrayItem("Body")]
		public List<BodyRow> Bodies;

		[XmlArray("Weapons")]
		[XmlArrayItem("Weapon")]
		public List<WeaponRow> Weapons;

		[XmlArray("Boosts")]
		[XmlArrayItem("Boost")]
		public List<BoostRow> Boosts;

		[XmlArray("Skins")]
		[XmlArrayItem("Skin")]
		public List<SkinRow> Skins;

		[XmlArray("Score")]
		[XmlArrayItem("Result")]
		public List<ScoreRow> Score;

		[XmlArray("Maps")]
		[XmlArrayItem("Map")]
		public List<GameMapRow> SourceMaps;
		
		/// <summary>
		/// It has no Xml attribute, so XmlSerializer writes it as a child element named after the
		/// field.
		/// </summary>
		public SettingsData Settings;

		[XmlAttribute("IsActive")]
		public Boolean IsActive;

		[XmlAttribute("IsUnlock")]
		public Boolean IsUnlock;

		[XmlAttribute("Experience")]
		public Int32 Experience;

		/// <summary>
		/// XmlIgnore keeps these helpers out of the XML. Each one reads through its user field, so
		/// it must be built with the UserData constructor; with the parameterless constructor user
		/// stays null, and any member that reads it throws NullReferenceException.
		/// </summary>
		[XmlIgnore]
		public SubBody Body;

		[XmlIgnore]
		public SubBoost Boost;

		[XmlIgnore]
		public SubBoostSlot BoostSlot;

		[XmlIgnore]
		public SubRobot Robot;

		[XmlIgnore]
		public SubSkin Skin;

		[XmlIgnore]
		public SubWeapon Weapon;

		[XmlIgnore]
		public SubWeaponSlot WeaponSlot;

		/// <summary>
		/// Rows that share a BodyID are levels of one body, told apart by ModificationLevel, and
		/// Next is the row one level above Current.
		/// </summary>
		[Serializable]
		public class SubBody
		{
			private BodyRow lastActiveBody;
			private readonly UserData user;

			public SubBody() { }
			public SubBody(UserData user) { this.user = user; }

			/// <summary>
			/// Rescans SubRobot.Bodies, which is rebuilt on each read, so every use of Current or
			/// Next repeats that filtering. It returns the first active body of the active robot,
			/// or null if there is none.
			/// </summary>
			public BodyRow Current { get {
					foreach (BodyRow body in user.Robot.Bodies) {
						if (body.IsActive) {
							return body;
						}
					}
					return null;
				} }

			/// <summary>
			/// Example: Current at level 1 with Armor 10 and a level 2 row with Armor 20 give 10;
			/// at the top level there is no Next and the result is 0.
			/// </summary>
			public Int32 DiferenceArmor { get {
					if (IsNext) {
						return Next.Armor - Current.Armor;
					} else {
						return 0;
					}
				} }

			public Single DiferenceDamageMultiplier { get {
					if (IsNext) {
						return Next.DamageMultiplier - Current.DamageMultiplier;
					} else {
						return 0;
					}
				} }

			public Int32 DiferenceSpeed { get {
					if (IsNext) {
						return Next.Speed - Current.Speed;
					} else {
						return 0;
					}
				} }

			/// <summary>
			/// Evaluates Next, which reads Current.BodyID, so with no active body this throws
			/// NullReferenceException instead of returning false.
			/// </summary>
			public Boolean IsNext { get {
					if (Next != null) {
						return true;
					} else {
						return false;
					}
				} }

			/// <summary>
			/// Takes the highest Armor over every level of the current body, starting from 0.
			/// Example: levels with 10, 20 and 35 give 35; if all values are zero or negative the
			/// result is 0.
			/// </summary>
			public Int32 MaxArmor { get {
					Int32 result = 0;
					foreach (BodyRow body in user.Robot.Bodies) {
						if (body.BodyID == Current.BodyID) {
							if (body.Armor > result) {
								result = body.Armor;
							}
						}
					}
					return result;
				} }

			/// <summary>
			/// Same scan as MaxArmor, over DamageMultiplier.
			/// </summary>
			public Single MaxDamageMultiplier { get {
					Single result = 0;
					foreach (BodyRow body in user.Robot.Bodies) {
						if (body.BodyID == Current.BodyID) {
							if (body.DamageMultiplier > result) {
								result = body.DamageMultiplier;
							}
						}
					}
					return result;
				} }

			public Int32 MaxSpeed { get {
					Int32 result = 0;
					foreach (BodyRow body in user.Robot.Bodies) {
						if (body.BodyID == Current.BodyID) {
							if (body.Speed > result) {
								result = body.Speed;
							}
						}
					}
					return result;
				} }

			/// <summary>
			/// Looks for the same BodyID at level Current+1, and the first match in list order
			/// wins. A gap in levels ends the chain, so IsNext turns false there.
			/// </summary>
			public BodyRow Next { get {
					foreach (BodyRow body in user.Robot.Bodies) {
						if (body.BodyID == Current.BodyID) {
							if (body.ModificationLevel == (Current.ModificationLevel + 1)) {
								return body;
							}
						}
					}
					return null;
				} }

			/// <summary>
			/// Saves and reports through the callback; any exception, such as a null user or no
			/// active robot, becomes callback(false). Passing null clears IsActive on every body
			/// and sets the robot's Body to null.
			/// </summary>
			public void Activate(BodyRow _body, Action<Boolean> callback) {
				try {
					// Stored before the flags change so that PurchaseCancel can go back to it;
					// each call to Activate overwrites it.
					lastActiveBody = user.Body.Current;

					foreach (BodyRow body in user.Robot.Bodies) {
						// Compares references, so only that exact row object becomes active; a row
						// from outside the active robot's bodies leaves none active.
						body.IsActive = (body == _body);
					}

					user.Robot.Current.Body = _body;

					SettingsModule.SaveUser();
					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			/// <summary>
			/// Same switch as above, but with no try, no save and no callback, so exceptions go to
			/// the caller; the upgrade and request methods rely on this to end up in their own
			/// catch.
			/// </summary>
			public void Activate(BodyRow _body) {
				lastActiveBody = user.Body.Current;

				foreach (BodyRow body in user.Robot.Bodies) {
					body.IsActive = (body == _body);
				}

				user.Robot.Current.Body = _body;
			}

			public void UpgradeAccept(Action<Boolean> callback) {
				try {
					// The price is checked on Next, then Activate(Next) makes Next the Current, so
					// the Current.Price subtracted below is that same upgrade price. Example: Gold
					// 100 and a Next price of 60 leave 40. With no Next, Next.Price throws and the
					// callback gets false.
					if (user.Gold >= Next.Price) {
						Activate(Next);
						user.Gold -= Current.Price;
						Current.IsUnlock = true;

						// Only rows of this BodyID change: the new level gets
						// IsCurrentModification and every other level of it loses the flag.
						foreach (BodyRow body in user.Robot.Bodies) {
							if (body.BodyID == Current.BodyID) {
								body.IsCurrentModification = (body == Current);
							}
						}

						SettingsModule.SaveUser();
						if (callback != null) {
							callback(true);
						}
					} else {
						if (callback != null) {
							callback(false);
						}
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseAccept(Action<Boolean> callback) {
				try {
					// Charges the body that PurchaseRequest made active. The balance is checked
					// before subtracting, so a short balance leaves Gold as it was and reports
					// false.
					if (user.Gold >= Current.Price) {
						user.Gold -= Current.Price;
						Current.IsUnlock = true;
						Current.IsPurchasing = false;

						// Links the bought body to the active robot once more, the same link that
						// Activate set during the request.
						user.Robot.Current.Body = Current;

						SettingsModule.SaveUser();
						if (callback != null) {
							callback(true);
						}
					} else {
						if (callback != null) {
							callback(false);
						}
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseCancel(Action<Boolean> callback) {
				try {
					// The flag is cleared first, because after Activate the Current property
					// returns the restored body and no longer the one being bought.
					Current.IsPurchasing = false;
					// The restore saves, and FailIfNotActivated turns a failed restore into this
					// method's catch, so the callback is called once, with false.
					Activate(lastActiveBody, FailIfNotActivated);

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseRequest(BodyRow _body, Action<Boolean> callback) {
				try {
					// Activates without saving, then marks the new Current. If _body is not among
					// the active robot's bodies, Current is null and the callback gets false.
					Activate(_body);
					Current.IsPurchasing = true;

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}
		}

		/// <summary>
		/// Boosts are not tied to a robot: Current, Next and the Max values scan the whole Boosts
		/// list. Each boost row also carries a Quantity of units bought with silver.
		/// </summary>
		[Serializable]
		public class SubBoost
		{
			private BoostRow lastActiveBoost;
			private readonly UserData user;

			public SubBoost() { }
			public SubBoost(UserData user) { this.user = user; }

			public BoostRow Current { get {
					foreach (BoostRow boost in user.Boosts) {
						if (boost.IsActive) {
							return boost;
						}
					}
					return null;
				} }

			/// <summary>
			/// Example: Value1 of 1.5 at the current level and 2.0 at the next gives 0.5, and 0
			/// when there is no next level.
			/// </summary>
			public Single DiferenceValue1 { get {
					if (IsNext) {
						return Next.Value1 - Current.Value1;
					} else {
						return 0;
					}
				} }

			public Single DiferenceValue2 { get {
					if (IsNext) {
						return Next.Value2 - Current.Value2;
					} else {
						return 0;
					}
				} }

			public Single DiferenceValue3 { get {
					if (IsNext) {
						return Next.Value3 - Current.Value3;
					} else {
						return 0;
					}
				} }

			public Single DiferenceValue4 { get {
					if (IsNext) {
						return Next.Value4 - Current.Value4;
					} else {
						return 0;
					}
				} }

			public Single DiferenceValue5 { get {
					if (IsNext) {
						return Next.Value5 - Current.Value5;
					} else {
						return 0;
					}
				} }

			/// <summary>
			/// True exactly when Current would return a row, since both look for the first boost
			/// with IsActive set.
			/// </summary>
			public Boolean IsActive { get {
					foreach (BoostRow boost in user.Boosts) {
						if (boost.IsActive) {
							return true;
						}
					}
					return false;
				} }

			public Boolean IsNext { get {
					// IsActive is checked first, so Next, which reads Current.BoostID, runs only
					// when there is an active boost; without one this returns false rather than
					// throwing.
					if (IsActive) {
						if (Next != null) {
							return true;
						} else {
							return false;
						}
					} else {
						return false;
					}
				} }

			public Single MaxValue1 { get {
					Single result = 0;
					foreach (BoostRow boost in user.Boosts) {
						if (boost.BoostID == Current.BoostID) {
							if (boost.Value1 > result) {
								result = boost.Value1;
							}
						}
					}
					return result;
				} }

			public Single MaxValue2 { get {
					Single result = 0;
					foreach (BoostRow boost in user.Boosts) {
						if (boost.BoostID == Current.BoostID) {
							if (boost.Value2 > result) {
								result = boost.Value2;
							}
						}
					}
					return result;
				} }

			public Single MaxValue3 { get {
					Single result = 0;
					foreach (BoostRow boost in user.Boosts) {
						if (boost.BoostID == Current.BoostID) {
							if (boost.Value3 > result) {
								result = boost.Value3;
							}
						}
					}
					return result;
				} }

			public Single MaxValue4 { get {
					Single result = 0;
					foreach (BoostRow boost in user.Boosts) {
						if (boost.BoostID == Current.BoostID) {
							if (boost.Value4 > result) {
								result = boost.Value4;
							}
						}
					}
					return result;
				} }

			public Single MaxValue5 { get {
					Single result = 0;
					foreach (BoostRow boost in user.Boosts) {
						if (boost.BoostID == Current.BoostID) {
							if (boost.Value5 > result) {
								result = boost.Value5;
							}
						}
					}
					return result;
				} }

			public BoostRow Next { get {
					foreach (BoostRow boost in user.Boosts) {
						if (boost.BoostID == Current.BoostID) {
							if (boost.ModificationLevel == (Current.ModificationLevel + 1)) {
								return boost;
							}
						}
					}
					return null;
				} }

			/// <summary>
			/// Only switches the flags and stores the previous boost; it does not save, unlike the
			/// body, robot and skin versions.
			/// </summary>
			public void Activate(BoostRow _boost, Action<Boolean> callback) {
				try {
					lastActiveBoost = user.Boost.Current;

					foreach (BoostRow boost in user.Boosts) {
						boost.IsActive = (boost == _boost);
					}
					
					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void Activate(BoostRow _boost) {
				lastActiveBoost = user.Boost.Current;

				foreach (BoostRow boost in user.Boosts) {
					boost.IsActive = (boost == _boost);
				}
			}

			public void AddAccept(Int32 quantity, Action<Boolean> callback) {
				try {
					// Example: UnitPrice 5 and quantity 3 cost 15 silver. With Silver 20, that
					// leaves 5 and adds 3 to Quantity; with Silver 10 nothing changes and the
					// callback gets false.
					if ((user.Silver) >= ((Current.UnitPrice * quantity))) {
						user.Silver -= (Current.UnitPrice * quantity);
						Current.Quantity += quantity;

						SettingsModule.SaveUser();
						if (callback != null) {
							callback(true);
						}
					} else {
						if (callback != null) {
							callback(false);
						}
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void UpgradeAccept(Action<Boolean> callback) {
				try {
					// Checked on Next and charged as Current after activation, the same order used
					// by the body upgrade.
					if (user.Gold >= Next.Price) {
						// The unit count is read before Activate(Next) changes Current. Activate
						// stores the old row in lastActiveBoost, which is then set to 0, and the
						// new row gets the count. Example: 4 units at level 1 become 0 there and 4
						// at level 2.
						int quantity = Current.Quantity;
						Activate(Next);
						// The previous modification gives its units up.
						lastActiveBoost.Quantity = 0;
						user.Gold -= Current.Price;
						Current.Quantity = quantity;
						Current.IsUnlock = true;

						// Moves IsCurrentModification to the new level within this BoostID only.
						foreach (BoostRow boost in user.Boosts) {
							if (boost.BoostID == Current.BoostID) {
								boost.IsCurrentModification = (boost == Current);
							}
						}

						SettingsModule.SaveUser();
						if (callback != null) {
							callback(true);
						}
					} else {
						if (callback != null) {
							callback(false);
						}
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseAccept(Action<Boolean> callback) {
				try {
					if (user.Gold >= Current.Price) {
						user.Gold -= Current.Price;
						Current.IsUnlock = true;
						Current.IsPurchasing = false;
						// Buying a boost also gives one unit, on top of whatever Quantity the row
						// already had.
						Current.Quantity++;

						SettingsModule.SaveUser();
						if (callback != null) {
							callback(true);
						}
					} else {
						if (callback != null) {
							callback(false);
						}
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseCancel(Action<Boolean> callback) {
				try {
					Current.IsPurchasing = false;
					// Uses the Activate without a callback, so this restore is not saved here, and
					// any exception goes to this method's catch.
					Activate(lastActiveBoost);

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseRequest(BoostRow _boost, Action<Boolean> callback) {
				try {
					Activate(_boost);
					Current.IsPurchasing = true;

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}
		}

		/// <summary>
		/// Slots belong to the active robot: Current and Activate read its BoostSlots, so changing
		/// robot changes which slots they see.
		/// </summary>
		[Serializable]
		public class SubBoostSlot
		{
			private BoostSlotRow lastActiveBoostSlot;
			private readonly UserData user;

			public SubBoostSlot() { }
			public SubBoostSlot(UserData user) { this.user = user; }

			public BoostSlotRow Current { get {
					foreach (BoostSlotRow slot in user.Robot.Current.BoostSlots) {
						if (slot.IsActive) {
							return slot;
						}
					}
					return null;
				} }

			public void Activate(BoostSlotRow _slot, Action<Boolean> callback) {
				try {
					lastActiveBoostSlot = user.BoostSlot.Current;

					// Only the active robot's slots are touched; the slots of other robots keep
					// their IsActive flags.
					foreach (BoostSlotRow slot in user.Robot.Current.BoostSlots) {
						slot.IsActive = (slot == _slot);
					}

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void Activate(BoostSlotRow _slot) {
				lastActiveBoostSlot = user.BoostSlot.Current;

				foreach (BoostSlotRow slot in user.Robot.Current.BoostSlots) {
					slot.IsActive = (slot == _slot);
				}
			}

			public void PurchaseAccept(Action<Boolean> callback) {
				try {
					// Slots are paid in gold, with the same check-then-subtract order as other
					// purchases.
					if (user.Gold >= Current.Price) {
						user.Gold -= Current.Price;
						Current.IsUnlock = true;
						Current.IsPurchasing = false;

						SettingsModule.SaveUser();
						if (callback != null) {
							callback(true);
						}
					} else {
						if (callback != null) {
							callback(false);
						}
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseCancel(Action<Boolean> callback) {
				try {
					Current.IsPurchasing = false;
					Activate(lastActiveBoostSlot);

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseRequest(BoostSlotRow _slot, Action<Boolean> callback) {
				try {
					Activate(_slot);
					Current.IsPurchasing = true;

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void SetBoostToSlot(BoostSlotRow slot, Action<Boolean> callback) {
				try {
					// Puts the active boost into the slot only if the slot holds something else
					// and no slot of the active robot already holds it, so a boost sits in at most
					// one slot. Example: if slot 1 holds boost A, asking slot 2 for A changes
					// nothing.
					if ((slot.Boost != user.Boost.Current)
					&&  (!user.Robot.Current.BoostSlots.Exists(s => s.Boost == user.Boost.Current))) {
						slot.Boost = user.Boost.Current;
					}

					// Saves and reports true even when the slot was left as it was.
					SettingsModule.SaveUser();
					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}
		}

		/// <summary>
		/// Bodies and Skins filter the full user lists by the active robot's RobotID and build a
		/// new List on each read. Adding to or removing from the returned list does not change
		/// UserData, but the rows in it are shared.
		/// </summary>
		[Serializable]
		public class SubRobot
		{
			private RobotRow lastActiveRobot;
			private readonly UserData user;

			public SubRobot() { }
			public SubRobot(UserData user) { this.user = user; }

			public List<BodyRow> Bodies { get {
					List<BodyRow> res = new List<BodyRow>();
					foreach (BodyRow body in user.Bodies) {
						// Reads Current inside the loop, so every row causes a rescan of Robots;
						// with no active robot this throws NullReferenceException.
						if (body.RobotID == Current.RobotID) {
							res.Add(body);
						}
					}
					return res;
				} }

			public RobotRow Current { get {
					foreach (RobotRow robot in user.Robots) {
						if (robot.IsActive) {
							return robot;
						}
					}
					return null;
				} }

			public List<SkinRow> Skins { get {
					List<SkinRow> res = new List<SkinRow>();
					foreach (SkinRow skin in user.Skins) {
						if (skin.RobotID == Current.RobotID) {
							res.Add(skin);
						}
					}
					return res;
				} }

			/// <summary>
			/// Saves after the switch; from then on the body, skin and slot helpers read the new
			/// robot through user.Robot.Current.
			/// </summary>
			public void Activate(RobotRow _robot, Action<Boolean> callback) {
				try {
					lastActiveRobot = user.Robot.Current;

					foreach (RobotRow robot in user.Robots) {
						robot.IsActive = (robot == _robot);
					}

					SettingsModule.SaveUser();
					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseAccept(Action<Boolean> callback) {
				try {
					// Robots are paid in silver.
					if (user.Silver >= Current.Price) {
						user.Silver -= Current.Price;
						Current.IsUnlock = true;
						Current.IsPurchasing = false;

						SettingsModule.SaveUser();
						if (callback != null) {
							callback(true);
						}
					} else {
						if (callback != null) {
							callback(false);
						}
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseCancel(Action<Boolean> callback) {
				try {
					Current.IsPurchasing = false;
					// FailIfNotActivated sends a failed restore to this catch, so the callback
					// gets false once.
					Activate(lastActiveRobot, FailIfNotActivated);

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseRequest(RobotRow robot, Action<Boolean> callback) {
				try {
					// If the switch fails, FailIfNotActivated jumps to this catch, so IsPurchasing
					// is set only after the switch has saved. The flag itself is set after that
					// save.
					Activate(robot, FailIfNotActivated);
					Current.IsPurchasing = true;

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}
		}

		/// <summary>
		/// Skins are read through SubRobot.Skins, so only the active robot's skins can be current,
		/// and they are paid in silver.
		/// </summary>
		[Serializable]
		public class SubSkin
		{
			private SkinRow lastActiveSkin;
			private readonly UserData user;

			public SubSkin() { }
			public SubSkin(UserData user) { this.user = user; }

			public SkinRow Current { get {
					foreach (SkinRow skin in user.Robot.Skins) {
						if (skin.IsActive) {
							return skin;
						}
					}
					return null;
				} }

			public void Activate(SkinRow _skin, Action<Boolean> callback) {
				try {
					lastActiveSkin = user.Skin.Current;

					foreach (SkinRow skin in user.Robot.Skins) {
						skin.IsActive = (skin == _skin);
					}

					// Reads Current after the loop, so the robot gets the skin just activated, or
					// null when _skin is not one of this robot's skins.
					user.Robot.Current.Skin = Current;
					
					SettingsModule.SaveUser();
					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseAccept(Action<Boolean> callback) {
				try {
					if (user.Silver >= Current.Price) {
						user.Silver -= Current.Price;
						Current.IsUnlock = true;
						Current.IsPurchasing = false;

						SettingsModule.SaveUser();
						if (callback != null) {
							callback(true);
						}
					} else {
						if (callback != null) {
							callback(false);
						}
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseCancel(Action<Boolean> callback) {
				try {
					Current.IsPurchasing = false;
					// Restoring saves through Activate, and a failed restore ends in this catch
					// through FailIfNotActivated.
					Activate(lastActiveSkin, FailIfNotActivated);

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseRequest(SkinRow skin, Action<Boolean> callback) {
				try {
					Activate(skin, FailIfNotActivated);
					Current.IsPurchasing = true;

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}
		}

		/// <summary>
		/// Like boosts, weapons are not filtered by robot: Current, Next and the Max values scan
		/// all of Weapons. Robots get weapons through their slots.
		/// </summary>
		[Serializable]
		public class SubWeapon
		{
			private WeaponRow lastActiveWeapon;
			private readonly UserData user;

			public SubWeapon() { }
			public SubWeapon(UserData user) { this.user = user; }

			public WeaponRow Current { get {
					foreach (WeaponRow weapon in user.Weapons) {
						if (weapon.IsActive) {
							return weapon;
						}
					}
					return null;
				} }

			/// <summary>
			/// Example: Ammo 30 at the current level and 40 at the next gives 10; at the top level
			/// the result is 0.
			/// </summary>
			public Int32 DiferenceAmmo { get {
					if (IsNext) {
						return Next.Ammo - Current.Ammo;
					} else {
						return 0;
					}
				} }

			public Single DiferenceReloadTime { get {
					if (IsNext) {
						return Next.ReloadTime - Current.ReloadTime;
					} else {
						return 0;
					}
				} }

			public Int32 DiferenceDamage { get {
					if (IsNext) {
						return Next.Damage - Current.Damage;
					} else {
						return 0;
					}
				} }

			public Int32 DiferenceRate { get {
					if (IsNext) {
						return Next.Rate - Current.Rate;
					} else {
						return 0;
					}
				} }

			public Single DiferenceScatter { get {
					if (IsNext) {
						return Next.Scatter - Current.Scatter;
					} else {
						return 0;
					}
				} }

			/// <summary>
			/// Evaluates Next, which reads Current.WeaponID, so with no active weapon this throws
			/// instead of returning false.
			/// </summary>
			public Boolean IsNext { get {
					if (Next != null) {
						return true;
					} else {
						return false;
					}
				} }

			/// <summary>
			/// Takes the highest Ammo over every level of the current weapon, starting from 0, so
			/// all-zero or negative values give 0.
			/// </summary>
			public Int32 MaxAmmo { get {
					Int32 result = 0;
					foreach (WeaponRow weapon in user.Weapons) {
						if (weapon.WeaponID == Current.WeaponID) {
							if (weapon.Ammo > result) {
								result = weapon.Ammo;
							}
						}
					}
					return result;
				} }

			public Single MaxReloadTime { get {
					Single result = 0;
					foreach (WeaponRow weapon in user.Weapons) {
						if (weapon.WeaponID == Current.WeaponID) {
							if (weapon.ReloadTime > result) {
								result = weapon.ReloadTime;
							}
						}
					}
					return result;
				} }

			public Int32 MaxDamage { get {
					Int32 result = 0;
					foreach (WeaponRow weapon in user.Weapons) {
						if (weapon.WeaponID == Current.WeaponID) {
							if (weapon.Damage > result) {
								result = weapon.Damage;
							}
						}
					}
					return result;
				} }

			public Int32 MaxRate { get {
					Int32 result = 0;
					foreach (WeaponRow weapon in user.Weapons) {
						if (weapon.WeaponID == Current.WeaponID) {
							if (weapon.Rate > result) {
								result = weapon.Rate;
							}
						}
					}
					return result;
				} }

			public Single MaxScatter { get {
					Single result = 0;
					foreach (WeaponRow weapon in user.Weapons) {
						if (weapon.WeaponID == Current.WeaponID) {
							if (weapon.Scatter > result) {
								result = weapon.Scatter;
							}
						}
					}
					return result;
				} }

			/// <summary>
			/// Finds the first row with the same WeaponID at level Current+1, so a gap in levels
			/// ends the upgrade chain.
			/// </summary>
			public WeaponRow Next { get {
					foreach (WeaponRow weapon in user.Weapons) {
						if (weapon.WeaponID == Current.WeaponID) {
							if (weapon.ModificationLevel == (Current.ModificationLevel + 1)) {
								return weapon;
							}
						}
					}
					return null;
				} }

			/// <summary>
			/// Switches the flags and reports through the callback, but does not save.
			/// </summary>
			public void Activate(WeaponRow _weapon, Action<Boolean> callback) {
				try {
					lastActiveWeapon = user.Weapon.Current;

					foreach (WeaponRow weapon in user.Weapons) {
						weapon.IsActive = (weapon == _weapon);
					}
					
					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void Activate(WeaponRow _weapon) {
				lastActiveWeapon = user.Weapon.Current;

				foreach (WeaponRow weapon in user.Weapons) {
					weapon.IsActive = (weapon == _weapon);
				}
			}

			public void UpgradeAccept(Action<Boolean> callback) {
				try {
					// Checked on Next, then charged as Current once Activate(Next) has made Next
					// active, so the price that is checked is the one that is paid.
					if (user.Gold >= Next.Price) {
						Activate(Next);
						user.Gold -= Current.Price;
						Current.IsUnlock = true;

						// Moves IsCurrentModification to the new level within this WeaponID only.
						foreach (WeaponRow weapon in user.Weapons) {
							if (weapon.WeaponID == Current.WeaponID) {
								weapon.IsCurrentModification = (weapon == Current);
							}
						}

						SettingsModule.SaveUser();
						if (callback != null) {
							callback(true);
						}
					} else {
						if (callback != null) {
							callback(false);
						}
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseAccept(Action<Boolean> callback) {
				try {
					if (user.Gold >= Current.Price) {
						user.Gold -= Current.Price;
						Current.IsUnlock = true;
						Current.IsPurchasing = false;

						SettingsModule.SaveUser();
						if (callback != null) {
							callback(true);
						}
					} else {
						if (callback != null) {
							callback(false);
						}
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseCancel(Action<Boolean> callback) {
				try {
					Current.IsPurchasing = false;
					// Goes back to the weapon stored by the request's Activate, without saving.
					Activate(lastActiveWeapon);

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseRequest(WeaponRow _weapon, Action<Boolean> callback) {
				try {
					// If _weapon is not in Weapons, no weapon is active afterwards, and
					// Current.IsPurchasing throws into this catch.
					Activate(_weapon);
					Current.IsPurchasing = true;

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}
		}

		/// <summary>
		/// Slots are read from the active robot's WeaponSlots, so Current and Activate follow the
		/// robot selection.
		/// </summary>
		[Serializable]
		public class SubWeaponSlot
		{
			private WeaponSlotRow lastActiveWeaponSlot;
			private readonly UserData user;

			public SubWeaponSlot() { }
			public SubWeaponSlot(UserData user) { this.user = user; }

			public WeaponSlotRow Current { get {
					foreach (WeaponSlotRow slot in user.Robot.Current.WeaponSlots) {
						if (slot.IsActive) {
							return slot;
						}
					}
					return null;
				} }

			public void Activate(WeaponSlotRow _slot, Action<Boolean> callback) {
				try {
					lastActiveWeaponSlot = user.WeaponSlot.Current;

					foreach (WeaponSlotRow slot in user.Robot.Current.WeaponSlots) {
						slot.IsActive = (slot == _slot);
					}

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void Activate(WeaponSlotRow _slot) {
				lastActiveWeaponSlot = user.WeaponSlot.Current;

				foreach (WeaponSlotRow slot in user.Robot.Current.WeaponSlots) {
					slot.IsActive = (slot == _slot);
				}
			}

			public void PurchaseAccept(Action<Boolean> callback) {
				try {
					// Slots are paid in gold, with the balance checked before subtracting.
					if (user.Gold >= Current.Price) {
						user.Gold -= Current.Price;
						Current.IsUnlock = true;
						Current.IsPurchasing = false;

						SettingsModule.SaveUser();
						if (callback != null) {
							callback(true);
						}
					} else {
						if (callback != null) {
							callback(false);
						}
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			public void PurchaseCancel(Action<Boolean> callback) {
				try {
					Current.IsPurchasing = false;
					// Restores the slot stored by the request's Activate, without saving.
					Activate(lastActiveWeaponSlot);

					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}

			/// <summary>
			/// No try and no callback: if _slot is not among the active robot's slots, Current is
			/// null and the exception goes to the caller.
			/// </summary>
			public void PurchaseRequest(WeaponSlotRow _slot) {
				Activate(_slot);
				Current.IsPurchasing = true;
			}

			public void SetWeaponToSlot(WeaponSlotRow slot, Action<Boolean> callback) {
				try {
					// There is no check against other slots, unlike SetBoostToSlot, so one weapon
					// can be set in several slots; the save runs even when nothing changed.
					if ((user != null) && (slot.Weapon != user.Weapon.Current)) {
						slot.Weapon = user.Weapon.Current;
					}

					SettingsModule.SaveUser();
					if (callback != null) {
						callback(true);
					}
				} catch (Exception e) {
					if (callback != null) {
						callback(false);
					}
				}
			}
		}
	}
}
