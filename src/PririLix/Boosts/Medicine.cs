/*
 * Spends one charge per Start call and sends Value1 through Medicine. Reload then starts Timer
 * with Value2 and sets IsReload if charges remain. While IsReload is true this class refuses
 * further starts, and it never resets the flag.
 */
using PririLix.Core.Common;
using PririLix.Data;
using PririLix.Core.Modules;
using static PririLix.Messages.Boosts;

namespace PririLix.Boosts
{
    public static class Medicine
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
                Timer.Start(slot.Boost.Value2);
            }
            slot.IsActive = false;
        }

        public static void Start(UserData user, BoostSlotRow _slot)
        {
            slot = _slot;
            user.Boost.Activate(slot.Boost);

            if (IsReload)
            {
                return;
            }

            var currentBoost = user.Boost.Current;
            if (currentBoost.Quantity == 0)
            {
                return;
            }

            // Unlike Mines, RocketVolley and MagneticWave, the message goes out before the charge
            // is spent and saved.
            Messages.Boosts.Medicine.Send(slot.Boost.Value1);
            user.Boost.Current.Quantity--;
            SettingsModule.SaveUser();

            slot.IsActive = true;

            Reload();

        }

    }

}
