/*
 * Drives the chapter select and level select scenes through the shared Play harness and checks
 * what they show, save and charge. Each test starts from Play.Reset, which rewrites the save with
 * a chosen stamina and edits and loads the scene. It then presses, clicks or touches objects
 * through "send" and "touch" commands and waits so frames and scene loads can run. Because the
 * game lives for the whole run, singletons such as EnergySystem and GlobalManager carry over
 * between tests, so a test sets what it needs before Reset.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using com.selredor.salvation.common;
using ChapterSelect = com.selredor.salvation.scene.chapterselectscene;

namespace com.selredor.salvation.tests
{
    /// <summary>
    /// Chapter select, its dialogs and buttons, the stamina meter, the title film and level select.
    /// </summary>
    public class ChapterSelectTests
    {
        [Fact]
        public void LockedChaptersStayShutAndChapterOneShowsItsFilmOnce()
        {
            // Default stamina is 100, which the meter treats as full, so only the film and the
            // lock are under test here.
            Play.Reset("Chapter Select");
            Assert.True(Play.Active("1/Chapter/Normal"));
            Assert.True(Play.Active("2/Chapter/Lock"));
            // Pressing and releasing the locked chapter, then waiting a second, leaves the scene
            // unchanged, so a lock blocks entry.
            Play.Run("send Canvas/ChapterBtn2 OnPress", "send Canvas/ChapterBtn2 OnPressUp", "wait 1");
            Assert.Equal("Chapter Select", Play.Scene);

            Play.Run("send Canvas/ChapterBtn1 OnPress");
            // The pressed sprite shows between OnPress and OnPressUp.
            Assert.True(Play.Active("1/Chapter/Press"));
            Play.Run("send Canvas/ChapterBtn1 OnPressUp", "wait 1");
            Assert.Equal("Chapter_1_Title_Film", Play.Scene);
            Assert.True(MusicPlayer.Instance.Chapter_1_TitleFilmMusic.isPlaying);
            // The film scene lasts between 2.8 and 3.1 seconds before it moves on to level select.
            Play.Wait(2.8f);
            Assert.Equal("Chapter_1_Title_Film", Play.Scene);
            Play.Wait(0.3f);
            Assert.Equal("Level Select", Play.Scene);
            // Watching the film marks the first chapter's unlock entry with isShowFilm, and that
            // flag is written to the save.
            Assert.True((bool)Play.Save["unlock"][0]["isShowFilm"]);

            // Load, not Reset, keeps the save with isShowFilm set, so the second entry skips the
            // film and goes straight to level select.
            Play.Load("Chapter Select");
            Play.Run("send Canvas/ChapterBtn1 OnPress", "send Canvas/ChapterBtn1 OnPressUp", "wait 1");
            Assert.Equal("Level Select", Play.Scene);
        }

        [Fact]
        public void AnEmptyMeterShowsTheNoPowerDialogUntilATouch()
        {
            // With stamina 0, entering even an unlocked chapter is refused and the no-power dialog
            // opens instead.
            Play.Reset("Chapter Select", 0);
            Play.Run("send Canvas/ChapterBtn1 OnPress", "send Canvas/ChapterBtn1 OnPressUp", "wait 1");
            Assert.Equal("Chapter Select", Play.Scene);
            Assert.True(Play.Active("Canvas/NoPowerDialog"));
            // A touch of about one frame (0.04 s) is enough to close the dialog.
            Play.Run("touch 1", "wait 0.04");
            Assert.False(Play.Active("Canvas/NoPowerDialog"));
            // Releases the touch so it doesn't stay held in the shared game for later tests.
            Play.Run("touch 0");
        }

        [Fact]
        public void SettingDialogShowsAndSavesTheSoundAndCloses()
        {
            // The edit runs before the save is written, so the scene starts with sound off.
            Play.Reset("Chapter Select", 100, save => save["sound"] = false);
            Play.Run("send Canvas/SettingBtn OnClick");
            Assert.True(Play.Active("Canvas/SettingDialog/Music/On"));
            Assert.True(Play.Active("Canvas/SettingDialog/Sound/Off"));
            // With sound off, the settings button makes no sound on click.
            Assert.False(Play.Find("Canvas/SettingBtn").GetComponent<AudioSource>().isPlaying);

            Play.Run("send Canvas/SettingDialog/SoundBtn OnClick");
            // Toggling sound writes the new value to the save at once, not only when the dialog
            // closes.
            Assert.True((bool)Play.Save["sound"]);
            Assert.True(Play.Active("Canvas/SettingDialog/Sound/On"));
            Play.Run("send Canvas/SettingDialog/CloseBtn OnClick");
            // Sound is on now, so the close button plays its click.
            Assert.True(Play.Find("Canvas/SettingDialog/CloseBtn").GetComponent<AudioSource>().isPlaying);
            Assert.False(Play.Active("Canvas/SettingDialog"));
        }

        [Fact]
        public void LinksOpenAndTheHiddenGameCenterButtonShowsAchievements()
        {
            Play.Reset("Chapter Select");
            Play.Run("send Canvas/SettingBtn OnClick");
            // The hidden button starts inactive; activating it by hand below is the only way to
            // reach its click handler.
            Assert.False(Play.Active("Canvas/SettingDialog/GameCenterBtn"));
            // Output captures the console while the click runs, which is where each link's OpenURL
            // shows up.
            Assert.Contains("OpenURL: https://www.facebook.com/examplegamestudio", Play.Output("send Canvas/SettingDialog/FaceBookBtn OnClick"));
            Assert.Contains("OpenURL: https://twitter.com/ExampleGameStudio", Play.Output("send Canvas/SettingDialog/TwitterBtn OnClick"));
            Play.Find("Canvas/SettingDialog/GameCenterBtn").SetActive(true);
            Assert.Contains("Social: achievements UI", Play.Output("send Canvas/SettingDialog/GameCenterBtn OnClick"));
        }

        [Fact]
        public void TheMeterShowsItsBarsCountsDownAndRefills()
        {
            // Stamina 4 shows four bars and the sleep icon, because Reset sets a refill time an
            // hour ahead.
            Play.Reset("Chapter Select", 4);
            Assert.True(Play.Active("Canvas/Energy/Energy_4"));
            Assert.False(Play.Active("Canvas/Energy/Energy_5"));
            Assert.True(Play.Active("Canvas/Energy/Sleep"));
            // Sets the refill 125 seconds ahead; one second later the countdown reads 0:2:4 or
            // 0:2:5, hours, minutes and seconds with no zero padding.
            EnergySystem.Instance().NextReplenishTime = Play.Now + 125;
            Play.Wait(1.1f);
            Assert.Matches("^0:2:[45]$", Play.Find("Canvas/Energy/CountDown/Time").GetComponent<Text>().text);

            // A refill time already past refills on the next update: 4 plus one point reaches the
            // top, stored as 100.
            EnergySystem.Instance().NextReplenishTime = Play.Now - 1;
            Play.Wait(1.1f);
            Assert.Equal(100, EnergySystem.Instance().Energy);
            // A full meter shows the fifth bar, hides the countdown and switches to the wake-up
            // icon.
            Assert.True(Play.Active("Canvas/Energy/Energy_5"));
            Assert.False(Play.Active("Canvas/Energy/Energy_4"));
            Assert.False(Play.Active("Canvas/Energy/CountDown"));
            Assert.True(Play.Active("Canvas/Energy/WakeUp"));
            Assert.Equal(100, (int)Play.Save["power"]);
        }

        [Fact]
        public void RegainingFocusAddsThePointsEarnedMeanwhile()
        {
            // The saved refill time is 5000 seconds ago, with an interval of 3600. The first point
            // lands at -5000 and the second at -1400, so stamina goes from 2 to 4. The next refill
            // then falls 2200 seconds ahead.
            Play.Reset("Chapter Select", 2, save => save["replenishTime"] = (int)(Play.Now - 5000));
            // Regaining focus triggers the catch-up; the short wait gives the meter a frame to
            // redraw.
            Play.Run("focus on", "wait 0.04");
            Assert.Equal(4, EnergySystem.Instance().Energy);
            Assert.True(Play.Active("Canvas/Energy/Energy_4"));
            // The range allows for the seconds that pass between saving and checking.
            Assert.InRange(EnergySystem.Instance().NextReplenishTime - Play.Now, 2195, 2201);
        }

        [Fact]
        public void AWatchedAdGrantsAPoint()
        {
            Play.Reset("Chapter Select", 3);
            // A click on the ad button grants one point, saves it and logs an analytics event, all
            // within one frame.
            string output = Play.Output("send Canvas/Energy/ADBtn OnClick", "wait 0.04");
            Assert.Equal(4, EnergySystem.Instance().Energy);
            Assert.Equal(4, (int)Play.Save["power"]);
            Assert.Contains("Umeng: Event SupplementPower_AD", output);
            Assert.True(Play.Active("Canvas/Energy/ADBtn/Available"));

            // At full stamina the ad button is hidden.
            Play.Reset("Chapter Select");
            Assert.False(Play.Active("Canvas/Energy/ADBtn"));
        }

        [Fact]
        public void CuttingDownMovesTheRefillThirtySecondsEarlier()
        {
            Play.Reset("Chapter Select", 4);
            // Reset has just set this value, an hour ahead.
            double next = EnergySystem.Instance().NextReplenishTime;
            // The manager's UpdateCountDown message moves the refill 30 seconds earlier and saves
            // it, truncated to whole seconds.
            Play.Run("send Manager UpdateCountDown");
            Assert.Equal(next - 30, EnergySystem.Instance().NextReplenishTime);
            Assert.Equal((int)(next - 30), (int)Play.Save["replenishTime"]);
        }

        [Fact]
        public void TheTutorialStepsThroughOnceWhenTheMeterIsNotFull()
        {
            // At full stamina the tutorial is never shown.
            Play.Reset("Chapter Select");
            Assert.False(Play.Active("Canvas/EnergyTutorial"));
            Play.Reset("Chapter Select", 4);
            Assert.True(Play.Active("Canvas/EnergyTutorial/Step_1"));
            // Each click advances one step and hides the previous one; the third click closes it.
            Play.Run("send Canvas/EnergyTutorial OnClick");
            Assert.True(Play.Active("Canvas/EnergyTutorial/Step_2"));
            Play.Run("send Canvas/EnergyTutorial OnClick");
            Assert.True(Play.Active("Canvas/EnergyTutorial/Step_3"));
            Assert.False(Play.Active("Canvas/EnergyTutorial/Step_2"));
            Play.Run("send Canvas/EnergyTutorial OnClick");
            Assert.False(Play.Active("Canvas/EnergyTutorial"));
            // Finishing the tutorial saves isShowTutorial, and a reload then keeps it hidden.
            Assert.True((bool)Play.Save["isShowTutorial"]);
            Play.Load("Chapter Select");
            Assert.False(Play.Active("Canvas/EnergyTutorial"));
        }

        [Fact]
        public void TestButtonsAddAPointAndUnlockChapterTwoOnce()
        {
            Play.Reset("Chapter Select", 3);
            // The test button adds one point: 3 becomes 4.
            Play.Run("send Canvas/TestAddEnergyBtn OnClick");
            Assert.Equal(4, EnergySystem.Instance().Energy);
            // The unlock button opens chapter 2 in the same frame's update, shown after a short
            // wait.
            Play.Run("send Canvas/TestUnlockBtn OnClick", "wait 0.04");
            Assert.True(Play.Active("2/Chapter/Normal"));
            Assert.False(Play.Active("2/Chapter/Lock"));
            // A second unlock adds nothing. The save still holds two chapters, and chapter 2
            // starts with level 2_1.
            Play.Run("send Canvas/TestUnlockBtn OnClick", "wait 0.04");
            JsonData unlock = Play.Save["unlock"];
            Assert.Equal(2, unlock.Count);
            Assert.Equal("2_1", unlock[1]["sub"][0].ToString());
        }

        [Fact]
        public void LevelSelectEntersUnlockedLevelsForOnePoint()
        {
            // Level select reads CurrentChapterID as it loads, so it must be set before Reset.
            GlobalManager.Instance().CurrentChapterID = "2";
            // The edit adds a chapter 2 entry with only 2_1 unlocked; with it, no third level
            // button is active.
            Play.Reset("Level Select", 100, save => save["unlock"].Add(JsonMapper.ToObject("{\"name\":\"2\",\"sub\":[\"2_1\"],\"isShowFilm\":true,\"targetCount\":10,\"getTarget\":[]}")));
            Assert.False(Play.Active("Canvas/Level3"));

            GlobalManager.Instance().CurrentChapterID = "1";
            Play.Reset("Level Select");
            Assert.False(Play.Active("Canvas/Level1/Lock"));
            Assert.True(Play.Active("Canvas/Level2/Lock"));
            // A locked level neither loads nor costs stamina.
            Play.Run("send Canvas/Level2 OnClick", "wait 0.04");
            Assert.Equal("Level Select", Play.Scene);
            Assert.Equal(100, EnergySystem.Instance().Energy);

            Play.Run("send Canvas/Level1 OnClick", "wait 0.04");
            // Entering a level records its ID and costs one point: full (100) drops to 4.
            Assert.Equal("Level_1_1", Play.Scene);
            Assert.Equal("1_1", GlobalManager.Instance().CurrentLevelID);
            Assert.Equal(4, EnergySystem.Instance().Energy);

            // With stamina 0, even the unlocked level can't be entered.
            Play.Reset("Level Select", 0);
            Play.Run("send Canvas/Level1 OnClick", "wait 0.04");
            Assert.Equal("Level Select", Play.Scene);
        }
    }
}
