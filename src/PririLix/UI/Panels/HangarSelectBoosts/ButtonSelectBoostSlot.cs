/*
 * Shows one boost slot of the current robot in the boost-selection panel. After Postinitialize
 * marks it initialized, Refresh reloads the slot by SlotID from the current robot. It then picks
 * the icon from the slot's unlock state and boost ID and sets a fixed square icon size. The
 * quantity text comes from the user's current modification of the slot's boost.
 */
using System.Linq;
using PririLix.BaseClasses;
using PririLix.Data;
using PririLix.Core.Modules;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarSelectBoosts
{
	public class ButtonSelectBoostSlot : BaseObjectButton<PanelHangarSelectBoosts, BoostSlotRow>
	{
		public int ButtonID;
        public float IconSize;

		public Image BoostIcon;
		public Text BoostQuantity;

		public Sprite LockSprite;
		public Sprite TransparentSprite;

		public Sprite AccelerationSprite;
		public Sprite RocketVolleySprite;
		public Sprite MinesSprite;
		public Sprite MagneticWaveSprite;
		public Sprite RepairsSprite;
		public Sprite AutomaticRepairSprite;
		public Sprite LaserSightSprite;

        #region Свойства

		public BoostSlotRow BoostSlot {
			get { return ButtonObject; }
			set { ButtonObject = value; }
		}
		#endregion

        #region Методы

		/// <summary>
		/// A slot that is neither unlocked nor purchasing shows LockSprite whatever boost it holds;
		/// unknown boost IDs give TransparentSprite.
		/// </summary>
		private Sprite GetSprite()
		{
			if (this.BoostSlot.IsUnlock || this.BoostSlot.IsPurchasing)
			{
				switch (BoostSlot.Boost.BoostID)
				{
					case (int)Id.Boost.Lasersight:
						return this.LaserSightSprite;
					case (int)Id.Boost.MagneticWave:
						return this.MagneticWaveSprite;
					case (int)Id.Boost.RocketVolley:
						return this.RocketVolleySprite;
					case (int)Id.Boost.Acceleration:
						return this.AccelerationSprite;
					case (int)Id.Boost.Mines:
						return this.MinesSprite;
					default:
						return TransparentSprite;
				}
			}
			else
			{
				return LockSprite;
			}
		}

		private void SetIconSize()
		{
			this.BoostIcon.rectTransform.sizeDelta = new Vector2(1.0f, 1.0f) * this.IconSize;
		}
		public override void Postinitialize(BoostSlotRow obj)
		{
            base.Postinitialize(obj);

			this.isInitialized = true;
		}

		public override void Refresh()
		{
            base.Refresh();

			if (!isInitialized) return;
           
			// First throws if the current robot has no slot with this SlotID; the refreshed slot
			// must be set before GetSprite reads it.
			this.BoostSlot = SettingsModule.User.Robot.Current.BoostSlots.First(bs => bs.SlotID == BoostSlot.SlotID);

			this.BoostIcon.sprite = this.GetSprite();

			this.SetIconSize();

			// The count comes from the user's boost list, not the slot; if no current modification
			// is found, or the boost is locked, the text is cleared.
			var boost = SettingsModule.User.Boosts.FirstOrDefault(b => b.BoostID == this.BoostSlot.Boost.BoostID && b.IsCurrentModification);
			if (boost != null)
			{
				if (boost.IsUnlock)
				{
					switch (boost.BoostID)
					{
						case (int)Id.Boost.Lasersight:
							this.BoostQuantity.text = string.Empty;
							break;
						case (int)Id.Boost.MagneticWave:
						case (int)Id.Boost.RocketVolley:
						case (int)Id.Boost.Acceleration:
						case (int)Id.Boost.Mines:
							this.BoostQuantity.text = "x" + boost.Quantity.ToString();
							break;
					}
				}
				else
				{
					this.BoostQuantity.text = string.Empty;
				}
			}
			else
			{
				this.BoostQuantity.text = string.Empty;
			}
        }

        #endregion
    }
}
