using System.Linq;
using PririLix.Core.Modules;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace PririLix.Tests
{
    /// <summary>Issue 15: shots, pooled sounds and music, the screenshot.</summary>
    public class BattleObjectFaultTests
    {
        [Fact]
        public void ABotsRoundFliesOnPastAnotherBot()
        {
            Battle.Start();
            Game.Do("wait 3.5");
            // A round starts inside another bot, heading for the player far away.
            var bot = Battle.Nearest();
            var start = bot.transform.position + new Vector3(0f, 3f, 0f);
            var round = UnitManager.Spawn("Bot_Ammo_Machinegun", start, Quaternion.LookRotation(Game.Robot.transform.position - bot.transform.position), true);
            round.GetComponent<Ammo>().Init(10f);
            Game.Do("wait 0.1");
            Assert.True(round.GetComponent<PoolUnit>().IsSpawned);
            Assert.InRange(Vector3.Distance(start, round.transform.position), 6f, 10f);
        }

        [Fact]
        public void AScreenshotLeavesTheBotsHealthBarsShown()
        {
            Battle.Start();
            Game.Do("wait 3.5");
            Messages.Camera.Screenshot.Send(null);
            Game.Do("wait 0.1");
            Assert.NotEmpty(Battle.Bots);
            Assert.All(Battle.Bots, b => Assert.True(b.transform.Find("HealthBarCanvas").gameObject.activeSelf));
        }

        [Fact]
        public void PooledSoundsReturnToThePoolAndAPausedOrReplacedTrackIsNotPlayedOver()
        {
            Game.Boot();
            // A 3D sound that ends on its own goes back under its pool, at the pool's position.
            var sound = SoundManager.Play3DSound("Sound_Reload_Weapon", new Vector3(5f, 0f, 5f), false);
            var pool = sound.GetComponent<Sound>().Pool;
            Game.Do("wait 1.5");
            Assert.False(sound.GetComponent<Sound>().IsPlaying);
            Assert.Equal(pool.transform, sound.transform.parent);
            Assert.Equal(pool.transform.position, sound.transform.position);

            // A paused sound is kept for its resume: the pool's one alarm is not handed out again.
            SoundManager.PlaySound("Sound_Health_Alarm", true);
            var alarm = Object.FindObjectsOfType<SoundPool>().First(p => p.PoolName == "Sound_Health_Alarm").Sounds[0].GetComponent<Sound>();
            SoundManager.PauseAllSounds();
            SoundManager.PlaySound("Sound_Health_Alarm", false);
            Assert.False(alarm.IsPlaying);
            SoundManager.UnPauseAll();
            Assert.True(alarm.IsPlaying && alarm.GetComponent<AudioSource>().loop);

            // A crossfade stops the old track once it is silent.
            var hangar = SoundManager.CurrentMusic;
            SoundManager.CrossfadeMusic("Music_Load_Screen", true, 0.5f, 1f);
            Game.Do("wait 2");
            Assert.NotSame(hangar, SoundManager.CurrentMusic);
            Assert.False(hangar.IsPlaying);
            Assert.True(SoundManager.CurrentMusic.IsPlaying);
        }
    }
}
