/*
 * Save extensions: a ScoreRow list is passed to DataModule.SaveData, while for UserData
 * SettingsModule.SaveUser is called without the instance.
 */
using System.Collections.Generic;

using PririLix.Core.Modules;
using PririLix.Data;

namespace PririLix.Tools
{
    public static class Extensions
    {
        public static void Save(this List<ScoreRow> list)
        {
            DataModule.SaveData(list);
        }

        public static void Save(this UserData user)
        {
            SettingsModule.SaveUser();
        }
    }
}
