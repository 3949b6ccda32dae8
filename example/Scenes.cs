// The example's scene builders: the objects of each scene and the scripts' fields, as the scene
// files would hold them. Texts and sounds of the scenes are plain placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["Intro"] = () => Make("Intro").AddComponent<ChangeScene>();
        Engine.scenes["Titel"] = Titel;
        Engine.scenes["Tutorial"] = Tutorial;
        Engine.scenes["GameScene"] = GameScene;
        // Credits gets its Text on a second object, CreditsText, and the lambda assigns it to
        // koText.
        Engine.scenes["Credits"] = () => Make("Credits").AddComponent<Credits>().koText = Make("CreditsText").AddComponent<Text>();
    }

    /// <summary>
    /// The GameObject constructor adds each new object to Engine.objects, so the builders set the
    /// order in which Find and the message loops see objects. Passing active as false calls
    /// SetActive, which also prunes the engine's coroutines and contacts.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        made.SetActive(active);
        return made;
    }

    static void Titel()
    {
        var button = Make("Button");
        button.AddComponent<AudioSource>().clip = new AudioClip("music");
        // Sheesh starts inactive, and ButtonScript reaches it through its sheesh field.
        button.AddComponent<ButtonScript>().sheesh = Make("Sheesh", active: false);
    }

    static void Tutorial()
    {
        // The slider's object starts inactive; the tutorial script gets both that object and its
        // Slider.
        var bar = Make("Slider", active: false);
        var tutorial = Make("Tutorial").AddComponent<TutorialScript>();
        tutorial.sliderObj = bar;
        tutorial.slider = bar.AddComponent<Slider>();
        bar.AddComponent<AudioSource>().clip = new AudioClip("fill");
    }

    static void GameScene()
    {
        var typing = new AudioClip("typing");
        var hint = Make("Hint").AddComponent<Text>();
        hint.color = new Color(1f, 1f, 1f, 1f);
        var bar = Make("Slider", active: false);
        var slider = bar.AddComponent<Slider>();
        bar.AddComponent<AudioSource>().clip = new AudioClip("fill");
        // Knob is a child of the bar, so it counts as inactive while the bar is, whatever its own
        // activeSelf.
        var knob = Make("Knob", bar.transform).AddComponent<Animator>();
        var partOne = Make("PartOne");
        var partTwo = Make("PartTwo", active: false);
        var player = Player("Player", "Camera", typing);
        var player2 = Player("Player2", "Camera2", typing);
        // Player2 is set up able to move and then deactivated before Load calls Wake. Its scripts
        // therefore get Awake and Start only once something activates it.
        player2.canMove = true;
        player2.gameObject.SetActive(false);

        var black = Make("BlackScreen").AddComponent<BlackScreenScript>();
        black.image = black.gameObject.AddComponent<Image>();
        black.image.color = new Color(0f, 0f, 0f, 1f);
        black.text = Make("Caption", black.transform).AddComponent<Text>();
        black.text.color = new Color(1f, 1f, 1f, 1f);
        black.gameObject.AddComponent<AudioSource>().clip = typing;
        black.textToWrite = "Opening caption of the game";
        black.playerScript = player;
        black.a = Make("EndingMusic").AddComponent<AudioSource>();
        black.player1 = player.gameObject;
        black.player2 = player2.gameObject;
        black.toEnable = partTwo;
        black.toKill = partOne;

        // The first player's InteractScript sits on its camera: the child found by
        // GetComponentInChildren, which is also what touches the zones.
        var interact = player.GetComponentInChildren<Camera>().gameObject.AddComponent<InteractScript>();
        interact.textObj = hint;
        interact.slider = slider;
        interact.sliderKnop = knob;
        interact.black = black;
        interact.interactText = Lines("Hint");
        // This makes Object0 to Object24 under PartOne, with only Object1, 5, 7, 14 and 19 active
        // at first. Indices into objects match the numbers in the names.
        interact.objects = Objects("Object", 25, partOne.transform, 1, 5, 7, 14, 19);
        interact.objects[1].AddComponent<Animator>();
        interact.objects[4].AddComponent<Collider>();
        interact.objects[4].tag = "Tag4";
        // Objects 12, 14 and 15 get an AudioSource with no clip, which the stub counts under "no
        // clip" when it plays.
        foreach (int i in new[] { 12, 14, 15 })
            interact.objects[i].AddComponent<AudioSource>();
        interact.objects[15].AddComponent<Animator>();
        // Zones Tag1 to Tag15 are tagged with their own names and parented to PartOne, so they go
        // inactive with it.
        for (int n = 1; n <= 15; n++)
            Make("Tag" + n, partOne.transform, tag: "Tag" + n).AddComponent<Collider>();

        var camera2 = player2.GetComponentInChildren<Camera>().gameObject;
        camera2.AddComponent<AudioListener>();
        var interact2 = camera2.AddComponent<InteractScript2>();
        interact2.textObj = hint;
        interact2.slider = slider;
        interact2.sliderKnop = knob;
        interact2.black = black;
        interact2.player = player2;
        interact2.milk = new AudioClip("milk");
        interact2.interactText = Lines("Second hint");
        // Part2Object0 to Part2Object19 sit under PartTwo and are active at first only at indices
        // 0, 2, 4, 14 and 19. PartTwo itself starts inactive, so none of them is active in the
        // hierarchy yet.
        interact2.objects = Objects("Part2Object", 20, partTwo.transform, 0, 2, 4, 14, 19);
        interact2.objects[4].AddComponent<Collider>();
        foreach (int i in new[] { 5, 12, 14, 15 })
            interact2.objects[i].AddComponent<AudioSource>();
        interact2.objects[5].AddComponent<Animator>();
        interact2.objects[15].AddComponent<Animator>();
        // The second part's zones are named Part2TagN but carry part one's tags: Tag1, Tag3, Tag7,
        // Tag8 and Tag15.
        foreach (int n in new[] { 1, 3, 7, 8, 15 })
            Make("Part2Tag" + n, partTwo.transform, tag: "Tag" + n).AddComponent<Collider>();

        Make("Floor", tag: "Floor").AddComponent<Collider>();
        var gingerbreadman = Make("Gingerbreadman");
        gingerbreadman.AddComponent<Collider>();
        gingerbreadman.AddComponent<AudioSource>().clip = typing;
        var greeter = gingerbreadman.AddComponent<GingerbreadmanScript>();
        greeter.textObj = hint;
        greeter.interact = interact;
        var footsteps = Make("Footsteps");
        footsteps.AddComponent<Collider>();
        footsteps.AddComponent<AudioSource>().clip = new AudioClip("step");
        // FootstepScript is given the first player's camera object, the one holding
        // InteractScript.
        footsteps.AddComponent<FootstepScript>().playerCamera = interact.gameObject;
        var candle = Make("Candle");
        candle.AddComponent<Light>();
        candle.AddComponent<CandleFlicker>();
        var indicator = Make("Indicator");
        indicator.AddComponent<MeshRenderer>();
        indicator.AddComponent<InteractIndicatorScript>();
    }

    // A first-person player: its body walks, and its camera, tagged MainCamera, touches the zones.
    static PlayerScript Player(string name, string cameraName, AudioClip typing)
    {
        var body = Make(name);
        body.AddComponent<CharacterController>();
        var player = body.AddComponent<PlayerScript>();
        player.footstepSound = body.AddComponent<AudioSource>();
        player.footstepSound.clip = new AudioClip("step");
        player.bobbingSpeed = 14f;
        // The camera sits 1.6 above the body's origin. As a child, it moves and turns with the
        // body through Transform's position and rotation.
        var camera = Make(cameraName, body.transform, tag: "MainCamera");
        camera.transform.localPosition = new Vector3(0f, 1.6f, 0f);
        camera.AddComponent<Camera>();
        camera.AddComponent<Collider>();
        camera.AddComponent<AudioSource>().clip = typing;
        return player;
    }

    /// <summary>
    /// For the prefix Hint this gives 15 lines, "Hint 1" to "Hint 15", so index 0 holds the line
    /// ending in 1.
    /// </summary>
    static string[] Lines(string prefix) => Enumerable.Range(1, 15).Select(n => prefix + " " + n).ToArray();

    /// <summary>
    /// Makes count objects named by prefix plus index. An index is active only if Array.IndexOf
    /// finds it in active.
    /// </summary>
    static GameObject[] Objects(string prefix, int count, Transform parent, params int[] active) =>
        Enumerable.Range(0, count).Select(i => Make(prefix + i, parent, Array.IndexOf(active, i) >= 0)).ToArray();
}
