// The engine host's part: there are no scene files, so each scene is filled here when it loads,
// with only the objects, tags and Inspector fields that its scripts use (the art is blank).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using com.selredor.salvation.common;
using com.selredor.salvation.input;
using com.selredor.salvation.scene.chapterselectscene;
using com.selredor.salvation.scene.gamescene;
using com.selredor.salvation.scene.gamescene.tools;
using com.selredor.salvation.scene.levelselectscene;
using ChapterSelect = com.selredor.salvation.scene.chapterselectscene;
using GameScene = com.selredor.salvation.scene.gamescene;
using MainScene = com.selredor.salvation.scene.mainscene;
using TitleFilm = com.selredor.salvation.scene.titlefilmscene;

namespace com.selredor.salvation.example
{
    /// <summary>
    /// Fills each scene as it loads: "MainScene", "Chapter Select", "Level Select", the title
    /// films, and every level named in Resources/Levels.xml; any other scene stays empty.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Each call adds another handler, so a second call would fill every scene twice; Boot
        /// calls it once, before the first load.
        /// </summary>
        public static void Install()
        {
            SceneManager.sceneLoaded += (scene, mode) => Fill(scene.name);
        }

        private static void Fill(string name)
        {
            System.Console.WriteLine("Scene loaded: " + name);
            // The checks run in order: the three fixed names, then any name ending in
            // "_Title_Film", and last a search of the Levels text for scene="NAME". For example,
            // "Chapter_1_Title_Film" gets a film and never reaches the level lookup.
            if (name == "MainScene") FillMainScene();
            else if (name == "Chapter Select") FillChapterSelect();
            else if (name == "Level Select") FillLevelSelect();
            else if (name.EndsWith("_Title_Film")) FillTitleFilm(name);
            else if ((Resources.Load("Levels") as TextAsset).text.Contains("scene=\"" + name + "\"")) FillLevel();
        }

        /// <summary>
        /// Builds a camera, a Music object with three looping sources wired into MusicPlayer, the
        /// MainScene manager, and a logo whose sprite is set through Localization.
        /// </summary>
        private static void FillMainScene()
        {
            MakeCamera();
            GameObject music = Make("Music");
            // Each music source gets a 60 s clip of 2,646,000 samples at 44100 Hz, set to loop.
            AudioSource ui = Sound(Make("UIMusic", music), 60, true);
            AudioSource film = Sound(Make("Chapter_1_TitleFilmMusic", music), 60, true);
            AudioSource game = Sound(Make("GameSceneMusic", music), 60, true);
            MusicPlayer player = music.AddComponent<MusicPlayer>();
            player.UIMusic = ui;
            player.Chapter_1_TitleFilmMusic = film;
            player.GameSceneMusic = game;
            Make("Manager").AddComponent<MainScene.Manager>();
            // The logo sits 2 units above the camera's centre, and its image comes from the
            // Localization image entry "Logo".
            GameObject logo = Make("Logo", null, 0, 2);
            logo.AddComponent<SpriteRenderer>();
            Localization localization = logo.AddComponent<Localization>();
            localization.Type = Localization.ObjectType.image;
            localization.Key = "Logo";
        }

