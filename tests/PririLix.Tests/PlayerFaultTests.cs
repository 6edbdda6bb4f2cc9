/*
 * Plays battles through the host to check three player behaviours: the acceleration buff ending
 * when its only unit runs out and starting again once restocked, the robot walking level and
 * re-entering Walk under a pitched camera, and the touch aim of the second control mode. Touch
 * feeds one simulated finger for a single engine step with the vignette object as the raycast hit.
 * Fight2 switches the control mode through the game menu and resumes.
 */
using PririLix.Boosts;
using PririLix.Core;
using PririLix.Core.Modules;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace PririLix.Tests
{
    /// <summary>Issue 17: the speed boost's last unit, walking under a pitched camera, the touch aim of Fight2.</summary>
    public class PlayerFaultTests
    {
        static void Touch(TouchPhase phase, Vector2 position)
        {
            // The target is set only for this step and cleared after it, so later steps and
            // presses don't hit the vignette; fingerId 0 keeps Began, Moved and Ended on one drag.
            PointerSimulator.SetRaycastTargets(GameObject.Find("Vinette"));
            Input.SetTouches(new Touch { fingerId = 0, position = position, phase = phase });
            EngineLoop.Step();
            PointerSimulator.SetRaycastTargets();
        }

        static void Fight2()
        {
            Game.Do("press ButtonOpenGameMenu");
            Game.Do("press ButtonControlMode2");
            Game.Do("press ButtonResume");
        }

        [Fact]
        public void TheSpeedBoostsLastUnitEndsItsBuffSoARestockedUnitStartsAgain()
        {
            // A single unit means the press spends the last one.
            Battle.Start(user => Battle.FitBoost(user, 2, (int)Id.Boost.Acceleration, 1));
            Game.Do("wait 3.5");
            Game.Do("press ButtonBoostSlot 2");
            Assert.True(Acceleration.IsActive);
            Game.Do("wait 9");
            Assert.False(Acceleration.IsActive);
            // Restocks by writing Quantity straight onto the slot's boost, bypassing the shop.
            SettingsModule.User.Robot.Current.BoostSlots[1].Boost.Quantity = 1;
            Game.Do("press ButtonBoostSlot 2");
            Assert.True(Acceleration.IsActive);
        }

        [Fact]
        public void UnderAPitchedCameraTheRobotWalksUprightAndWalksAgainRightAfterAStop()
        {
            Battle.Start();
            Game.Do("wait 3.5");
            // Pitches the camera 40 degrees about x before walking.
            Messages.Camera.SetCameraEuler.Send(new Vector3(40f, 0f, 0f));
            var start = Game.Robot.transform.position;
            Game.Do("stick motion up 1");
            // Unity reports eulerAngles in 0 to 360, so even a slight downward tilt reads near 360
            // and falls outside this range.
            Assert.InRange(Game.Robot.transform.eulerAngles.x, -0.01f, 0.01f);
            Assert.InRange(Game.Robot.transform.position.z - start.z, 6f, 10f);
            // The stick pushed again while Walk still fades out under Idle (as a faster stick
            // cadence sends it).
            Messages.UI.MotionStickData.Send(Vector2.up);
            // Up, zero, up at 0.1 s spacing, then only 0.04 s before the check: Walk must already
            // play and Idle must not.
            Game.Do("wait 0.1");
            Messages.UI.MotionStickData.Send(Vector2.zero);
            Game.Do("wait 0.1");
            Messages.UI.MotionStickData.Send(Vector2.up);
            Game.Do("wait 0.04");
            var anim = Game.Robot.GetComponent<Animation>();
            Assert.True(anim.IsPlaying("Walk") && !anim.IsPlaying("Idle"));
        }

        [Fact]
        public void TheTouchAimKeepsItsAimOverNothingAndADragCutByTheGameMenuIsReleased()
        {
            Battle.Start();
            Game.Do("wait 3.5");
            Fight2();
            // Near the north edge of the ground the top of the screen looks past it.
            Game.Robot.transform.position = new Vector3(0f, 0f, 120f);
            Game.Robot.transform.rotation = Quaternion.identity;
            Messages.Camera.SetCameraEuler.Send(Vector3.zero);
            Game.Do("wait 1");
            // Read after a 1 s settle so the drag's effect alone is measured.
            var heading = Battle.Head.eulerAngles.y;
            var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Touch(TouchPhase.Began, centre);
            // Ten Moved steps on the top row aim past the ground's edge; precision 1 asks the yaw
            // to match the earlier heading to one decimal place.
            for (var i = 0; i < 10; i++) Touch(TouchPhase.Moved, new Vector2(centre.x, Screen.height - 1f));
            Touch(TouchPhase.Ended, new Vector2(centre.x, Screen.height - 1f));
            Assert.Equal(heading, Battle.Head.eulerAngles.y, 1);

            // This drag is left open while the menu opens and closes; the slot's ammo must not
            // change over the next 0.5 s.
            var slot = Battle.ActiveSlot;
            Touch(TouchPhase.Began, centre);
            for (var i = 0; i < 10; i++) Touch(TouchPhase.Moved, centre + new Vector2(300f, 0f));
            Game.Do("press ButtonOpenGameMenu");
            Game.Do("press ButtonResume");
            var ammo = slot.CurrentAmmo;
            Game.Do("wait 0.5");
            Assert.Equal(ammo, slot.CurrentAmmo);
        }
    }
}
