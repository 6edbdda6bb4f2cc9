/*
 * Fires a volley on each accepted Start call, with cooldown state held statically. A call is
 * refused while IsReload is set or no charges remain. Otherwise one charge is spent and saved,
 * Value1 and Value2 go out through RocketVolley, and Reload starts Timer with Value3.
 */
using UnityEngine;

using PririLix.Core.Common;
using PririLix.Core.Modules;
using PririLix.Data;
using static PririLix.Messages.Boosts;

namespace PririLix.Boosts
{
    public static class RocketVolley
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
            if (slot.Boost.Quantity > 0)
            {
                IsReload = true;
                Timer.Start(slot.Boost.Value3);
            }
            // Cleared even when no charges remain and no reload starts, so the slot never stays
            // marked active after a volley.
            slot.IsActive = false;
        }

        public static void Start(UserData user, BoostSlotRow _slot)
        {
            slot = _slot;
            user.Boost.Activate(slot.Boost);
            var currentBoost = user.Boost.Current;
            if (IsReload || currentBoost.Quantity == 0)
            {
                return;
            }

            user.Boost.Current.Quantity--;
            SettingsModule.SaveUser();

            Messages.Boosts.RocketVolley.Send(slot.Boost.Value1, slot.Boost.Value2);
            slot.IsActive = true;

            Reload();
        }

    }

}
