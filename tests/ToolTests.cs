/*
 * Checks how a level's tools behave over time in level 1_1: the rising sewage and its pauses and
 * drops, the sound effects and their setting, the blower, the drop box, the sponge, the sun, the
 * timer and the end with its bird. Each test loads the level fresh with Play.Level and waits set
 * times so the timed behaviour shows. Some tests move the hero onto a tool directly rather than
 * walking there. The helpers look the hero and sound players up again on each call because each
 * load replaces them.
 */
using UnityEngine;
using Xunit;
using com.selredor.salvation.scene.gamescene;

namespace com.selredor.salvation.tests
{
    /// <summary>
    /// The sewage, the sound effects and each tool of a level.
    /// </summary>
    public class ToolTests
    {
        private static Transform Hero
        {
            get { return Play.Find("WaterdropMan").transform; }
        }

        /// <summary>
        /// Each sound effect is a child of SoundPlayer named after it.
        /// </summary>
        private static bool Playing(string sound)
        {
            return Play.Find("SoundPlayer/" + sound).GetComponent<AudioSource>().isPlaying;
        }

        [Fact]
        public void SewageRisesPausesForTheSumOfPausesDropsAndBubbles()
        {
            Play.Level("1_1");
            SewageManager sewage = Play.Find("Sewage").GetComponent<SewageManager>();
            float start = sewage.SweagePart.position.y;
            // The sewage holds for about 2 seconds, then rises 0.1, and it keeps doing so every 2
            // seconds.
            Play.Wait(1.9f);
            Assert.Equal(start, sewage.SweagePart.position.y, 3);
            Play.Wait(0.2f);
            Assert.Equal(start + 0.1f, sewage.SweagePart.position.y, 3);
            // The end point sits 5.1 above the sewage's start.
            Assert.Equal(start + 5.1f, Play.Find("EndPoint").transform.position.y, 3);

            // Two one-second pauses add up to 2 seconds, so the rise due near 4 s comes near 6 s
            // instead: still 0.1 at 5.6 s, 0.2 at 6.2 s.
            sewage.Pause(1);
            sewage.Pause(1);
            Play.Wait(3.5f);
            Assert.Equal(start + 0.1f, sewage.SweagePart.position.y, 3);
            Play.Wait(0.6f);
            Assert.Equal(start + 0.2f, sewage.SweagePart.position.y, 3);

            Play.Wait(2);
            Assert.True(Play.Active("Sewage/Bubbles"));
            Assert.False(Play.Active("Sewage/FallPart"));
            // By now one more rise has taken it to start + 0.3, so a drop of 1 leaves start - 0.7.
            // The fall part and the drop animation show, and the animation ends within about a
            // second.
            sewage.Drop(1);
            Assert.Equal(start - 0.7f, sewage.SweagePart.position.y, 3);
            Play.Wait(0.04f);
            Assert.True(Play.Active("Sewage/FallPart"));
            Assert.True(Play.Active("Sewage/SweageDropAni"));
            Play.Wait(1.1f);
            Assert.False(Play.Active("Sewage/SweageDropAni"));

            // Once the level is passed, the sewage stops rising.
            Play.Find("Camera").GetComponent<Manager>().IsPass = true;
            Play.Wait(2.1f);
            Assert.Equal(start - 0.7f, sewage.SweagePart.position.y, 3);
        }

        [Fact]
        public void SoundsFollowTheSettingAndLandingsAreThrottled()
        {
            Play.Level("1_1", 100, save => save["sound"] = false);
            // Placing the hero on the timer picks it up, but with sound off its effect stays
            // silent.
            Hero.position = new Vector3(7, -1.5f, 0);
            Play.Wait(0.04f);
            Assert.False(Play.Active("Timer"));
            Assert.False(Playing("PauseEffect"));

            Play.Level("1_1");
            Play.Wait(0.4f);
            // Landing sounds 0.2 s apart: the second is held back, so nothing is playing 0.14 s
            // later.
            SoundPlayer.Instance().Play(SoundPlayer.SOUND.FallDown);
            Play.Wait(0.2f);
            SoundPlayer.Instance().Play(SoundPlayer.SOUND.FallDown);
            Play.Wait(0.14f);
            Assert.False(Playing("FallDown"));
            // After another sound plays, the landing sound plays again at once.
            SoundPlayer.Instance().Play(SoundPlayer.SOUND.Pick);
            SoundPlayer.Instance().Play(SoundPlayer.SOUND.FallDown);
            Assert.True(Playing("FallDown"));
        }

