/*
 * Shows one boost of the boost-selection panel, taking its state from the user's boost list.
 * Postinitialize hands the BoostRow to the base class and marks the button initialized; until then
 * Refresh returns right after the base refresh. Refresh swaps the held row for the user's current
 * modification with the same BoostID. From that row it then derives the icon sprite and size from
 * IsActive, the lock overlay from IsUnlock or IsPurchasing, and the level and quantity texts.
 */
using System.Linq;
using PririLix.BaseClasses;
using PririLix.Data;
using PririLix.Core.Modules;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarSelectBoosts
{
	public class ButtonSelectBoost : BaseObjectButton<PanelHangarSelectBoosts, BoostRow>
	{
        /// <summary>
        /// Icon edge lengths used by SetSpriteSize; the icon stays square, and active boosts get
        /// ActiveIconSize.
        /// </summary>
        public float NormalIconSize;
        public float ActiveIconSize;

		public Image BoostIcon;
		public Image LockIcon;
		public Text ModificationLevel;
		public Text Quantity;
        public Image DragIcon;
		public Sprite LockSprite;
		public Sprite TransparentSprite;

		public Sprite NormalAccelerationSprite;
		public Sprite ActiveAccelerationSprite;
		public Sprite NormalRocketVolleySprite;
		public Sprite ActiveRocketVolleySprite;
		public Sprite NormalMinesSprite;
		public Sprite ActiveMinesSprite;
		public Sprite NormalMagneticWaveSprite;
		public Sprite ActiveMagneticWaveSprite;
		public Sprite NormalRepairsSprite;
		public Sprite ActiveRepairsSprite;
		public Sprite NormalAutomaticRepairSprite;
		public Sprite ActiveAutomaticRepairSprite;
		public Sprite NormalLasersightSprite;
		public Sprite ActiveLasersightSprite;

        #region Свойства

		/// <summary>
		/// Typed view of the base ButtonObject, so the row Refresh assigns here is also what the
		/// base class holds.
		/// </summary>
		public BoostRow Boost {
			get { return ButtonObject; }
			set { ButtonObject = value; }
		}
		#endregion

        #region Методы

		public override void Postinitialize(BoostRow obj)
		{
            base.Postinitialize(obj);

			this.isInitialized = true;
		}

		public override void Refresh()
		{
            base.Refresh();

			if (!isInitialized) return;
			
			// Matches only among current modifications, so a held row for another modification
			// level is replaced by the current one.
			var boost = User.Boosts.FirstOrDefault(b => b.BoostID == Boost.BoostID && b.IsCurrentModification);
			// With no current modification the error is logged and the held boost, icon, lock and
			// texts keep their old values.
			if (boost == null)
			{
                LogModule.LogError("Ошибка получения буста кнопкой " + this.GetHashCode());
				return;
			}
			this.Boost = boost;

			// Both steps read Boost, so they must follow the reassignment above.
			this.BoostIcon.sprite = this.GetSprite();

			this.SetSpriteSize();

			if (Boost.IsUnlock || Boost.IsPurchasing)
			{
				this.LockIcon.sprite = TransparentSprite;
			}
			else
			{
				this.LockIcon.sprite = LockSprite;
			}

			this.ModificationLevel.text = "LVL " + Boost.ModificationLevel.ToString();

			// Lasersight shows no count, and any ID other than the five listed leaves the Quantity
			// text unchanged.
			if (Boost.IsUnlock)
            {
				switch (Boost.BoostID)
				{
					case (int)Id.Boost.Lasersight:
					   this.Quantity.text = string.Empty;
					   break;
					case (int)Id.Boost.MagneticWave:
					case (int)Id.Boost.RocketVolley:
					case (int)Id.Boost.Acceleration:
					case (int)Id.Boost.Mines:
						this.Quantity.text = "x" + Boost.Quantity.ToString();
						break;
				}
			}
			else
			{
				this.Quantity.text = string.Empty;
			}
        }

		/// <summary>
		/// Picks the active or normal sprite for the five listed IDs by IsActive; any other ID gets
		/// TransparentSprite.
		/// </summary>
		private Sprite GetSprite()
		{
			switch (Boost.BoostID)
			{
				case (int)Id.Boost.Lasersight:
					return Boost.IsActive ? this.ActiveLasersightSprite : this.NormalLasersightSprite; 

				case (int)Id.Boost.MagneticWave:
					return Boost.IsActive ? this.ActiveMagneticWaveSprite : this.NormalMagneticWaveSprite;

				case (int)Id.Boost.RocketVolley:
					return Boost.IsActive ? this.ActiveRocketVolleySprite : this.NormalRocketVolleySprite;

				case (int)Id.Boost.Acceleration:
					return Boost.IsActive ? this.ActiveAccelerationSprite : this.NormalAccelerationSprite;
				case (int)Id.Boost.Mines:
					return Boost.IsActive ? this.ActiveMinesSprite : this.NormalMinesSprite;
				default:
					return TransparentSprite;
			}
		}

		private void SetSpriteSize()
		{
			// With ActiveIconSize 80, an active boost gets sizeDelta (80, 80).
			this.BoostIcon.rectTransform.sizeDelta = Boost.IsActive 
                ? new Vector2(1.0f, 1.0f) * this.ActiveIconSize 
                : new Vector2(1.0f, 1.0f) * this.NormalIconSize;
		}

		#endregion
    }
}
