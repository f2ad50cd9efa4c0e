// The host's part of the scene: lays out in code what the editor would have, with blank art and
// sound (names only), and wires the buttons and sliders as the inspector would.
using System;
using System.Collections.Generic;
using System.Linq;
using AlteRix.ShapeShift;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Make places plain objects in the world, while Ui and its Image, Text, Button and Slider helpers
/// make screen elements under a parent.
/// </summary>
static class Scene
{
    /// <summary>
    /// Left and Right are the lane x positions, and PathLength is each path's z scale. The player
    /// starts in the Left lane.
    /// </summary>
    const float Left = -0.83f, Right = 0.83f, PathLength = 40f;

    /// <summary>
    /// Builds the whole scene; returns the canvas that holds the screens.
    /// </summary>
    public static Transform Build()
    {
        // Every manager shares one GameManager object, and each of the shown classes stores itself
        // in its static instance field in Awake.
        var manager = new GameObject("GameManager");
        var game = manager.AddComponent<GameHandler>();
        var data = manager.AddComponent<GameDataManager>();
        var sound = manager.AddComponent<SoundManager>();
        // Both AudioSources sit on the same object; SoundManager keeps them apart only through
        // these two fields, one for music and one for effects.
        sound.musicSource = manager.AddComponent<AudioSource>();
        sound.sfxSource = manager.AddComponent<AudioSource>();
        sound.menuMusic = new AudioClip { name = "MenuMusic" };
        sound.pathChangeClip = new AudioClip { name = "PathChange" };
        sound.shapeShiftClip = new AudioClip { name = "ShapeShift" };
        sound.multiplierIncreaseClip = new AudioClip { name = "MultiplierIncrease" };
        var ui = manager.AddComponent<UIManager>();
        manager.AddComponent<UnityAdController>();
        manager.AddComponent<InputHandler>();
        var level = manager.AddComponent<LevelHandler>();

        // ObjectHandler's Awake records this spot as startPosition. OnGameStart moves the player
        // back to it, and the distance score counts z from it.
        var player = Make("Player", null, new Vector3(Left, 0f, 0f));
        // The player's collider is what lets OnTriggerEnter and OnTriggerExit meet the gate
        // colliders in the patterns.
        player.AddComponent<BoxCollider>();
        var shape = player.AddComponent<ObjectHandler>();
        shape.cube = Make("Cube", player.transform, Vector3.zero);
        shape.sphere = Make("Sphere", player.transform, Vector3.zero);
        // The sphere starts hidden to match the starting Square, as OnGameStart's
        // ChangeObject(true) does again on each run.
        shape.sphere.SetActive(false);
        game.playerObject = player;

        BuildTrack(level);
        return BuildScreens(game, data, ui);
    }

