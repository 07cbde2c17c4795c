// The scenes, built in code as Unity would load them, with the game's scripts attached and their
// inspector fields set, and the status line read from the scripts' own fields. Art and sound are
// blank placeholders that carry only the names the scripts look up, clips with a length.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects when Host.Load calls the builder registered for that scene, and
/// reads the status line back from the built scripts. Load empties the object list before it calls
/// a builder, so every Make call here lands in the new scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set by the builders so that Status can read the scripts' fields. They keep their old values
    /// after the scene changes, but Status reads only the one that belongs to Host.scene.
    /// </summary>
    public static Menu menu;
    public static IntructionsScene instructions;
    public static LevelSelect levelSelect;
    public static GameplayManager manager;

    /// <summary>
    /// Each name gets a breakable with a repair prompt. The switch in Breakable has a case for
    /// every one of these thirteen names. The position in this array also sets the object's x and
    /// its carriage.
    /// </summary>
    static readonly string[] breakables = { "Baby", "Bartender", "Boiler", "Box", "Chair", "Cup", "FireBarril", "Floor", "Footstool", "Lamp", "Toilet", "WaterBarril", "Window" };

    /// <summary>
    /// Credits, Victory and GameOver keep no reference. For those scenes Status falls through to
    /// its default and prints only the scene name.
    /// </summary>
    public static void Register()
    {
        Host.scenes["Menu"] = BuildMenu;
        Host.scenes["Intructions"] = () => instructions = Make("Intructions").AddComponent<IntructionsScene>();
        Host.scenes["Mapamundi"] = BuildMap;
        Host.scenes["GameScene"] = BuildGame;
        Host.scenes["Credits"] = () => Make("Credits").AddComponent<Credits>();
        Host.scenes["Victory"] = () => Make("Victory").AddComponent<Victory>();
        Host.scenes["GameOver"] = () => Make("GameOver").AddComponent<Gameover>();
    }

    /// <summary>
    /// Chooses the line by the scene that is loaded now. Before a Mapamundi or GameScene has been
    /// built, the static field it reads would still be null.
    /// </summary>
    public static string Status()
    {
        switch (Host.scene)
        {
            case "Menu":
                // The "Press any key" text is shown until the menu leaves PRESSANYKEY. After that
                // the line shows the option at currentOption, where 0 is Play, 1 is Credits and 2
                // is Exit.
                return "Menu: " + (menu.state == MenuStates.PRESSANYKEY ? menu.texto.text : menu.options[menu.currentOption].text);
            case "Intructions":
                // The invariant culture keeps the decimal point the same on every machine. A timer
                // of 2.46 prints as "2.5 s".
                return string.Format(CultureInfo.InvariantCulture, "Intructions: {0:0.0} s", instructions.timer);
            case "Mapamundi":
                // currentLevel counts from zero, so 0 prints as "level 1".
                return "Mapamundi: level " + (levelSelect.currentLevel + 1);
            case "GameScene":
                return GameStatus();
            default:
                return Host.scene;
        }
    }

    static string GameStatus()
    {
        // Names the breakable that is the parent of each prompt whose isActive is set. The null
        // check covers a manager that has not filled interactableObjects yet, for example before
        // its Start has run. The query is lazy, so Any and Join each run it again against the
        // current state.
        var broken = manager.interactableObjects?.Where(o => o.isActive).Select(o => o.transform.parent.gameObject.name);
        // Prints the player's and camera's world x, the race and damage sliders against their
        // maxValue, the lives count, the broken objects, the warning signs and whether the tool
        // child is active.
        var status = string.Format(CultureInfo.InvariantCulture, "GameScene {0}: player x {1:0.00}, camera x {2:0.00}, race {3:0.0}/{4}, damage {5:0.0}/{6}, lives {7}, broken {8}, warning {9}, tool {10}",
            manager.gameState, manager.player.transform.position.x, manager.mainCamera.transform.position.x,
            manager.raceSlider.value, manager.raceSlider.maxValue, manager.fireSlider.value, manager.fireSlider.maxValue,
            manager.player.lifes.lives, broken != null && broken.Any() ? string.Join(" ", broken) : "none", Warnings(),
            manager.player.tool.activeSelf ? "shown" : "hidden");
        var prompt = manager.selectedInteractableObject;
        // The prompt part is added only while solving, and only while the selected prompt is
        // RUNNING or WRONG_COMMAND.
        if (manager.gameState == GameState.SOLVING && (prompt.state == CommandState.RUNNING || prompt.state == CommandState.WRONG_COMMAND))
        {
            // Lists the key codes of the prompt in order. currentCommand is printed as the count
            // done, triesCounter as mistakes, and the timer shows whatever text the prompt last
            // wrote.
            status += string.Format("; prompt {0}, {1} done, {2} mistakes, timer {3}",
                string.Join(" ", prompt.commandObjects.Select(c => c.keyCode)), prompt.currentCommand, prompt.triesCounter, prompt.timerText.text);
        }
        return status;
    }

    static string Warnings()
    {
        var left = manager.leftWarning.gameObject.activeSelf;
        var right = manager.rightWarning.gameObject.activeSelf;
        // Reads whether each sign's own object is active, not whether its parents are. Both active
        // gives "left right" and neither gives "none".
        return left && right ? "left right" : left ? "left" : right ? "right" : "none";
    }

    /// <summary>
    /// Places the object at world x, with y and z at zero. It sets the parent before the active
    /// flag, so an object made inactive under a parent is hidden whatever the parent's state.
    /// </summary>
    static GameObject Make(string name, float x = 0, Transform parent = null, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        gameObject.transform.position = new Vector3(x, 0, 0);
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// A placeholder clip. Its length in seconds is what the stub AudioSource counts to decide
    /// isPlaying, so a clip of 0.3 reports playing for 18 frames at 60 a second.
    /// </summary>
    static AudioClip Clip(string name, float length = 1)
    {
        return new AudioClip { name = name, length = length };
    }

    static AudioSource Source(GameObject gameObject, AudioClip clip)
    {
        var source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        return source;
    }

    /// <summary>
    /// The label's object is named after its text. The stub's Text.rectTransform casts transform to
    /// RectTransform, so the RectTransform added here must replace the plain Transform before any
    /// script asks for it.
    /// </summary>
    static Text Label(string text, float y, bool shown)
    {
        var gameObject = Make(text);
        gameObject.AddComponent<RectTransform>().position = new Vector3(0, y, 0);
        var label = gameObject.AddComponent<Text>();
        label.text = text;
        // Only the first menu label starts enabled. The options and cursor start hidden until the
        // menu shows them.
        label.enabled = shown;
        return label;
    }

    static void BuildMenu()
    {
        menu = Make("Menu").AddComponent<Menu>();
        menu.texto = Label("Press any key", 1, true);
        menu.play = Label("Play", 0, false);
        menu.credits = Label("Credits", -1, false);
        menu.exit = Label("Exit", -2, false);
        menu.cursor = Label(">", 0, false);
        // The order of this array is the order of currentOption, so index 1 is Credits.
        menu.options = new[] { menu.play, menu.credits, menu.exit };
        menu.speed = 2;
    }

    static void BuildMap()
    {
        levelSelect = Make("LevelSelect").AddComponent<LevelSelect>();
        levelSelect.train = Make("Train");
        // Three level markers at x -4, 0 and 4. Status shows currentLevel plus one, so marker 0 is
        // "level 1".
        levelSelect.levels = new[] { Make("Level 1", -4), Make("Level 2", 0), Make("Level 3", 4) };
        levelSelect.speed = 2;
    }

    static void BuildGame()
    {
        var camera = Make("Main Camera");
        // The tag lets a lookup by the MainCamera tag find this object. The Camera component is
        // added to it later, when the manager is wired.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, -1.5f, -46);
        var carriages = new[] { Make("Carriage 1", 0), Make("Carriage 2", 8), Make("Carriage 3", 16) };
        // Two thin ChangeScene boxes stand at x 4 and 12, the borders between carriages centred at
        // 0, 8 and 16. Their 0.2 width against the player's 0.5 means they overlap when the x
        // distance is under 0.35. With all y and z at zero, only x decides; at 3.7 the distance to
        // 4 is 0.3, so the trigger fires that frame.
        for (int i = 0; i < 2; i++)
        {
            var trigger = Make("ChangeScene", 4 + 8 * i);
            trigger.tag = "ChangeScene";
            trigger.AddComponent<Collider>().size = new Vector3(0.2f, 4, 4);
        }

        var playerObject = Make("Player");
        // A half turn about y. Through the stub's Translate, a move along the player's own +x then
        // goes towards world -x.
        playerObject.transform.Rotate(new Vector3(0, 180, 0));
        playerObject.AddComponent<Collider>().size = new Vector3(0.5f, 1, 1);
        var movement = playerObject.AddComponent<Movement>();
        movement.speed = 2;
        movement.camera = camera;
        var player = playerObject.AddComponent<Player>();
        player.movement = movement;
        player.audioSource = playerObject.AddComponent<AudioSource>();
        player.animator = playerObject.AddComponent<Animator>();
        player.spriteRenderer = playerObject.AddComponent<SpriteRenderer>();
        player.stepAudios = new[] { Clip("Step 1", 0.2f), Clip("Step 2", 0.2f) };
        player.timeToStepSound = 0.4f;
        player.lifes = playerObject.AddComponent<lifes>();
        // Six heart pieces, one object each.
        player.lifes.heartPieces = Enumerable.Range(1, 6).Select(i => Make("Heart " + i)).ToArray();
        // Smoke and tool are inactive children of the player. Because their parent is set, they
        // move with the player. The status line reports the tool's own active flag.
        player.smoke = Make("Smoke", 0, playerObject.transform, false);
        player.smoke.AddComponent<Smoke>().smokeHolders = Enumerable.Range(1, 3).Select(i => Puff(player.smoke.transform, i)).ToArray();
        player.tool = Make("Tool", 0, playerObject.transform, false);

        var whooshes = new[] { Clip("Whoosh 1"), Clip("Whoosh 2") };
        var scale = new[] { "Do", "Re", "Mi", "Fa", "Sol", "La", "Si" }.Select(note => Clip(note, 0.3f)).ToArray();
        var audioManager = Make("AudioManager").AddComponent<AudioManager>();
        // The clip order is Buzzer, HIT perdida CRZN and Arreglando genericos at 0 to 2, the two
        // whooshes at 3 and 4, and the seven scale notes at 5 to 11.
        audioManager.audioClips = new[] { Clip("Buzzer", 0.5f), Clip("HIT perdida CRZN"), Clip("Arreglando genericos", 2) }.Concat(whooshes).Concat(scale).ToArray();
        var sfx = Make("SFX");
        audioManager.sfxPrefab = sfx.AddComponent<SFXPrefab>();
        audioManager.sfxPrefab.audioSource = sfx.AddComponent<AudioSource>();

        // One sprite per KeyCode name, nine in all, in the enum's order.
        var keySprites = Enum.GetNames<KeyCode>().Select(key => new Sprite { name = key }).ToArray();
        for (int i = 0; i < breakables.Length; i++)
        {
            // Spaces the breakables 1.6 apart from x -3. The cast applies to x + 4 before the
            // integer division by 8. For example, i = 7 gives x 8.2, and (int)12.2 / 8 is 1, so it
            // goes in Carriage 2. Indices 0–4 fall in carriage 0, 5–9 in carriage 1 and 10–12 in
            // carriage 2. A sixteenth name would give x 21 and index 3, past the three carriages.
            var x = -3 + 1.6f * i;
            Breakable(breakables[i], x, carriages[(int)(x + 4) / 8].transform, keySprites, scale);
        }

        manager = Make("GameplayManager").AddComponent<GameplayManager>();
        manager.player = player;
        manager.mainCamera = camera.AddComponent<Camera>();
        manager.leftWarning = Warning("Left warning");
        manager.rightWarning = Warning("Right warning");
        manager.audioManager = audioManager;
        // The response sounds play from an AudioSource on the manager's own object, separate from
        // the AudioManager's clips.
        manager.responseSounds = manager.gameObject.AddComponent<AudioSource>();
        manager.whooshClips = whooshes;
        manager.raceSlider = Make("Race").AddComponent<Slider>();
        manager.fireSlider = Make("Damage").AddComponent<Slider>();
        manager.totalRaceTime = 120;

        var background = Make("Background").AddComponent<BackgroundParallax>();
        // Both layers are children of the background at x 0, so moving the background moves them
        // by the same amount.
        background.bg1 = Make("Far layer", 0, background.transform);
        background.bg2 = Make("Near layer", 0, background.transform);
        background.mainCamera = manager.mainCamera;
        background.speed = 1;
    }

    /// <summary>
    /// SmokeHolder is built with new, not AddComponent. It pairs a puff object under the smoke with
    /// that puff's SpriteRenderer.
    /// </summary>
    static SmokeHolder Puff(Transform smoke, int number)
    {
        var puff = Make("Puff " + number, 0, smoke);
        return new SmokeHolder { gameObject = puff, spriteRenderer = puff.AddComponent<SpriteRenderer>() };
    }

    static WarningSign Warning(string name)
    {
        // The sign starts inactive, so the status line reads "none" until a script activates one.
        var gameObject = Make(name, 0, null, false);
        var sign = gameObject.AddComponent<WarningSign>();
        sign.image = gameObject.AddComponent<Image>();
        return sign;
    }

    static GameObject Fire(GameObject parent)
    {
        // An inactive child at its parent's x, with a 3-second Fire clip on its own AudioSource.
        var fire = Make("Fire", parent.transform.position.x, parent.transform, false);
        Source(fire, Clip("Fire", 3));
        return fire;
    }

    /// <summary>A breakable with its child InteractableObject, which holds the repair prompt.</summary>
    static void Breakable(string name, float x, Transform carriage, Sprite[] keySprites, AudioClip[] scale)
    {
        // The breakable carries the InteractableObject tag. Its child, named "InteractableObject",
        // holds the prompt script. GameStatus reaches back from that child through
        // transform.parent to report this name.
        var gameObject = Make(name, x, carriage);
        gameObject.tag = "InteractableObject";
        var prompt = Make("InteractableObject", x, gameObject.transform).AddComponent<InteractableObject>();
        prompt.buttonSprites = keySprites;
        prompt.scaleClips = scale;
        prompt.correctClip = Clip("Correct");
        prompt.wrongClip = Clip("Wrong");
        prompt.audioSource = prompt.gameObject.AddComponent<AudioSource>();
        prompt.timerText = Make("Timer", x, prompt.transform).AddComponent<TextMeshPro>();
        // The timer text starts disabled and the key holder starts inactive, so no prompt shows
        // until a script turns them on.
        prompt.timerText.enabled = false;
        prompt.objectHolder = Make("Key", x, prompt.transform, false);
        prompt.objectHolder.AddComponent<SpriteRenderer>();
        // Each breakable's own sound is a 3-second clip named after it. The cases below pass it to
        // the script as audioSource.
        var sound = Source(gameObject, Clip(name + " broken", 3));
        switch (name)
        {
            case "Baby":
                gameObject.AddComponent<Baby>().audioSource = sound;
                break;
            case "Bartender":
                var bartender = gameObject.AddComponent<Bartender>();
                bartender.audioSource = sound;
                bartender.animator = gameObject.AddComponent<Animator>();
                bartender.fire = Fire(gameObject);
                break;
            case "Boiler":
                gameObject.AddComponent<Boiler>().audioSource = sound;
                break;
            case "Box":
                gameObject.AddComponent<Box>().audioSource = sound;
                break;
            case "Chair":
                gameObject.AddComponent<Chair>().audioSource = sound;
                break;
            case "Cup":
                gameObject.AddComponent<Cup>().audioSource = sound;
                break;
            case "FireBarril":
                gameObject.AddComponent<FireBarril>().audioSource = sound;
                break;
            case "Floor":
                var floor = gameObject.AddComponent<Floor>();
                floor.audioSource = sound;
                floor.spriteRenderer = Make("Broken floor", x, gameObject.transform).AddComponent<SpriteRenderer>();
                floor.spriteRenderer.enabled = false;
                break;
            case "Footstool":
                gameObject.AddComponent<Footstool>().audioSource = sound;
                break;
            case "Lamp":
                var lamp = gameObject.AddComponent<Lamp>();
                lamp.audioSource = sound;
                lamp.audioClips = new[] { Clip("Lamp on fire", 3) };
                lamp.light = gameObject.AddComponent<Light>();
                lamp.light.intensity = 8;
                lamp.fire = Fire(gameObject);
                break;
            case "Toilet":
                var toilet = gameObject.AddComponent<Toilet>();
                toilet.audioSource = sound;
                toilet.waterAnimation = Make("Water", x, gameObject.transform, false);
                break;
            case "WaterBarril":
                gameObject.AddComponent<WaterBarril>().audioSource = sound;
                break;
            case "Window":
                var window = gameObject.AddComponent<Window>();
                window.audioSource = sound;
                window.spriteRenderer = gameObject.AddComponent<SpriteRenderer>();
                window.normal = new Sprite { name = "Window" };
                window.broken = new Sprite { name = "Broken window" };
                // The window starts on its normal sprite. The broken one is held for the script to
                // swap in.
                window.spriteRenderer.sprite = window.normal;
                break;
        }
    }
}
