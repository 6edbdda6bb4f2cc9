/*
 * Draws one boost slot button on the fight panel and starts its boost. Postinitialize must run
 * first. It swaps in the user's current modification of the slot's boost, picks the idle and
 * active sprites, clears the active and reload flags kept on that boost type, and marks the slot
 * blocked when it holds no boost. After that, each Update redraws the icon and quantity label
 * through CommonUpdate. For boosts with a countdown, Update then draws the reload (and for
 * Acceleration the active phase) on the filler. StartBoost passes the slot to the matching boost
 * type's Start.
 */
using PririLix.BaseClasses;
using PririLix.Boosts;
using PririLix.Data;

using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.Fight
{

    public class ButtonBoostSlot : BaseElement<PanelFight>
    {
        /// <summary>
        /// True when the slot holds no boost (BoostID of 0 or less). Update then skips all drawing,
        /// so the greyed filler set in Postinitialize stays as it is.
        /// </summary>
        public bool isBlocked { get; set; }

        public int   ButtonID;
        /// <summary>
        /// Width and height of the square icon while idle. ActiveIconSize replaces it while the
        /// slot's boost is active.
        /// </summary>
        public float NormalIconSize;
        public float ActiveIconSize;

        /// <summary>
        /// Filler colours: NormalColor when idle, ActiveColor while active, ReloadColor during a
        /// reload countdown.
        /// </summary>
        public Color NormalColor;
        public Color ActiveColor;
        public Color ReloadColor;

        private Sprite activeSprite;

        private Image filler;
        private Image icon;

        private Text reloadLabel;

        private Sprite normalSprite;

        private Text quantityLabel;

        /// <summary>
        /// Source of the current boost modifications; it is also handed to most boost Start calls.
        /// </summary>
        private UserData _user;
        /// <summary>
        /// Slot row whose Boost and IsActive flag drive the drawing. Postinitialize may replace its
        /// Boost with the user's current modification.
        /// </summary>
        public BoostSlotRow Slot { get;  set; }


        /// <summary>
        /// Draws nothing until Postinitialize has finished or while the slot is blocked.
        /// CommonUpdate runs before the per-boost step, so during a reload the reload colour and
        /// fill set there override the idle colour CommonUpdate just applied. Lasersight has no
        /// countdown to draw.
        /// </summary>
        protected override void Update()
        {
            if (!isInitialized) return;
            if (isBlocked) return;

            CommonUpdate();

            switch (Slot.Boost.BoostID)
            {
                case (int)Id.Boost.Lasersight:    break;
                case (int)Id.Boost.MagneticWave: MagneticWaveUpdate();   break;
                case (int)Id.Boost.RocketVolley: RocketVolleyUpdate();   break;
                case (int)Id.Boost.Acceleration: AccelerationUpdate();   break;
                case (int)Id.Boost.Mines:        MinesUpdate();          break;
            }
        }


        /// <summary>
        /// Reads Slot.Boost.BoostID on entry, so both the slot row and its boost must be non-null.
        /// </summary>
        public virtual void Postinitialize(UserData user, BoostSlotRow slot)
        {
            _user = user;
            Slot = slot;

            // Relies on the children being in the order icon, filler, quantity label, reload
            // label. Another order binds other components.
            icon = transform.GetChild(0).GetComponent<Image>();
            filler = transform.GetChild(1).GetComponent<Image>();
            quantityLabel = transform.GetChild(2).GetComponent<Text>();
            reloadLabel = transform.GetChild(3).GetComponent<Text>();

            if (Slot.Boost.BoostID > 0)
            {
                // Replaces the slot's boost with the user's current modification of that boost. If
                // none exists the slot keeps the boost it holds.
                Slot.Boost = _user.Boosts.FirstOrDefault(b => b.BoostID == Slot.Boost.BoostID && b.IsCurrentModification) ?? Slot.Boost;
                if (Slot.Boost != null)
                {
                    isBlocked = false;
                    
                    switch (Slot.Boost.BoostID)
                    {
                        // Lasersight only needs its sprites; it has no active or reload flags to
                        // clear here.
                        case (int)Id.Boost.Lasersight: normalSprite = GetSprite(SpriteType.Boost_Normal_Lasersight);
                                activeSprite = GetSprite(SpriteType.Boost_Active_Lasersight); 
                                break;

                        case (int)Id.Boost.MagneticWave: normalSprite = GetSprite(SpriteType.Boost_Normal_MagneticWave);
                                activeSprite = GetSprite(SpriteType.Boost_Active_MagneticWave);
                                // These flags live on the boost type, not on this slot. They are
                                // cleared so the slot does not start in whatever active or reload
                                // state an earlier use left.
                                MagneticWave.IsReload = false;
                                break;

                        case (int)Id.Boost.RocketVolley: normalSprite = GetSprite(SpriteType.Boost_Normal_RocketVolley);
                                activeSprite = GetSprite(SpriteType.Boost_Active_RocketVolley);
                                RocketVolley.IsActive = false;
                                RocketVolley.IsReload = false; 
                                break;

                        case (int)Id.Boost.Acceleration: normalSprite = GetSprite(SpriteType.Boost_Normal_SpeedUp);
                                activeSprite = GetSprite(SpriteType.Boost_Active_SpeedUp);
                                Acceleration.IsActive = false;
                                Acceleration.IsReload = false;
                                break;

                        case (int)Id.Boost.Mines: normalSprite = GetSprite(SpriteType.Boost_Normal_Mines);
                                activeSprite = GetSprite(SpriteType.Boost_Active_Mines);
                                Mines.IsActive = false;
                                Mines.IsReload = false;
                                break;
                    }
                }
            }
            else
            {
                // Without a boost, both sprites are transparent and the filler is grey at half
                // alpha. Because Update returns while blocked, this look persists.
                isBlocked = true;

                normalSprite = GetSprite(SpriteType.Common_Transparent);
                activeSprite = GetSprite(SpriteType.Common_Transparent);
                icon.sprite = normalSprite;
                filler.color = new Color(0.5f,0.5f,0.5f,0.5f);
            }

            // Every slot starts full and inactive. isInitialized is set last so Update waits until
            // all components and sprites above are bound.
            filler.fillAmount = 1;
            Slot.IsActive = false;
            isInitialized = true;
        }


        /// <summary>
        /// Only an active, unblocked, non-Lasersight slot shows the active sprite, size and
        /// full-white icon. An active Lasersight is drawn exactly like an idle slot. The label
        /// shows the quantity after an x, e.g. Quantity 3 gives "x3", and is empty for Lasersight.
        /// </summary>
        private void CommonUpdate()
        {
            if (Slot.IsActive && !isBlocked)
            {
                if (Slot.Boost.BoostID != (int)Id.Boost.Lasersight)
                {
                    icon.sprite = activeSprite;
                    icon.rectTransform.sizeDelta = new Vector2(ActiveIconSize, ActiveIconSize);
                    icon.color = new Color(1, 1, 1, 1);
                    filler.color = ActiveColor;
                }
                else
                {
                    icon.sprite = normalSprite;
                    icon.rectTransform.sizeDelta = new Vector2(NormalIconSize, NormalIconSize);
                    icon.color = new Color(0.7f,0.7f,0.7f,0.9f);
                    filler.color = NormalColor;
                }
            }
            else
            {
                icon.sprite = normalSprite;
                icon.rectTransform.sizeDelta = new Vector2(NormalIconSize, NormalIconSize);
                icon.color = new Color(0.7f,0.7f,0.7f,0.9f);
                filler.color = NormalColor;
            }

            switch (Slot.Boost.BoostID)
            {
                case (int)Id.Boost.Lasersight: quantityLabel.text = string.Empty;
                    break;

                case (int)Id.Boost.MagneticWave: quantityLabel.text = "x" + Slot.Boost.Quantity;
                    break;

                case (int)Id.Boost.RocketVolley: quantityLabel.text = "x" + Slot.Boost.Quantity;
                    break;

                case (int)Id.Boost.Acceleration: quantityLabel.text = "x" + Slot.Boost.Quantity;
                    break;

                case (int)Id.Boost.Mines: quantityLabel.text = "x" + Slot.Boost.Quantity;
                    break;
            }
        }


        /// <summary>
        /// Dispatches on the boost ID. Lasersight receives the SlotID of the user's current weapon
        /// slot; the others receive the user. An ID outside these five does nothing.
        /// </summary>
        public void StartBoost()
        {
            switch (Slot.Boost.BoostID)
            {
                case (int)Id.Boost.Lasersight: Lasersight.Start(_user.WeaponSlot.Current.SlotID, Slot); break;
                case (int)Id.Boost.MagneticWave: MagneticWave.Start(_user, Slot); break;
                case (int)Id.Boost.RocketVolley: RocketVolley.Start(_user, Slot); break;
                case (int)Id.Boost.Acceleration: Acceleration.Start(_user, Slot); break;
                case (int)Id.Boost.Mines: Mines.Start(_user, Slot); break;
            }
        }


        /// <summary>
        /// Fetches the sprite through the resource request message and returns what that request
        /// gives back.
        /// </summary>
        private static Sprite GetSprite(SpriteType type)
        {
            return Messages.Resources.GetSprite.Request(type);
        }


        #region BoostsUpdateFuncs

        private void HealthUpUpdate()
        {
            Slot.IsActive = true;
            Messages.Boosts.HealthUp.Send(Slot.Boost.Value1 * Time.deltaTime);
        }

        private void MedicineUpdate()
        {
            if (Medicine.IsReload)
            {
                filler.fillClockwise = false;
                filler.color = ReloadColor;
                filler.fillAmount = Medicine.Timer.Value;
                icon.enabled = false;
                reloadLabel.enabled = true;
                if (Medicine.Timer.IsTime(Time.deltaTime))
                {
                    Medicine.IsReload = false;
                    filler.fillAmount = 1;
                }
            }
            else
            {
                icon.enabled = true;
                reloadLabel.enabled = false;
            }
        }
        
        /// <summary>
        /// While reloading, the filler runs counter-clockwise in ReloadColor with its fill taken
        /// from ReloadTimer.Value, and the reload label replaces the icon. When IsTime, given this
        /// frame's deltaTime, reports the timer done, the reload flag clears and the filler
        /// refills. The next frame then shows the icon again.
        /// </summary>
        private void MinesUpdate()
        {
            if (Mines.IsReload)
            {
                filler.fillClockwise = false;
                filler.color = ReloadColor;
                filler.fillAmount = Mines.ReloadTimer.Value;
                icon.enabled = false;
                reloadLabel.enabled = true;
                if (Mines.ReloadTimer.IsTime(Time.deltaTime))
                {
                    Mines.IsReload = false;
                    filler.fillAmount = 1;
                }
            }
            else
            {
                icon.enabled = true;
                reloadLabel.enabled = false;
            }
        }
        
        /// <summary>
        /// Same reload drawing as MinesUpdate, driven by RocketVolley.Timer instead of a reload
        /// timer.
        /// </summary>
        private void RocketVolleyUpdate()
        {
            if (RocketVolley.IsReload)
            {
                filler.fillClockwise = false;
                filler.color = ReloadColor;
                filler.fillAmount = RocketVolley.Timer.Value;
                icon.enabled = false;
                reloadLabel.enabled = true;
                if (RocketVolley.Timer.IsTime(Time.deltaTime))
                {
                    RocketVolley.IsReload = false;
                    filler.fillAmount = 1;
                }
            }
            else
            {
                icon.enabled = true;
                reloadLabel.enabled = false;
            }
        }

        /// <summary>
        /// Acceleration has an active phase before its reload: while active, the filler runs
        /// clockwise in ActiveColor from the timer's value. When the timer reports done, Reload is
        /// called. If that leaves IsReload set, the reload block below draws in the same frame and
        /// calls IsTime on the same timer again.
        /// </summary>
        private void AccelerationUpdate()
        {
            if (Acceleration.IsActive)
            {
                filler.fillClockwise = true;
                filler.color = ActiveColor;
                filler.fillAmount = Acceleration.Timer.Value;

                if (Acceleration.Timer.IsTime(Time.deltaTime)) Acceleration.Reload();
            }

            if (Acceleration.IsReload)
            {
                filler.fillClockwise = false;
                filler.color = ReloadColor;
                filler.fillAmount = Acceleration.Timer.Value;
                icon.enabled = false;
                reloadLabel.enabled = true;
                if (Acceleration.Timer.IsTime(Time.deltaTime))
                {
                    Acceleration.IsReload = false;
                    filler.color = NormalColor;
                    filler.fillAmount = 1;
                }
            }
            else
            {
                icon.enabled = true;
                reloadLabel.enabled = false;
            }
        }

        /// <summary>
        /// Same reload drawing as MinesUpdate, driven by MagneticWave.Timer; no active phase is
        /// drawn for the wave.
        /// </summary>
        private void MagneticWaveUpdate()
        {
            if (MagneticWave.IsReload)
            {
                filler.fillClockwise = false;
                filler.color = ReloadColor;
                filler.fillAmount = MagneticWave.Timer.Value;
                icon.enabled = false;
                reloadLabel.enabled = true;
                if (MagneticWave.Timer.IsTime(Time.deltaTime))
                {
                    MagneticWave.IsReload = false;
                    filler.fillAmount = 1;
                }
            }
            else
            {
                icon.enabled = true;
                reloadLabel.enabled = false;
            }
        }

        #endregion
    }

}