    static void BuildTrack(LevelHandler level)
    {
        for (int i = 0; i < 3; i++)
        {
            // Paths overlap by 0.8, as LevelHandler moves a passed path 3 lengths less 2.4 ahead.
            var path = Make("Path " + (i + 1), null, new Vector3(0f, 0f, i * (PathLength - 0.8f)));
            path.transform.localScale = new Vector3(3f, 1f, PathLength);
            var manager = path.AddComponent<PathManager>();
            // Patterns are laid at this point, at the path's own origin.
            manager.creationPoint = Make("CreationPoint", path.transform, Vector3.zero).transform;
            // Each path gets three rings, 2 up and at local z 10, 20 and 30;
            // PathManager.ActivateRandomRings switches each one on or off.
            manager.rings = Enumerable.Range(1, 3).Select(r => Make("Ring", path.transform, new Vector3(0f, 2f, r * 10f))).ToArray();
            var glow = Make("FadeGlow", path.transform, Vector3.zero);
            glow.AddComponent<MeshRenderer>();
            var fade = glow.AddComponent<MovePlatformGlow>();
            fade.effectType = MovePlatformGlow.TypeofEffect.fadeinfadeoutinPlatform;
            fade.color = new[] { new Color(0f, 1f, 1f), new Color(1f, 0f, 1f), new Color(1f, 1f, 0f) };
            fade.changeColourTime = 1f;
            level.AvailablePaths.Add(path.transform);
        }
        // There is one stored position for each path, three here.
        level.pathsPosition = new Vector3[level.AvailablePaths.Count];
        level.levelindex = 1;

        // While this holder is off, every pattern under it is inactive in the hierarchy, so none
        // of them plays until it is moved out.
        var holder = Make("Patterns", null, Vector3.zero);
        holder.SetActive(false);
        // Each item becomes a box collider named after its gate. ObjectHandler matches the names:
        // a name starting with "Square" or "Circle" is a gate, so "Circle (1)" still counts;
        // "Electric Ray" hits the player, and "Miss" only shows the miss effect.
        Transform Pattern(string name, bool glow, params (string gate, float x, float z)[] items)
        {
            var pattern = Make(name, holder.transform, Vector3.zero);
            foreach (var (gate, x, z) in items)
            {
                var box = Make(gate, pattern.transform, new Vector3(x, 0f, z)).AddComponent<BoxCollider>();
                // A gate 1.2 wide centred on a lane does not reach the other lane. The left one
                // spans -1.43 to -0.23, short of 0.83. TutorialFinished is 3 wide at x 0, so it
                // spans both lanes.
                box.size = new Vector3(gate == "TutorialFinished" ? 3f : 1.2f, 1f, 1f);
            }
            // Only the easy patterns get a glow that moves along the platform.
            if (glow)
            {
                var moveObject = Make("MoveGlow", pattern.transform, Vector3.zero);
                moveObject.AddComponent<MeshRenderer>();
                var move = moveObject.AddComponent<MovePlatformGlow>();
                move.effectType = MovePlatformGlow.TypeofEffect.moveAlongPlatform;
                move.speed = 0.2f;
            }
            return pattern.transform;
        }
        // Tutorial 2 and 3 hold the ray's tutorial objects in the order the steps take them.
        level.TutorialPatterns.Add(Pattern("Tutorial 1", false, ("Electric Ray", Right, 10f)));
        level.TutorialPatterns.Add(Pattern("Tutorial 2", false, ("Circle (1)", Left, 12f), ("Square (1)", Left, 36f)));
        level.TutorialPatterns.Add(Pattern("Tutorial 3", false, ("Miss", Left, 14f), ("Circle", Right, 18f),
            ("Electric Ray", Right, 28f), ("Square", Left, 30f), ("TutorialFinished", 0f, 37f)));
        // A Square keeping to the left lane passes every easy and medium pattern.
        level.AvailableEasyPatterns.Add(Pattern("Easy 1", true, ("Square", Left, 10f), ("Circle", Right, 10f), ("Square", Left, 28f), ("Electric Ray", Right, 28f)));
        level.AvailableEasyPatterns.Add(Pattern("Easy 2", true, ("Square", Left, 15f), ("Electric Ray", Right, 15f), ("Square", Left, 32f), ("Circle", Right, 32f)));
        level.AvailableEasyPatterns.Add(Pattern("Easy 3", true, ("Square", Left, 20f), ("Circle", Right, 20f)));
        level.AvailableMediumPatterns.Add(Pattern("Medium 1", false, ("Square", Left, 8f), ("Electric Ray", Right, 8f),
            ("Square", Left, 20f), ("Circle", Right, 20f), ("Square", Left, 32f), ("Electric Ray", Right, 32f)));
        level.AvailableMediumPatterns.Add(Pattern("Medium 2", false, ("Square", Left, 12f), ("Circle", Right, 12f), ("Square", Left, 26f), ("Electric Ray", Right, 26f)));
    }

