/*
 * Checks start-up and shared services: the first save and its uuid, localized texts, fonts and
 * logo, language selection, music that carries across scenes and follows its setting, and the save
 * file's round trip. BootSave is the save as the game's first start wrote it, before any test
 * reset it. The other tests set a known save with Play.Reset, then read singletons and scene
 * objects.
 */
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using com.selredor.salvation.common;
using com.selredor.salvation.utils;
using com.selredor.utils;

namespace com.selredor.salvation.tests
{
    /// <summary>
    /// The start, the texts and languages, the music and the save file.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void StartMakesTheSaveWithAUuidKeptAfterwards()
        {
            JsonData boot = JsonMapper.ToObject(Play.BootSave);
            // The first start writes a uuid of five lowercase hex characters and full stamina.
            Assert.Matches("^[0-9a-f]{5}$", boot["uuid"].ToString());
            Assert.Equal(100, (int)boot["power"]);
            Assert.True(LevelManager.Instance().GetChapterByChapterID("2") != null);

            Play.Reset("MainScene");
            // GameInit on an existing save keeps its uuid rather than writing a new one.
            GlobalManager.Instance().GameInit();
            Assert.Equal("abcde", Play.Save["uuid"].ToString());
            // Md5 returns the 32-character lowercase hex digest.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", StringUtil.Md5("abc"));
        }

        [Fact]
        public void TextsAndTheLogoAreLocalized()
        {
            Play.Reset("MainScene");
            // Under English, the logo is the en sprite.
            Assert.Equal("logo_en", Play.Find("Logo").GetComponent<SpriteRenderer>().sprite.name);

            Play.Reset("Chapter Select");
            Play.Run("send Canvas/SettingBtn OnClick", "wait 0.04");
            Text info = Play.Find("Canvas/SettingDialog/TeamInfo").GetComponent<Text>();
            Assert.Equal("A small team of three\r\nmaking little games, one drop at a time.", info.text);
            // The team info text is replaced with English, and its font stays unset.
            Assert.Null(info.font);

            Play.Reset("Chapter Select", 0);
            Play.Run("send Canvas/ChapterBtn1 OnPress", "send Canvas/ChapterBtn1 OnPressUp", "wait 0.04");
            Text noPower = Play.Find("Canvas/NoPowerDialog").GetComponent<Text>();
            // The no-power dialog gets a language-specific font and size.
            Assert.Equal("segoe print", noPower.font.name);
            Assert.Equal(26, noPower.fontSize);
        }

        [Fact]
        public void LanguagesPickTheirColumn()
        {
            try
            {
                // Traditional Chinese falls back to the zh_CN column, and an unknown language
                // falls back to en_US.
                LocalizationUtil.Instance().Init(SystemLanguage.ChineseTraditional);
                Assert.Equal("zh_CN", LocalizationUtil.Instance().GetSystemLanuage());
                Assert.Equal("Images/logo_zh", LocalizationUtil.Instance().GetText("Logo"));
                LocalizationUtil.Instance().Init(SystemLanguage.Unknown);
                Assert.Equal("en_US", LocalizationUtil.Instance().GetSystemLanuage());
                Assert.Equal("Images/logo_en", LocalizationUtil.Instance().GetText("Logo"));
            }
            finally
            {
                // Restores English because the localization singleton is shared with every later
                // test.
                LocalizationUtil.Instance().Init(SystemLanguage.English);
            }
        }

        [Fact]
        public void MusicCarriesAcrossScenesAndFollowsItsSetting()
        {
            Play.Reset("MainScene");
            MusicPlayer player = MusicPlayer.Instance;
            // MainScene's manager click goes to chapter select; the music player survives the load
            // as the same instance.
            Play.Run("send Manager OnClick", "wait 0.06");
            Assert.Equal("Chapter Select", Play.Scene);
            Assert.Same(player, MusicPlayer.Instance);
            Assert.True(player.UIMusic.isPlaying);

            Play.Run("send Canvas/SettingBtn OnClick", "send Canvas/SettingDialog/MusicBtn OnClick");
            // Turning music off stops it at once and saves the setting, and the level's music then
            // stays silent too.
            Assert.False(player.UIMusic.isPlaying);
            Assert.False((bool)Play.Save["music"]);
            Assert.True(Play.Active("Canvas/SettingDialog/Music/Off"));
            Play.Level("1_1");
            Assert.False(player.GameSceneMusic.isPlaying);

            Play.Reset("Chapter Select", 100, save => save["music"] = false);
            Play.Run("send Canvas/SettingBtn OnClick", "send Canvas/SettingDialog/MusicBtn OnClick");
            Assert.True(player.UIMusic.isPlaying);
            Play.Level("1_1");
            // With music on, a level swaps the UI music for the game music.
            Assert.True(player.GameSceneMusic.isPlaying);
            Assert.False(player.UIMusic.isPlaying);
        }

        [Fact]
        public void SaveRoundTripsAndInitKeepsAnExistingSave()
        {
            Play.Reset("MainScene", 100, save => save["unlock"][0]["getTarget"].Add("2"));
            // Init on an existing save leaves it as it was, keeping the uuid and the edited
            // targets.
            SaveFileUtil.Instance().Init();
            JsonData save = Play.Save;
            Assert.Equal("abcde", save["uuid"].ToString());
            Assert.Equal("2", save["unlock"][0]["getTarget"][0].ToString());
            save["sound"] = false;
            SaveFileUtil.Instance().Save(save);
            Assert.False((bool)Play.Save["sound"]);
        }
    }
}
