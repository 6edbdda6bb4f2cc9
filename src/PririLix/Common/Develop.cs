using System.Linq;
using UnityEngine;
using PririLix.Core.Modules;
using PririLix.Data;

namespace PririLix.Common
{
    public static class Develop
    {
#if UNITY_EDITOR
        [UnityEditor.MenuItem("Develop/Refresh Player")]
#endif
        public static void RefreshPlayer()
        {
#if UNITY_EDITOR
            int count = 1;
            UserData.Personal.Coins.Value = count;
            UserData.Personal.Keys.Value = count;
            UserData.Personal.Level.Value = count;
            UserData.Calm.CurrentPercent.Value = 100;
            UserData.Exp.Level.Value = count;
            UserData.Exp.LevelExp.Value = count;
            UserData.EnergyTable.AddEnergy(count);
            UserData.Exp.Exp.Value = count;

            foreach (var inventory in UserData.Inventory.Where(i => i.Row.CountMax != -1))
            {
                inventory.Count = inventory.Row.CountMax;
            }

            GamePromo.Reload();

            UserData.Save();
#endif
        }
    }
}
