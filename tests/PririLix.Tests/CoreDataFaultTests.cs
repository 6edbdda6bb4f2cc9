/*
 * Checks three separate rules. The purchase request and cancel of each of five kinds of item
 * answer a shared callback with true. At the top level, a saved and reloaded profile keeps its
 * level, and SetNewLevel finds nothing higher. A Data holding null compares equal only to another
 * null and hashes to 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PririLix.Core;
using PririLix.Core.Modules;
using UnityEngine;
using Xunit;

namespace PririLix.Tests
{
    /// <summary>Issue 18: purchase callbacks, the top level's progress, Data values that are null.</summary>
    public class CoreDataFaultTests
    {
        [Fact]
        public void EachPurchaseRequestAndCancelAnswersItsCallbackOnce()
        {
            Game.Boot();
            var user = SettingsModule.User;
            var calls = new List<bool>();
            // One delegate records every answer; five kinds times a request and a cancel gives the
            // 10 expected true values.
            Action<bool> callback = calls.Add;
            user.Body.PurchaseRequest(user.Robot.Bodies.First(b => !b.IsUnlock), callback);
            user.Body.PurchaseCancel(callback);
            user.Boost.PurchaseRequest(user.Boosts.First(b => !b.IsUnlock), callback);
            user.Boost.PurchaseCancel(callback);
            user.Robot.PurchaseRequest(user.Robots.First(r => !r.IsUnlock), callback);
            user.Robot.PurchaseCancel(callback);
            user.Skin.PurchaseRequest(user.Robot.Skins.First(s => !s.IsUnlock), callback);
            user.Skin.PurchaseCancel(callback);
            user.Weapon.PurchaseRequest(user.Weapons.First(w => !w.IsUnlock), callback);
            user.Weapon.PurchaseCancel(callback);
            Assert.Equal(Enumerable.Repeat(true, 10), calls);
        }

        [Fact]
        public void AtTheTopLevelTheHeaderLeavesTheLevelAsItIs()
        {
            Game.Boot();
            var top = SettingsModule.Levels.Count;
            // Levels counts from 1, so the top level's row is at index top − 1, and its experience
            // is set exactly.
            SettingsModule.User.Level = top;
            SettingsModule.User.Experience = SettingsModule.Levels[top - 1].Experience;
            SettingsModule.SaveUser();
            Application.Quit();
            EngineLoop.Reset();
            Fresh.ResetStatics();
            // The reloaded profile must still hold the top level rather than being moved past it.
            Game.Boot(fresh: false);
            Assert.Equal(top, SettingsModule.User.Level);
            Assert.False(SettingsModule.SetNewLevel());
        }

        [Fact]
        public void DataHoldingNullComparesAndHashes()
        {
            // The cast selects the constructor that takes a string.
            var empty = new Data<string>((string)null);
            Assert.True(empty == new Data<string>((string)null));
            Assert.False(empty == new Data<string>("x"));
            Assert.True(empty.Equals(new Data<string>((string)null)));
            // A null value hashes to 0.
            Assert.Equal(0, empty.GetHashCode());
        }
    }
}