        /// <summary>
        /// Builds a UI canvas holding the energy bar, the setting, no-power and tutorial dialogs
        /// and two test buttons, plus two chapters as world objects that canvas buttons follow.
        /// </summary>
        private static void FillChapterSelect()
        {
            MakeCamera();
            // A root UI object made with a RectTransform, so the UI children placed under it sit
            // in rect space.
            GameObject canvas = Make("Canvas", null, 0, 0, true, true);
            canvas.AddComponent<Canvas>();
            GameObject manager = Make("Manager");
            ChapterSelect.Manager scene = manager.AddComponent<ChapterSelect.Manager>();

            // The energy bar sits 300 up. Its five slots start hidden and the WakeUp mark shown,
            // while the Sleep mark and the countdown start hidden.
            GameObject energy = Make("Energy", canvas, 0, 300, true, true);
            EnergyManager energyManager = energy.AddComponent<EnergyManager>();
            energyManager.Energy_1 = Make("Energy_1", energy, 0, 0, false).transform;
            energyManager.Energy_2 = Make("Energy_2", energy, 0, 0, false).transform;
            energyManager.Energy_3 = Make("Energy_3", energy, 0, 0, false).transform;
            energyManager.Energy_4 = Make("Energy_4", energy, 0, 0, false).transform;
            energyManager.Energy_5 = Make("Energy_5", energy, 0, 0, false).transform;
            energyManager.WakeUpState = Make("WakeUp", energy, -100, 0).transform;
            energyManager.SleepState = Make("Sleep", energy, -100, 0, false).transform;
            // The countdown holds a child "Time" that carries a Text.
            GameObject countDown = Make("CountDown", energy, 100, 0, false);
            Make("Time", countDown).AddComponent<Text>();
            energyManager.CountDown = countDown.transform;
            // The ad button keeps both of its marks as children: Available shown and Disavailable
            // hidden.
            GameObject ad = Button("ADBtn", energy, ControlBtn.BTN_TYPE.PlayAD, 200, 0);
            energyManager.PlayAD = ad.transform;
            scene.ADPlayAvailable = Make("Available", ad).transform;
            scene.ADPlayDisavailable = Make("Disavailable", ad, 0, 0, false).transform;

            Button("SettingBtn", canvas, ControlBtn.BTN_TYPE.Setting, 560, 300);
            // The dialog starts hidden, together with everything under it.
            GameObject setting = Make("SettingDialog", canvas, 0, 0, false, true);
            scene.SettingDialog = setting.transform;
            // The Music and Sound toggles sit at x -100 and 100, the same places as their buttons
            // below, and each has On shown and Off hidden.
            foreach (string part in new string[] { "Music", "Sound" })
            {
                GameObject toggle = Make(part, setting, part == "Music" ? -100 : 100, 100);
                Make("On", toggle);
                Make("Off", toggle, 0, 0, false);
            }
            Button("MusicBtn", setting, ControlBtn.BTN_TYPE.Music, -100, 100);
            Button("SoundBtn", setting, ControlBtn.BTN_TYPE.Sound, 100, 100);
            Button("CloseBtn", setting, ControlBtn.BTN_TYPE.CloseSetting, 250, 200);
            Button("FaceBookBtn", setting, ControlBtn.BTN_TYPE.FaceBook, -100, -150);
            Button("TwitterBtn", setting, ControlBtn.BTN_TYPE.Twitter, 0, -150);
            // Of the dialog's buttons, only the Game Center button is handed to the manager.
            scene.GameCenterBtn = Button("GameCenterBtn", setting, ControlBtn.BTN_TYPE.GameCenter, 100, -150).transform;
            // Each label takes its text from the localization key given.
            Label(Make("Team", setting, 0, 50), "Team");
            Label(Make("TeamInfo", setting, 0, 0), "TeamInfo");
            Label(Make("Thanks", setting, 0, -50), "Thanks");
            Label(Make("CopyRight", setting, 0, -100), "CopyRight");

            // Hidden at start, the whole dialog is a single localized label.
            GameObject noPower = Make("NoPowerDialog", canvas, 0, 0, false, true);
            Label(noPower, "NoPower");
            scene.NoPowerDialog = noPower.transform;

            // Of the three tutorial steps, only the first starts shown.
            GameObject tutorial = Make("EnergyTutorial", canvas, 0, 0, false, true);
            EnergyTutorial steps = tutorial.AddComponent<EnergyTutorial>();
            steps.Step_1 = Make("Step_1", tutorial).transform;
            steps.Step_2 = Make("Step_2", tutorial, 0, 0, false).transform;
            steps.Step_3 = Make("Step_3", tutorial, 0, 0, false).transform;
            scene.EnergyTutorial = tutorial.transform;

            Button("TestAddEnergyBtn", canvas, ControlBtn.BTN_TYPE.TestAddEnergy, -560, -300);
            Button("TestUnlockBtn", canvas, ControlBtn.BTN_TYPE.TestUnlock, -400, -300);

            // Chapter "1" sits at world x -4 and "2" at x 4. Each gets a button on the canvas
            // whose UpdatePosition follows that world object through the canvas.
            foreach (string id in new string[] { "1", "2" })
            {
                GameObject world = Make(id, null, id == "1" ? -4 : 4, 0);
                Chapter chapter = Make("Chapter", world).AddComponent<Chapter>();
                chapter.ChaperID = id;
                // The Normal and Press images start hidden, and the Lock starts shown.
                chapter.ButtonImageNormal = Make("Normal", chapter.gameObject, 0, 0, false).transform;
                chapter.ButtonImagePress = Make("Press", chapter.gameObject, 0, 0, false).transform;
                chapter.Lock = Make("Lock", chapter.gameObject).transform;
                GameObject button = Button("ChapterBtn" + id, canvas, ControlBtn.BTN_TYPE.SelectChapter, 0, 0);
                UpdatePosition position = button.AddComponent<UpdatePosition>();
                position.canvas = canvas.GetComponent<Canvas>();
                position.Target = world.transform;
            }
        }

