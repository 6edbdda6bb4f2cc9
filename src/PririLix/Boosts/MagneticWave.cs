/*
 * Fires a one-shot wave from a boost slot, with its cooldown held in static state. Start refuses
 * while reloading or at zero charges. Otherwise it spends a charge, saves the user, sends Value1
 * and Value2 through MagneticWave and calls Reload, which starts Timer with Value3 when charges
 * remain.
 */
using UnityEngine;
using PririLix.Core.Common;
using PririLix.Core.Modules;
using PririLix.Data;
using static PririLix.Messages.Boosts;

namespace PririLix.Boosts
{
    public static class MagneticWave
    {
        private static BoostSlotRow slot;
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

            Messages.Boosts.MagneticWave.Send(slot.Boost.Value1, slot.Boost.Value2);
            // Stays true only briefly: the Reload call below sets it back to false before Start
            // returns.
            slot.IsActive = true;

            Reload();
        }
    }

}
