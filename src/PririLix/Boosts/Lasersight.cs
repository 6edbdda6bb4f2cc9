/*
 * Toggles the laser sight on each call. It flips slot.IsActive, then sends the weapon slot ID
 * through LasersightSlot and sends Value1 with the new state through Lasersight. No charge is
 * checked or spent.
 */
using PririLix.Core.Modules;
using PririLix.Data;
using static PririLix.Messages.Boosts;

namespace PririLix.Boosts
{
    public static class Lasersight
    {
        private static BoostSlotRow slot;

        public static void Start(int weaponSlotID, BoostSlotRow _slot)
        {
            slot = _slot;
            if (slot.IsActive)
            {
                slot.IsActive = false;
                LasersightSlot.Send(weaponSlotID);
                Messages.Boosts.Lasersight.Send(slot.Boost.Value1, slot.IsActive);
            }
            else
            {
                slot.IsActive = true;
                LasersightSlot.Send(weaponSlotID);
                Messages.Boosts.Lasersight.Send(slot.Boost.Value1, slot.IsActive);
            }
        }
    }
}