        /// <summary>
        /// Builds three level buttons at x -300, 0 and 300, each with a shown Lock child; for
        /// example, i = 2 gives "Level3" at x 300 with Index 2.
        /// </summary>
        private static void FillLevelSelect()
        {
            MakeCamera();
            GameObject canvas = Make("Canvas", null, 0, 0, true, true);
            for (int i = 0; i < 3; i++)
            {
                GameObject button = Make("Level" + (i + 1), canvas, -300 + 300 * i, 0, true, true);
                LevelBtn level = button.AddComponent<LevelBtn>();
                level.Index = i;
                level.Lock = Make("Lock", button).transform;
            }
        }

        /// <summary>
        /// Only "Chapter_1_Title_Film" gets title-film music, and any other film name gets
        /// MUSIC.Null; every film gets a FilmLength of 3.
        /// </summary>
        private static void FillTitleFilm(string name)
        {
            TitleFilm.Manager film = Make("Manager").AddComponent<TitleFilm.Manager>();
            film.Music = name == "Chapter_1_Title_Film" ? MusicPlayer.MUSIC.Chapter_1_TitleFilmMusic : MusicPlayer.MUSIC.Null;
            film.FilmLength = 3;
        }

        /// <summary>
        /// One layout for every level: ground with a step, the hero, one of each tool, a clock, a
        /// bird, the target, the sewage with the end, the sounds and the pause mask.
        /// </summary>
        private static void FillLevel()
        {
            // The camera carries the level manager, so the manager's transform is the camera's
            // transform.
            GameObject camera = MakeCamera();
            GameScene.Manager manager = camera.AddComponent<GameScene.Manager>();
            manager.Bg = Make("Bg").transform;
            // The ground is 40 wide and 2 high, centred at (10, -4), so it spans x -10 to 30 and
            // its top lies at y -3.
            Box(Make("Ground", null, 10, -4), 40, 2, false);
            // The step is 4 by 1 at (6, -2.5), so it spans x 4 to 8 and rests on the ground with
            // its top at y -2, where both camera move points at (6, -2) sit.
            Box(Make("Step", null, 6, -2.5f), 4, 1, false);
            manager.StartFollowPoint = Make("StartFollowPoint", null, -2, 0).transform;
            manager.EndFollowPoint = Make("EndFollowPoint", null, 20, 0).transform;
            manager.CamMoveUpPoint = Make("CamMoveUpPoint", null, 6, -2).transform;
            manager.CamMoveDownPoint = Make("CamMoveDownPoint", null, 6, -2).transform;
            manager.MoveUpDistance = 3;

            // The hero's 1 by 1 box, centred at y -2.5, has its bottom at y -3, exactly the
            // ground's top. WaterdropMan's test (collider top at most the hero's bottom + 0.01)
            // therefore counts the ground on first contact.
            GameObject hero = Make("WaterdropMan", null, -6, -2.5f);
            hero.AddComponent<Rigidbody2D>();
            Box(hero, 1, 1, false);
            hero.AddComponent<CharacterControl>();
            hero.AddComponent<WaterdropMan>();
            // KeyInput writes the key state into the CharacterControl that WaterdropMan reads each
            // physics step.
            hero.AddComponent<KeyInput>();
            manager.WaterMan = hero.transform;

            // The blower has a 1 by 0.5 trigger. Its hidden Wind child sits 1.75 up with a 1.5 by
            // 3 trigger, and its Roll child has an Animator left disabled.
            GameObject blower = Make("Blower", null, 12, -3.75f);
            Box(blower, 1, 0.5f, true);
            Blower blow = blower.AddComponent<Blower>();
            blow.Wind = Make("Wind", blower, 0, 1.75f, false).transform;
            Box(blow.Wind.gameObject, 1.5f, 3, true);
            blow.Roll = Make("Roll", blower).transform;
            blow.Roll.gameObject.AddComponent<Animator>().enabled = false;

            // The drop box hangs at (-8, 3) with a solid box. Its target is 3 units below, and
            // both its delay and its drop time are 1.
            GameObject dropBox = Make("DropBox", null, -8, 3);
            Box(dropBox, 1, 1, false);
            DropBox drop = dropBox.AddComponent<DropBox>();
            drop.Target = Make("DropBoxTarget", null, -8, 0).transform;
            drop.Delay = 1;
            drop.DropTime = 1;

            // The sponge's 1 by 0.5 trigger, centred at y -3.25, spans y -3.5 to -3 and lies flush
            // on the ground's top.
            GameObject sponge = Make("Sponge", null, -9, -3.25f);
            Box(sponge, 1, 0.5f, true);
            sponge.AddComponent<Sponge>();

            GameObject sunObject = Make("Sun", null, 3, 0);
            // A gravity scale of 0 means gravity does not pull the sun from (3, 0); its box starts
            // solid, and its DropDistance is 1.
            sunObject.AddComponent<Rigidbody2D>().gravityScale = 0;
            Box(sunObject, 1, 1, false);
            Sun sun = sunObject.AddComponent<Sun>();
            sun.DropDistance = 1;

            // The timer's 0.5 trigger at (7, -1.5) floats half a unit above the step's top.
            GameObject timer = Make("Timer", null, 7, -1.5f);
            Box(timer, 0.5f, 0.5f, true);
            timer.AddComponent<Timer>();
            // All five tools go to the manager in this order.
            manager.Tools = new List<Transform> { blower.transform, dropBox.transform, sponge.transform, sunObject.transform, timer.transform };

            GameObject clock = Make("Clock", null, -3, 3);
            clock.tag = "Clock";
            // The second hand and the hidden Stop mark must share this parent, since SecondHand
            // finds Stop through transform.parent when a pause ends.
            Make("Clock_Sechand", clock).AddComponent<SecondHand>();
            Make("Stop", clock, 0, 0, false);

            GameObject bird = Make("Bird", null, -5, 3);
            // The bird starts at (-5, 3), flies at speed 2 and has its target at (5, 4).
            Bird fly = bird.AddComponent<Bird>();
            fly.FlyVelocity = 2;
            fly.Target = Make("BirdTarget", null, 5, 4).transform;

            manager.TargetObj = Make("Target", null, 10, -2).transform;
            manager.TargetObj.gameObject.AddComponent<SpriteRenderer>();

            // EndPoint at (22, -2) holds End, tagged "End" with a 1 by 3 trigger; the hero
            // entering it sets the manager's IsPass.
            GameObject endPoint = Make("EndPoint", null, 22, -2);
            GameObject end = Make("End", endPoint);
            end.tag = "End";
            Box(end, 1, 3, true);
            end.AddComponent<TheEnd>();

            GameObject sewage = Make("Sewage");
            SewageManager sewageManager = sewage.AddComponent<SewageManager>();
            // The sewage body, tagged "Sewage", is a 40 by 4 trigger centred at (20, -2), spanning
            // x 0 to 40 and y -4 to 0. Its SewageTop child, 2 up, sits on the top edge at y 0.
            GameObject water = Make("SweagePart", sewage, 20, -2);
            water.tag = "Sewage";
            Box(water, 40, 4, true);
            // The part points back to the Sewage root, which holds the SewageManager.
            water.AddComponent<Sweage>().Manager = sewage.transform;
            sewageManager.SweagePart = water.transform;
            sewageManager.SewageTop = Make("SewageTop", water, 0, 2).transform;
            sewageManager.OutTop = Make("OutTop", sewage, 1, 0.25f).transform;
            sewageManager.FallPart = Make("FallPart", sewage, 1, 1).transform;
            sewageManager.Bubbles = Make("Bubbles", sewage, 1, 0.25f, false).transform;
            GameObject dropAnimation = Make("SweageDropAni", sewage, 20, 0, false);
            dropAnimation.AddComponent<Animator>();
            sewageManager.SweageDropAni = dropAnimation.transform;
            // The sewage manager also gets the end point and the camera, and the sun gets the
            // sewage root below.
            sewageManager.End = endPoint.transform;
            sewageManager.Cam = camera.transform;
            manager.Sewage = sewage.transform;
            sun.Sewage = sewage.transform;

            // Builds twelve one-shot sounds with clips of the given lengths; for example, Wave at
            // 2 s is 88,200 samples.
            GameObject sounds = Make("SoundPlayer");
            SoundPlayer player = sounds.AddComponent<SoundPlayer>();
            player.FallDown = Sound(Make("FallDown", sounds), 0.3f, false);
            player.Pick = Sound(Make("Pick", sounds), 0.5f, false);
            player.SewageFall = Sound(Make("SewageFall", sounds), 1, false);
            player.PauseEffect = Sound(Make("PauseEffect", sounds), 1, false);
            player.SpongeShow = Sound(Make("SpongeShow", sounds), 0.5f, false);
            player.Wave = Sound(Make("Wave", sounds), 2, false);
            player.Win = Sound(Make("Win", sounds), 2, false);
            player.LostGravity = Sound(Make("LostGravity", sounds), 1, false);
            player.GetTarget = Sound(Make("GetTarget", sounds), 1, false);
            player.Dead = Sound(Make("Dead", sounds), 1, false);
            player.DontGetTarget = Sound(Make("DontGetTarget", sounds), 1, false);
            player.DropBox = Sound(Make("DropBox", sounds), 1, false);

            // The pause mask and the resume button start hidden as root objects.
            manager.Mesk = Make("Mesk", null, 0, 0, false).transform;
            manager.ResumeBtn = Make("ResumeBtn", null, 0, 0, false).transform;
        }

