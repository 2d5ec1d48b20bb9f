/*
 * Plays level 1_1 and others through the Play harness and checks the hero's movement, the camera,
 * targets, input flags, the hero's states and the pause, replay and quit actions. Play.Level sets
 * the chapter and level ID the way level select would, then resets the save and loads the level.
 * From there, key commands and timed waits move the hero. The private helpers read the hero's
 * transform and the camera position again on each use, since every test reloads the scene.
 */
using UnityEngine;
using Xunit;
using com.selredor.salvation.common;
using com.selredor.salvation.scene.gamescene;

namespace com.selredor.salvation.tests
{
    /// <summary>
    /// A level: the walk through it, the keys, the hero's states, pause, replay and quit.
    /// </summary>
    public class LevelTests
    {
        /// <summary>
        /// Looked up each time because every reload replaces the object.
        /// </summary>
        private static Transform Hero
        {
            get { return Play.Find("WaterdropMan").transform; }
        }

        private static Vector3 Camera
        {
            get { return Play.Find("Camera").transform.position; }
        }

        [Fact]
        public void TheCameraFollowsTheHeroUpTheStepAndTheEndPassesTheLevel()
        {
            Play.Level("1_1");
            // S moves the hero right, starting from about x = -6.
            Play.Run("key S down", "wait 1");
            Assert.InRange(Hero.position.x, -3.3f, -2.9f);
            // The camera holds still at first and only starts following once the hero passes a
            // point.
            Assert.Equal(0, Camera.x);
            Play.Wait(1.5f);
            Assert.True(Camera.x > 0.5f);
            Play.Wait(1);
            Assert.InRange(Hero.position.x, 3.4f, 3.5f);
            Assert.Equal(0, Camera.y);

            // A jump up the step lands the hero at y = -1.5, and the camera rises to y = 3.
            Play.Run("key J down", "wait 0.1", "key J up", "wait 1.5");
            Assert.Equal(-1.5f, Hero.position.y, 2);
            Assert.Equal(3, Camera.y, 2);
            Play.Wait(1);
            // Back down at y = -2.5, the camera eases back to 0 over about a second.
            Assert.Equal(-2.5f, Hero.position.y, 2);
            Assert.True(Camera.y < 3);
            Play.Wait(1);
            Assert.Equal(0, Camera.y, 2);

            Play.Wait(3);
            // Reaching the end passes the level and unlocks 1_2 as the second level of the first
            // chapter in the save.
            Assert.True(Play.Find("Camera").GetComponent<Manager>().IsPass);
            Assert.Equal("1_2", Play.Save["unlock"][0]["sub"][1].ToString());
            // The level stays on screen for about 2.4 seconds, then moves on to chapter 1's
            // cutscene scene.
            Play.Wait(2.4f);
            Assert.Equal("Level_1_1", Play.Scene);
            Play.Wait(1);
            Assert.Equal("Chapter_1_CutScenes", Play.Scene);
        }

        [Fact]
        public void ATargetAlreadyGotIsHidden()
        {
            // A getTarget entry of "2" hides the target in level 1_2 and marks it as already got;
            // in 1_1 the same entry leaves the target shown.
            Play.Level("1_2", 100, save => save["unlock"][0]["getTarget"].Add("2"));
            Assert.False(Play.Active("Target"));
            Assert.True(GlobalManager.Instance().IsGetTargetObj);
            Play.Level("1_1", 100, save => save["unlock"][0]["getTarget"].Add("2"));
            Assert.True(Play.Active("Target"));
            Assert.False(GlobalManager.Instance().IsGetTargetObj);
        }

        [Fact]
        public void TheLaterOfLeftAndRightWins()
        {
            Play.Level("1_1");
            CharacterControl control = Hero.GetComponent<CharacterControl>();
            // When A is pressed while S is still held, left wins and the right flag clears.
            Play.Run("key S down", "wait 0.04", "key A down", "wait 0.04");
            Assert.True(control.IsLeftBtnPress);
            Assert.False(control.IsRightBtnPress);
            Play.Run("key A up", "key J down", "wait 0.04");
            Assert.False(control.IsLeftBtnPress);
            // Releasing a key clears its flag and resets its press time to 0.
            Assert.Equal(0, control.LeftBtnPressTime);
            Assert.True(control.IsJumpBtnPress);
        }

        [Fact]
        public void TheHeroRunsJumpsAndLandsThroughItsStates()
        {
            Play.Level("1_1");
            WaterdropMan hero = Hero.GetComponent<WaterdropMan>();
            Play.Wait(0.1f);
            // CurrentState lists the names of every active state, in order.
            Assert.Equal(new[] { "Idle" }, hero.CurrentState);
            Assert.True(hero.IsOnGround);
            Play.Run("key S down", "key J down", "wait 0.1");
            // Running and jumping together give two states, and the hero leaves the ground.
            Assert.Equal(new[] { "Run", "Jump" }, hero.CurrentState);
            Assert.False(hero.IsOnGround);
            Play.Run("key J up", "key S up", "wait 1.2");
            Assert.Equal(new[] { "Idle" }, hero.CurrentState);
            Assert.True(hero.IsOnGround);
            // After landing, the hero is back to Idle on the ground at y = -2.5.
            Assert.Equal(-2.5f, Hero.position.y, 2);
        }

        [Fact]
        public void PauseHoldsTheGameAndReplayAndQuitLeaveTheLevel()
        {
            // Stamina 4 makes RePlay's point cost visible: 4 becomes 3.
            Play.Level("1_1", 4);
            // Pause sets the time scale to 0, so holding S leaves the hero at its start.
            Play.Run("send Camera Pause", "key S down", "wait 0.5");
            Assert.Equal(0, Time.timeScale);
            Assert.True(Play.Active("Mesk") && Play.Active("ResumeBtn"));
            Assert.Equal(-6, Hero.position.x, 2);
            Play.Run("send Camera Resume", "wait 0.5");
            Assert.False(Play.Active("Mesk"));
            Assert.True(Hero.position.x > -5);
            // Going to the background and back pauses the game again.
            Play.Run("background on", "background off", "wait 0.1");
            Assert.Equal(0, Time.timeScale);
            // Resumes so the replay below runs with time moving.
            Play.Run("send Camera Resume");

            // RePlay reloads the level at its start and costs one point.
            Play.Run("send Camera RePlay", "wait 0.04");
            Assert.Equal("Level_1_1", Play.Scene);
            Assert.Equal(3, EnergySystem.Instance().Energy);
            Assert.Equal(-6, Hero.position.x, 2);

            // With no stamina, RePlay goes back to chapter select and clears the current level ID.
            Play.Level("1_1", 0);
            Play.Run("send Camera RePlay", "wait 0.04");
            Assert.Equal("Chapter Select", Play.Scene);
            Assert.Null(GlobalManager.Instance().CurrentLevelID);

            Play.Level("1_1");
            Play.Run("send Camera Quit", "wait 0.04");
            Assert.Equal("MainScene", Play.Scene);
        }
    }
}