    static Transform BuildScreens(GameHandler game, GameDataManager data, UIManager ui)
    {
        // The cast picks the Transform overload; a bare null would match both Ui overloads and not
        // compile. The canvas has no parent.
        var canvas = Ui("Canvas", (Transform)null).transform;

        var mainMenuObject = Ui("MainMenu", canvas);
        var mainHelpObject = Ui("MainHelp", canvas);
        var settingsObject = Ui("Settings", canvas);
        var gameplayObject = Ui("Gameplay", canvas);
        var gameplayHelpObject = Ui("GameplayHelp", canvas);
        var pauseObject = Ui("PauseMenu", canvas);
        var reviveObject = Ui("ReviveMenu", canvas);
        var gameOverObject = Ui("GameOver", canvas);
        var sprites = Ui("PopupSprites", canvas);
        // Only the main menu starts visible. PopupSprites is off as well, so its images never show
        // in Show's listing.
        foreach (var screen in new[] { mainHelpObject, settingsObject, gameplayObject, gameplayHelpObject, pauseObject, reviveObject, gameOverObject, sprites })
            screen.SetActive(false);

        var mainMenu = mainMenuObject.AddComponent<MainMenu>();
        mainMenu.highScoreImage = Image("BestScore", mainMenuObject).gameObject;
        mainMenu.highScoreText = Text("BestScoreText", mainMenu.highScoreImage, "0");
        // Play and Challenge share this action. It hides the menu before StartGame, which resets
        // watchVideoCounter, raises OnGameStart, shows the gameplay screen and starts the
        // countdown.
        Action play = () => { mainMenuObject.SetActive(false); game.StartGame(); };
        Button("Play", mainMenuObject, play);
        mainMenu.challengeButton = Button("Challenge", mainMenuObject, play).gameObject;
        var mainHelp = mainHelpObject.AddComponent<HelpScreen>();
        // Each opening of the help resets it to its first page.
        Button("Help", mainMenuObject, () => { mainHelpObject.SetActive(true); mainHelp.ResetPage(); });
        Button("Settings", mainMenuObject, () => settingsObject.SetActive(true));
        var animation = mainMenuObject.AddComponent<UIAnimation>();
        animation.changeColor = new[] { new UIAnimation.ColorAnimation { image = Image("Title", mainMenuObject),
            color = new[] { new Color(1f, 0f, 0f), new Color(0f, 1f, 0f), new Color(0f, 0f, 1f) }, changeColourTime = 1f } };
        animation.scaleAnimation = new[] { new UIAnimation.ScaleAnimation { image = Image("PlayGlow", mainMenuObject),
            scaleValue = new[] { Vector3.one, new Vector3(1.2f, 1.2f, 1f), new Vector3(0.8f, 0.8f, 1f) }, changeColourTime = 1f } };
        animation.rotateAnimation = new[] { new UIAnimation.RotateAnimation { direction = UIAnimation.RotationDirection.Left,
            objectToRotate = new[] { Image("Spinner", mainMenuObject).transform }, speed = 2f } };
        var lineRight = Image("LineRight", mainMenuObject, new Vector3(0f, 960f, 0f));
        lineRight.transform.eulerAngles = new Vector3(0f, 0f, 90f);
        animation.moveLines = new[]
        {
            new UIAnimation.MoveLinesEffect { image = Image("LineDown", mainMenuObject, new Vector3(540f, 0f, 0f)), direction = UIAnimation.RotationDirection.Down, delayTime = 0.5f },
            new UIAnimation.MoveLinesEffect { image = lineRight, direction = UIAnimation.RotationDirection.Right, delayTime = 0.5f },
        };

        // The main help has no tutorial steps. Its pages get no Next button of their own, because
        // Pages is passed null, so the screen's Next and Previous buttons turn them.
        mainHelp.tutorialObjects = new HelpScreen.TutorialImagePatterns[0];
        mainHelp.helpPages = Pages("Page", 3, mainHelpObject, null);
        Button("Next", mainHelpObject, mainHelp.NextPage);
        Button("Previous", mainHelpObject, mainHelp.PreviousPage);
        Button("Close", mainHelpObject, () => mainHelpObject.SetActive(false));

        var settings = settingsObject.AddComponent<SettingMenu>();
        // The settings and pause sliders both save through GameDataManager. Saving the music value
        // also sets the playing music's volume at once.
        settings.musicSlider = Slider("Music", settingsObject, data.SaveMusicValue);
        settings.sfxSlider = Slider("SFX", settingsObject, data.SaveSFXValue);
        Button("Close", settingsObject, () => settingsObject.SetActive(false));

        var gameplay = gameplayObject.AddComponent<GameplayMenu>();
        ui.GameplayScreen = gameplay;
        // Pause opens the pause menu, then PauseGame raises OnPause and makes this button
        // unpressable until the next countdown ends.
        gameplay.pauseButton = Button("Pause", gameplayObject, () => { pauseObject.SetActive(true); game.PauseGame(); });
        gameplay.countDownText = Text("CountDown", gameplayObject, "");
        gameplay.scoreText = Text("Score", gameplayObject, "0");
        gameplay.scoreText.gameObject.AddComponent<Animator>();
        gameplay.multiplierText = Text("Multiplier", gameplayObject, "");
        gameplay.multiplierText.gameObject.AddComponent<Animator>();
        gameplay.multiplierText.gameObject.SetActive(false);
        gameplay.popupImage = Image("Popup", gameplayObject);
        gameplay.popupImage.gameObject.AddComponent<Animator>();
        gameplay.NewHighScoreImage = Image("NewHighScore", gameplayObject);
        // Each popup image carries a sprite named after itself and sits under the hidden
        // PopupSprites holder.
        Image[] Sprites(params string[] names) => names.Select(n => Image(n, sprites, sprite: new Sprite { name = n })).ToArray();
        gameplay.scoreTextures = Sprites("Great", "Awesome", "Perfect");
        gameplay.gameoverTextures = Sprites("Oops", "Crashed");
        gameplay.missedTextures = Sprites("Missed");

        var gameplayHelp = gameplayHelpObject.AddComponent<HelpScreen>();
        ui.GamePlayHelpScreen = gameplayHelp;
        gameplayHelp.isHelpScreenFromGamePlay = true;
        gameplayHelp.tutorialImage = Image("TutorialImage", gameplayHelpObject);
        gameplayHelp.tutorialImage.gameObject.AddComponent<Animator>();
        gameplayHelp.tutorialImage.gameObject.SetActive(false);
        gameplayHelp.tutorialText = Text("TutorialText", gameplayHelpObject, "Get ready");
        gameplayHelp.tutorialText.gameObject.AddComponent<Animator>();
        Sprite right = new Sprite { name = "SwipeRight" }, left = new Sprite { name = "SwipeLeft" };
        // Seven steps, each with its sprite, text, animation name and allowed swipes. From
        // "Circle" on, the names match the objects in Tutorial 3, and TutorialFinished has no
        // sprite and a distance of 0.
        gameplayHelp.tutorialObjects = new[]
        {
            Step("Swipe Right", right, "Swipe right to change lane", "TutorialMoveRight", r: true),
            Step("Swipe Left", left, "Swipe left to go back", "TutorialMoveLeft", l: true),
            Step("Circle", new Sprite { name = "SwipeDown" }, "Swipe down to become a Sphere for the circle", "TutorialMoveDown", d: true),
            Step("Square", new Sprite { name = "SwipeUp" }, "Swipe up to become a Square again", "TutorialMoveUp", u: true),
            Step("Miss", right, "Take the circle on the right, or you miss it", "TutorialMoveRight", r: true, d: true),
            Step("Electric Ray", left, "Swipe left to dodge the electric ray, and up for the square", "TutorialMoveLeft", l: true, u: true),
            Step("TutorialFinished", null, "Well done! Keep going", "", distance: 0f),
        };
        // Every gameplay help page gets its own Next button, wired to NextPageFromGameplay.
        gameplayHelp.helpPages = Pages("Help", 2, gameplayHelpObject, gameplayHelp.NextPageFromGameplay);

        var pause = pauseObject.AddComponent<PauseMenu>();
        pause.musicSlider = Slider("Music", pauseObject, data.SaveMusicValue);
        pause.sfxSlider = Slider("SFX", pauseObject, data.SaveSFXValue);
        // Resume hides the pause menu, then ResumeGame raises OnResume and counts down 3, 2, 1
        // before the controls come back.
        Button("Resume", pauseObject, () => { pauseObject.SetActive(false); game.ResumeGame(); });
        Button("Help", pauseObject, () => { gameplayHelpObject.SetActive(true); gameplayHelp.ResetPage(); });

        var revive = reviveObject.AddComponent<ReviveMenu>();
        ui.ReviveScreen = revive;
        Text("ReviveText", reviveObject, "Watch a video to revive?");
        // Yes and No are handled by ReviveMenu. A rewarded ad's result comes back to this screen
        // through UnityAdController: only a finished ad calls RewardVideoSuccess.
        Button("Yes", reviveObject, revive.YesWatchVideo);
        Button("No", reviveObject, revive.DontWatchVideo);

        var gameOver = gameOverObject.AddComponent<GameoverMenu>();
        ui.GameOverScreen = gameOver;
        gameOver.gameoverScoreText = Text("FinalScore", gameOverObject, "");
        gameOver.gameoverHighScoreText = Text("Best", gameOverObject, "");
        gameOver.distanceCoveredText = Text("Distance", gameOverObject, "");
        gameOver.obstacleDodgedText = Text("Obstacles", gameOverObject, "");
        gameOver.newHighScoreImage = Image("NewBest", gameOverObject).gameObject;
        gameOver.rateUsButton = Button("Rate Us", gameOverObject, gameOver.RateUs).gameObject;
        // Retry restarts through StartGame just as Play does, while Home only goes back to the
        // main menu.
        Button("Retry", gameOverObject, () => { gameOverObject.SetActive(false); game.StartGame(); });
        Button("Home", gameOverObject, () => { gameOverObject.SetActive(false); mainMenuObject.SetActive(true); });
        return canvas;
    }

