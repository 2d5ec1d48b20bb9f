/*
 * Checks the rules under the scenes: the stamina meter's spending, refills and catch-up, level
 * order within a chapter, and the state machine used by the hero. The stamina tests load MainScene
 * through Play.Reset so that the save holds a known stamina. They then call EnergySystem directly
 * and read the save back. The state machine test runs FSM on its own, with Probe states that log
 * each call.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using com.selredor.salvation.common;
using com.selredor.salvation.fsm;
using com.selredor.salvation.scene.gamescene;

namespace com.selredor.salvation.tests
{
    /// <summary>
    /// The rules under the jobs: the stamina meter, the next level and the state machine.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void UsingStaminaTakesAPointFromFullAndNothingWhenEmpty()
        {
            Play.Reset("MainScene");
            EnergySystem energy = EnergySystem.Instance();
            // Spending from full (100) leaves 4 and starts a refill timer one hour ahead.
            Assert.True(energy.UseEnergy());
            Assert.Equal(4, energy.Energy);
            Assert.InRange(energy.NextReplenishTime - Play.Now, 3598, 3601);
            double next = energy.NextReplenishTime;
            Assert.True(energy.UseEnergy());
            Assert.Equal(3, energy.Energy);
            // A second spend while the timer runs leaves the timer where it was.
            Assert.Equal(next, energy.NextReplenishTime);
            Assert.Equal(3, (int)Play.Save["power"]);

            energy.Energy = 0;
            // An empty meter refuses to spend and leaves the save alone.
            Assert.False(energy.UseEnergy());
            Assert.Equal(0, energy.Energy);
            Assert.Equal(3, (int)Play.Save["power"]);
        }

        [Fact]
        public void RefillsCapAtTheFullMarker()
        {
            Play.Reset("MainScene", 4);
            EnergySystem energy = EnergySystem.Instance();
            // 4 plus 2 goes past five points, so the meter caps at the full marker 100 and clears
            // the timer.
            energy.ReplenishEnergy(Play.Now + 3600, 2);
            Assert.Equal(100, energy.Energy);
            Assert.Equal(0, energy.NextReplenishTime);
            Assert.Equal(0, (int)Play.Save["replenishTime"]);
            Assert.True(energy.IsEnergyFull());
            // Only 100 counts as full; a raw 5 does not.
            energy.Energy = 5;
            Assert.False(energy.IsEnergyFull());
        }

        [Fact]
        public void CatchUpAddsOnePointPerIntervalPassed()
        {
            Play.Reset("MainScene", 3);
            EnergySystem energy = EnergySystem.Instance();
            // A refill time still ahead changes nothing.
            energy.Init(3, Play.Now + 100);
            Assert.Equal(3, energy.Energy);
            // Points land 10810, 7210, 3610 and 10 seconds ago, taking 1 to 5, which is stored as
            // full.
            energy.Init(1, Play.Now - 3 * 3600 - 10);
            Assert.Equal(100, energy.Energy);
            // Two points land, 3610 and 10 seconds ago, giving 3, and the next refill is due about
            // 3590 seconds ahead.
            energy.Init(1, Play.Now - 3600 - 10);
            Assert.Equal(3, energy.Energy);
            Assert.InRange(energy.NextReplenishTime - Play.Now, 3588, 3591);
            Assert.Equal(3, (int)Play.Save["power"]);
        }

        [Fact]
        public void NextLevelStaysInItsChapter()
        {
            Assert.Equal("1_3", LevelManager.Instance().GetNextLevel("1_2"));
            // The last level of a chapter has no next level; the chain doesn't cross into chapter
            // 2.
            Assert.Null(LevelManager.Instance().GetNextLevel("1_3"));
            Assert.Equal("2_2", LevelManager.Instance().GetNextLevel("2_1"));
            Assert.Equal("Level_2_2", LevelManager.Instance().GetLevelByChapter("2")[1].Scene);
        }

        /// <summary>
        /// Records its enter, run and exit calls by name so the test can check their order.
        /// </summary>
        private class Probe : IState
        {
            public readonly List<string> Log = new List<string>();
            private readonly string _Name;

            public Probe(string name)
            {
                _Name = name;
            }

            public void Enter() { Log.Add(_Name + " enter"); }
            public void Exit() { Log.Add(_Name + " exit"); }
            public void Excute() { Log.Add(_Name + " run"); }
        }

        [Fact]
        public void StatesChangePutRemoveAndHoldTheFinalState()
        {
            WaterdropMan hero = new GameObject("probe").AddComponent<WaterdropMan>();
            Probe a = new Probe("a"), b = new Probe("b");
            FSM fsm = new FSM(hero);
            fsm.AddState("a", a);
            fsm.AddState("b", b);
            fsm.Init("a");
            fsm.ChangeState("b");
            // Changing to an unknown name is ignored, and b gets no exit.
            fsm.ChangeState("missing");
            Assert.Equal(new[] { "b enter" }, b.Log);
            // ChangeState replaces a rather than adding to it.
            Assert.False(fsm.ContainsState("a"));
            fsm.PutState("a");
            // A second PutState of the same state adds nothing, so a enters only once.
            fsm.PutState("a");
            fsm.Act();
            Assert.Equal(new[] { "b", "a" }, hero.CurrentState);
            Assert.Equal(new[] { "a enter", "a run" }, a.Log);
            fsm.RemoveState("a");
            Assert.Equal("a exit", a.Log[2]);

            // With b as the final state, a change to a keeps b and adds a, leaving two.
            fsm.FinalState = b;
            fsm.ChangeState("a");
            Assert.Equal(2, fsm.GetCurrentStateCount());
            UnityEngine.Object.Destroy(hero.gameObject);
        }
    }
}