        /// <summary>
        /// At z -10 the camera looks along +z at objects that Make places at z 0. The MainCamera
        /// tag is what Camera.main looks for.
        /// </summary>
        private static GameObject MakeCamera()
        {
            GameObject camera = Make("Camera", null, 0, 0);
            camera.transform.localPosition = new Vector3(0, 0, -10);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            return camera;
        }

        /// <summary>
        /// A new object under the parent (a root when null) at that local place.
        /// </summary>
        private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, bool isUI = false)
        {
            // A UI object gets a RectTransform when it is created, which the children of a canvas
            // need.
            GameObject go = isUI ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            // The parent is set first, then the local place, so x and y are relative to the
            // parent; a null parent leaves a root at world (x, y, 0).
            if (parent != null) go.transform.SetParent(parent.transform);
            go.transform.localPosition = new Vector3(x, y, 0);
            // The active flag is set last; an inactive parent also hides its children, whatever
            // their own flags say.
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Makes a UI button with a 0.2 s click clip of 8,820 samples and the given ControlBtn
        /// type.
        /// </summary>
        private static GameObject Button(string name, GameObject parent, ControlBtn.BTN_TYPE type, float x, float y)
        {
            GameObject button = Make(name, parent, x, y, true, true);
            Sound(button, 0.2f, false);
            button.AddComponent<ControlBtn>().BtnType = type;
            return button;
        }

        private static AudioSource Sound(GameObject go, float length, bool loop)
        {
            AudioSource source = go.AddComponent<AudioSource>();
            // Creates a mono clip at 44100 Hz of length × 44100 samples, named after the object;
            // no sample data is written into it.
            source.clip = AudioClip.Create(go.name, (int)(length * 44100), 1, 44100, false);
            source.loop = loop;
            return source;
        }

        /// <summary>
        /// Adds a Text and a Localization of text type that fills it from the key.
        /// </summary>
        private static void Label(GameObject go, string key)
        {
            go.AddComponent<Text>();
            Localization localization = go.AddComponent<Localization>();
            localization.Type = Localization.ObjectType.text;
            localization.Key = key;
        }

        /// <summary>
        /// The box is centred on the object; a trigger reports overlaps without blocking movement.
        /// </summary>
        private static void Box(GameObject go, float width, float height, bool isTrigger)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = isTrigger;
        }
    }
}