    /// <summary>
    /// By default a step allows no swipe and checks a distance of 15.
    /// </summary>
    static HelpScreen.TutorialImagePatterns Step(string name, Sprite image, string text, string animation,
        bool l = false, bool r = false, bool u = false, bool d = false, float distance = 15f)
    {
        return new HelpScreen.TutorialImagePatterns { name = name, image = image, text = text, AnimationToPlay = animation,
            leftSwipe = l, rightSwipe = r, upSwipe = u, downSwipe = d, distanceToCheck = distance };
    }

    /// <summary>
    /// The pages are named, for example, "Page 1" to "Page 3". Each starts hidden, and each gets a
    /// Next button only when an action is given.
    /// </summary>
    static GameObject[] Pages(string name, int count, GameObject screen, Action next)
    {
        return Enumerable.Range(1, count).Select(i =>
        {
            var page = Image(name + " " + i, screen).gameObject;
            if (next != null)
                Button("Next", page, next);
            page.SetActive(false);
            return page;
        }).ToArray();
    }

    /// <summary>
    /// The parent is set before the local position, so the position is relative to that parent;
    /// with a null parent the object sits at the root.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 localPosition)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    static GameObject Ui(string name, GameObject parent, params Type[] components)
    {
        return Ui(name, parent?.transform, components);
    }

    static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        // RectTransform is appended to whatever components are asked for, so every screen element
        // gets one.
        var go = new GameObject(name, components.Append(typeof(RectTransform)).ToArray());
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// By default an image sits at its parent's origin with no sprite, and Show then prints no
    /// sprite name for it.
    /// </summary>
    static Image Image(string name, GameObject parent, Vector3 position = default, Sprite sprite = null)
    {
        var image = Ui(name, parent, typeof(Image)).GetComponent<Image>();
        image.transform.localPosition = position;
        image.sprite = sprite;
        return image;
    }

    static Text Text(string name, GameObject parent, string text)
    {
        var label = Ui(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Button(string name, GameObject parent, Action onClick)
    {
        var button = Ui(name, parent, typeof(Button)).GetComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static Slider Slider(string name, GameObject parent, Action<float> onValueChanged)
    {
        var slider = Ui(name, parent, typeof(Slider)).GetComponent<Slider>();
        slider.onValueChanged.AddListener(onValueChanged);
        return slider;
    }
}