        [Fact]
        public void TheBlowerWindCyclesAndLiftsTheHero()
        {
            Play.Level("1_1");
            // The wind starts about 2 seconds in, with the roller animating, and stops again by
            // about 4.4 s.
            Play.Wait(1.9f);
            Assert.False(Play.Active("Blower/Wind"));
            Play.Wait(0.2f);
            Assert.True(Play.Active("Blower/Wind"));
            Assert.True(Play.Find("Blower/Roll").GetComponent<Animator>().enabled);
            // The hero placed in the wind is lifted above y = -1 within 0.3 seconds.
            Hero.position = new Vector3(12, -2.5f, 0);
            Play.Wait(0.3f);
            Assert.True(Hero.position.y > -1);
            Play.Wait(1.8f);
            Assert.False(Play.Active("Blower/Wind"));
            Assert.False(Play.Find("Blower/Roll").GetComponent<Animator>().enabled);
        }

        [Fact]
        public void TheDropBoxFallsAndRisesAgain()
        {
            Play.Level("1_1");
            // The box starts falling with its sound about a second in.
            Play.Wait(1.1f);
            Assert.True(Playing("DropBox"));
            float lowest = 3;
            // Samples every 0.02 s for 1.2 s to catch the lowest point, since it only touches y =
            // 0 briefly.
            for (int i = 0; i < 60; i++)
            {
                Play.Wait(0.02f);
                lowest = System.Math.Min(lowest, Play.Find("DropBox").transform.position.y);
            }
            Assert.Equal(0, lowest, 2);
            Play.Wait(1);
            Assert.Equal(3, Play.Find("DropBox").transform.position.y, 2);
        }

        [Fact]
        public void TheSpongeRisesStaysAndSinks()
        {
            Play.Level("1_1");
            // The sponge rises with its sound, holds near y = -2.72 until about 4.4 s, then sinks
            // to about -3.27 by 5.2 s.
            Play.Wait(2.2f);
            Assert.True(Playing("SpongeShow"));
            Play.Wait(0.4f);
            Assert.InRange(Play.Find("Sponge").transform.position.y, -2.75f, -2.7f);
            Assert.False(Playing("SpongeShow"));
            Play.Wait(1.8f);
            Assert.InRange(Play.Find("Sponge").transform.position.y, -2.75f, -2.7f);
            Play.Wait(0.8f);
            Assert.InRange(Play.Find("Sponge").transform.position.y, -3.3f, -3.25f);
        }

        [Fact]
        public void TheSunFallsIntoTheSewageAndLowersIt()
        {
            Play.Level("1_1");
            SewageManager sewage = Play.Find("Sewage").GetComponent<SewageManager>();
            float start = sewage.SweagePart.position.y;
            Hero.position = new Vector3(3, -2.5f, 0);
            // A 0.4-second jump from x = 3 hits the sun and turns its gravity on.
            Play.Run("key J down", "wait 0.4", "key J up");
            Assert.Equal(1, Play.Find("Sun").GetComponent<Rigidbody2D>().gravityScale);
            Play.Wait(1);
            // The sun falls into the sewage, is destroyed, plays its sound and lowers the sewage
            // by 1.
            Assert.Null(Play.Find("Sun"));
            Assert.True(Playing("SewageFall"));
            Assert.Equal(start - 1, sewage.SweagePart.position.y, 3);
        }

        [Fact]
        public void TheTimerStopsTheClockAndTheSewage()
        {
            Play.Level("1_1");
            SewageManager sewage = Play.Find("Sewage").GetComponent<SewageManager>();
            float start = sewage.SweagePart.position.y;
            // Placing the hero on the timer takes it and stops the clock and sewage for about 5
            // seconds.
            Hero.position = new Vector3(7, -1.5f, 0);
            Play.Wait(0.04f);
            Assert.Null(Play.Find("Timer"));
            Assert.True(Play.Active("Clock/Stop"));
            Assert.True(Playing("PauseEffect"));
            float angle = Play.Find("Clock/Clock_Sechand").transform.eulerAngles.z;
            Play.Wait(4.9f);
            Assert.Equal(angle, Play.Find("Clock/Clock_Sechand").transform.eulerAngles.z);
            Assert.Equal(start, sewage.SweagePart.position.y, 3);
            Play.Wait(0.2f);
            Assert.False(Play.Active("Clock/Stop"));
            Assert.NotEqual(angle, Play.Find("Clock/Clock_Sechand").transform.eulerAngles.z);
        }

        [Fact]
        public void TheEndShakesAndTheBirdFliesAway()
        {
            Play.Level("1_1");
            // The bird's Show message shakes the end point up to 0.1 and sends the bird flying; it
            // is destroyed about 5 seconds later.
            Play.Run("send Bird Show");
            Play.Wait(0.15f);
            Assert.InRange(Play.Find("EndPoint/End").transform.localPosition.y, 0.01f, 0.1f);
            Play.Wait(0.3f);
            Assert.InRange(Play.Find("EndPoint/End").transform.localPosition.y, 0, 0.09f);
            Assert.True(Play.Find("Bird").transform.position.x > -5);
            Play.Wait(4.7f);
            Assert.Null(Play.Find("Bird"));
        }
    }
}
