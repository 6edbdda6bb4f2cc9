/*
 * Runs a timed boost whose state is static and shared. Start spends one charge unless the boost is
 * active, reloading or empty, then starts Timer with Value1 and sends Value2 through SpeedUp and
 * Value3 through DamageUp. Reload sends 1 through both and clears the active flags; if charges
 * remain, it also sets IsReload and starts Timer with Value4.
 */
using UnityEngine;
using PririLix.Core.Common;
using PririLix.Core.Modules;
using PririLix.Data;
using static PririLix.Messages.Boosts;

namespace PririLix.Boosts
{
    public static class Acceleration
    {
        private static BoostSlotRow slot;
        public static bool IsActive;
        public static bool IsReload;
        public static readonly Timer Timer = new Timer();

        public static void Reload()
        {
            if (IsReload)
            {
                return;
            }

            SpeedUp.Send(1f);
            DamageUp.Send(1f);
            IsActive = false;
            if (slot.Boost.Quantity > 0)
            {
                IsReload = true;
                Timer.Start(slot.Boost.Value4);
            }
            slot.IsActive = false;
        }

        public static void Start(UserData user, BoostSlotRow _slot)
        {
            slot = _slot;
            // Runs before the guard below, so the boost is activated even when the start is
            // refused.
            user.Boost.Activate(slot.Boost);

            var currentBoost = user.Boost.Current;
            if (IsActive || IsReload || currentBoost.Quantity == 0)
            {
                return;
            }

            user.Boost.Current.Quantity--;

            SettingsModule.SaveUser();
            Timer.Start(slot.Boost.Value1);
            IsActive = true;
            slot.IsActive = true;

            SpeedUp.Send(slot.Boost.Value2);
            DamageUp.Send(slot.Boost.Value3);
        }
    }
}
