/*
 * Builds the game's four scenes in code. Register gives Engine one builder per build index, and
 * Engine runs a builder each time its scene loads, so every load starts from fresh objects.
 * Builders place objects with Make and Box, then fill components' serialized fields through Add,
 * which passes name and value pairs to Engine.Set. Shared helpers make the player with its input
 * and UI, the camera, loader, music, items and ground. Buttons keeps the actions that Game.Apply's
 * click command can run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// The host's part of the four scenes, built in code as the scene files would build them: objects,
/// components and their serialized fields. Art is blank placeholders, sounds are named clips.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer of all ground, bridges, the lift, the final platform and the destructibles; the
    /// player's groundMask is built from it as 1 &lt;&lt; 6, which is 64, a mask selecting this one
    /// layer.
    /// </summary>
    public const int GroundLayer = 6;
    /// <summary>
    /// Integer halves of the stub camera's 1920 x 1080 pixels, so (960, 540); Game.Start puts the
    /// mouse here and the choice wheel is placed here too.
    /// </summary>
    public static readonly Vector2 ScreenCentre = new Vector2(Camera.PixelWidth / 2, Camera.PixelHeight / 2);
    // The UI buttons of the scene by name, clicked only while their object is active.
    public static readonly Dictionary<string, (GameObject owner, System.Action onClick)> Buttons = new Dictionary<string, (GameObject, System.Action)>();

    public static void Register()
    {
        Engine.AddScene(0, "MainMenu", MainMenu);
        Engine.AddScene(1, "MainLevel", MainLevel);
        Engine.AddScene(2, "BossScene", BossScene);
        Engine.AddScene(3, "CreditsScene", CreditsScene);
    }

    // Ground top at y 0; the player starts at x 0. Staff item at x 4, Shrine item at x -4.
    static void MainMenu()
    {
        Ground("Land", -10, 30);
        LevelLoader loader = Loader();
        Player(loader);
        Item("Staff", 4, "None", "Staff");
        Item("Shrine", -4, "None", "Shrine");
        Music();
        MainCamera(null);
        QuitGame quit = Make("QuitButton", Vector2.zero).AddComponent<QuitGame>();
        // Entries in Buttons are never removed, only overwritten, so 'quit' keeps this scene's
        // object as owner after other scenes load; Game.Apply checks that owner before clicking.
        Buttons["quit"] = (quit.gameObject, quit.Quit);
    }

    // Danger below it all. Land -10..10 with a lift at x -7, Platform1 bridge 10..14, Rock 14..24
    // with a save point at 16, Platform2 bridge 24..28, SandStone 28..40 with the Book at 29, a
    // save point at 31 and a flower at 39 firing down-left.
    static void MainLevel()
    {
        Ground("Land", -10, 10);
        Ground("Rock", 14, 24);
        Ground("SandStone", 28, 40);
        // A 60 x 1 box at (15, -6) spans x -15..45 and y -6.5..-5.5, under every ground part and
        // gap of this level.
        Box(Make("Danger", new Vector2(15, -6), "Danger"), 60, 1);
        LevelLoader loader = Loader();
        Transform player = Player(loader).transform;
        Item("Time", -3, "Time", "None");
        Item("Platform1", 3, "Platform1", "None");
        Item("Platform2", 6, "Platform2", "None");
        Item("Book", 29, "None", "Book");
        SavePoint(16);
        SavePoint(31);

        // Centred at x 12, 4 wide and 0.5 high, it fills the gap 10..14 with its top at y 0, level
        // with the ground on both sides.
        GameObject platform1 = Make("Platform1Bridge", new Vector2(12, -0.25f), layer: GroundLayer);
        Box(platform1, 4, 0.5f);
        platform1.AddComponent<SpriteRenderer>();
        // Engine.Set parses a string into an enum field by member name, so 'Sprite' and 'Box' must
        // match DisableObject's enum members exactly; Group wraps the one DisableType in a list.
        Add<DisableObject>(platform1, "types", Group(Manager.DisableType.Platform1), "rendererType", "Sprite", "colliderType", "Box");
        GameObject platform2 = Make("Platform2Bridge", new Vector2(26, -0.25f), layer: GroundLayer);
        // This bridge uses a Tilemap and TilemapCollider2D instead of a sprite and box, hence
        // 'TileMap' and 'Compose' below; 4 wide at x 26, it fills the gap 24..28.
        platform2.AddComponent<Tilemap>();
        platform2.AddComponent<TilemapCollider2D>().size = new Vector2(4, 0.5f);
        Add<DisableObject>(platform2, "types", Group(Manager.DisableType.Platform2), "rendererType", "TileMap", "colliderType", "Compose");

        GameObject lift = Make("MovingPlatform", new Vector2(-7, 0.25f), layer: GroundLayer);
        Box(lift, 2, 0.5f);
        // The lift runs between the two marker objects, x -7 from y 0.25 to 3.5; the curve rises
        // from 0.5 to 1 and back to 0.5.
        Add<MovingPlatform>(lift, "speed", 2f, "platformArrival", new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(0.5f, 1), new Keyframe(1, 0.5f)),
            "startPoint", Make("LiftBottom", new Vector2(-7, 0.25f)).transform, "endPoint", Make("LiftTop", new Vector2(-7, 3.5f)).transform);
        Add<DisableObject>(lift, "types", Group(Manager.DisableType.Time));

        GameObject flower = Make("Flower", new Vector2(39, 2), "Flower");
        Box(flower, 1, 1);
        flower.AddComponent<Animator>();
        flower.AddComponent<AudioSource>().clip = Clip("FlowerSpit", 0.5f);
        // The bullet gets its Danger tag, small box and DisableObject before MakePrefab takes it
        // out of the live objects, so it gets no calls itself and serves as the template handed to
        // Flower.
        GameObject bullet = Make("Bullet", Vector2.zero, "Danger");
        Box(bullet, 0.3f, 0.3f);
        bullet.AddComponent<Bullet>();
        Add<DisableObject>(bullet, "types", Group(Manager.DisableType.Time));
        Engine.MakePrefab(bullet);
        // Make sets the position after parenting, so (38.5, 1.8) is a world position: half a unit
        // left of and 0.2 below the flower. If fireSpeed is a float field, Engine.Set converts the
        // int 1 with Convert.ChangeType, as for any primitive field.
        Add<Flower>(flower, "FireSpot", Make("FireSpot", new Vector2(38.5f, 1.8f), parent: flower.transform).transform, "bullet", bullet, "fireSpeed", 1, "bulletSpeed", 4f);
        Add<FlowerSpit>(flower, "fireInterval", 2f);
        Add<DisableObject>(flower, "types", Group(Manager.DisableType.Time));

        Music();
        // Passing follower pairs makes MainCamera add a CameraFollower on the player, then set
        // shakePeriod and bossIsDeath after the defaults.
        Transform camera = MainCamera(player, "shakePeriod", 2f, "bossIsDeath", true).transform;
        Add<Parallax>(Make("Background", new Vector2(0, 3)), "parallaxOffset", new Vector2(0.5f, 0.5f), "mainObject", camera);
    }

    // Land -20..70; the boss comes from x -10 with its destruction area on its right edge;
    // destructibles at 8 and 14, a save point at 20, the Boss item at 30, the final platform at 36.
    static void BossScene()
    {
        Ground("Land", -20, 70);
        LevelLoader loader = Loader();
        // Both particle objects are templates removed from the live objects by MakePrefab;
        // FinalPlatform gets the glass one, and the two destructibles share the debris one.
        GameObject glass = Particles("GlassParticles");
        FinalPlatform platform = Add<FinalPlatform>(Make("FinalPlatform", new Vector2(36, 2), layer: GroundLayer), "particle", glass.GetComponent<ParticleSystem>());
        Box(platform.gameObject, 4, 0.5f);
        // Built before the player with nothing to follow, because Boss needs this camera and
        // Player needs the Boss; followed is filled once the player exists.
        Transform camera = MainCamera(null, "shakePeriod", 2f).transform;

        GameObject boss = Make("Boss", new Vector2(-10, 2));
        Box(boss, 2, 4).isTrigger = true;
        boss.AddComponent<SpriteRenderer>();
        GameObject bossParticles = Make("BossParticles", new Vector2(-10, 4.5f), parent: boss.transform);
        Add<BossParticle>(bossParticles, "interval", 0.5f, "distance", 0.02f);
        // The boss box spans x -11..-9; this 1-wide trigger centred at -8.5 covers -9..-8,
        // directly past the boss's right edge.
        Box(Make("DestructionArea", new Vector2(-8.5f, 2), "DestructionArea", parent: boss.transform), 1, 4).isTrigger = true;
        Boss bossScript = Add<Boss>(boss, "speed", 2f, "camera", camera, "distance", 8f, "particles", bossParticles);
        Add<DisableObject>(boss, "types", Group(Manager.DisableType.Boss), "rendererType", "Sprite", "colliderType", "Box");

        GameObject player = Player(loader, platform, bossScript);
        Add<BossDistanceSnapping>(boss, "player", player.transform, "maxDistance", 12f);
        Engine.Set(camera.GetComponent<CameraFollower>(), "followed", player.transform);
        GameObject debris = Particles("DebrisParticles");
        foreach (float x in new[] { 8f, 14f })
        {
            GameObject rock = Make("Destructible", new Vector2(x, 0.25f), layer: GroundLayer);
            Box(rock, 1, 0.5f);
            Add<DestruableObject>(rock, "particle", debris, "sprite", new Sprite());
        }
        SavePoint(20);
        Item("Boss", 30, "Boss", "Boss");
        Music();
    }

    // The credits start at y 10 and scroll down onto the trigger at y 0.
    static void CreditsScene()
    {
        GameObject credits = Make("Credits", new Vector2(0, 10));
        Box(credits, 4, 1).isTrigger = true;
        CreditsPlayer player = Add<CreditsPlayer>(credits, "speed", 2f);
        GameObject trigger = Make("CreditTrigger", Vector2.zero);
        Box(trigger, 4, 1).isTrigger = true;
        Add<CreditTrigger>(trigger, "loader", Loader());
        // No player exists in this scene, so it makes its own PlayerControls and PlayerInput and
        // wires only SpeedUp, enabling the asset first as Player does.
        PlayerControls controls = new PlayerControls();
        Make("Input", Vector2.zero).AddComponent<PlayerInput>().actions = controls.asset;
        controls.asset.Enable();
        Wire(controls.Player.SpeedUp, player.SpeedUp);
        Music();
    }

    // The player and its UI as the scenes wire them, with the AudioManager that it plays through.
    static GameObject Player(LevelLoader loader, FinalPlatform platform = null, Boss boss = null)
    {
        Sound[] sounds = new[] { ("PlayerFootsteps", 0.4f), ("PlayerImpact", 0.3f), ("PlayerJump", 0.3f), ("Dash", 0.3f), ("PlayerDeath", 1f), ("Checkpoint", 1f) }
            .Select(s => new Sound { name = s.Item1, clip = Clip(s.Item1, s.Item2), volume = 1, pitch = 1 }).ToArray();
        Add<AudioManager>(Make("AudioManager", Vector2.zero), "sounds", sounds);

        // At (0, 0.8) with a 1.6-high box, the player's bottom is at y 0, on the ground top.
        GameObject player = Make("Player", new Vector2(0, 0.8f), "Player");
        Box(player, 0.8f, 1.6f);
        Rigidbody2D body = Add<Rigidbody2D>(player, "gravityScale", 3f);
        player.AddComponent<SpriteRenderer>();
        Animator animator = player.AddComponent<Animator>();
        GameObject impact = Make("ImpactParticle", new Vector2(0, 0), parent: player.transform);
        impact.SetActive(false);
        // FeetPos is placed at world y 0.25, 0.55 below the player's centre. The three
        // particleSprites share their names with the three ground tags.
        PlayerMovement movement = Add<PlayerMovement>(player, "moveSpeed", 5f, "jumpHeight", 10f, "gravity", 3f, "rb", body, "groundMask", (LayerMask)(1 << GroundLayer),
            "feetPos", Make("FeetPos", new Vector2(0, 0.25f), parent: player.transform).transform, "hangTime", 0.1f,
            "dustParticle", Make("DustParticle", new Vector2(0, 0), parent: player.transform).AddComponent<ParticleSystem>(), "impactParticle", impact.AddComponent<ParticleSystem>(),
            "particleSprites", new List<Sprite> { new Sprite { name = "Land" }, new Sprite { name = "Rock" }, new Sprite { name = "SandStone" } },
            "anim", animator, "dashTime", 0.2f, "dashSpeed", 20f);
        player.AddComponent<FallClamp>();
        Inventory inventory = player.AddComponent<Inventory>();
        Add<PlayerDeath>(player, "boss", boss, "inventory", inventory);
        PlayerInput input = player.AddComponent<PlayerInput>();
        NewInput keys = Add<NewInput>(player, "inventory", inventory);
        GameObject picker = Make("ItemPicker", new Vector2(0, 0.8f));
        Box(picker, 1.2f, 1.8f).isTrigger = true;
        ItemPicker itemPicker = Add<ItemPicker>(picker, "inventory", inventory, "levelLoader", loader, "platform", platform);

        GameObject wheel = new GameObject("ChoiceWheel", typeof(RectTransform));
        wheel.transform.position = ScreenCentre;
        List<GameObject> quadrants = new List<GameObject>();
        // Corner order matches the fields set below: topLeft, topRight, downLeft, downRight; each
        // quadrant sits 30 pixels out on both axes, e.g. the first at local (-30, 30).
        foreach (Vector2 corner in new[] { new Vector2(-1, 1), new Vector2(1, 1), new Vector2(-1, -1), new Vector2(1, -1) })
        {
            GameObject quadrant = new GameObject("Quadrant", typeof(RectTransform), typeof(Image));
            quadrant.transform.SetParent(wheel.transform);
            quadrant.transform.localPosition = corner * 30;
            quadrants.Add(quadrant);
        }
        Add<ChoiceWheel>(wheel, "inventory", inventory, "topLeft", quadrants[0], "topRight", quadrants[1], "downLeft", quadrants[2], "downRight", quadrants[3]);

        Image staffImage = Make("StaffImage", Vector2.zero).AddComponent<Image>();
        Staff staff = Add<Staff>(Make("Staff", Vector2.zero), "item", staffImage, "itemSprites", new List<Sprite> { new Sprite { name = "Platform1" }, new Sprite { name = "Platform2" } });
        Add<Manager>(Make("Manager", Vector2.zero), "staff", staff);
        GameObject canvas = Make("PauseCanvas", Vector2.zero);
        // The pause canvas starts inactive and is the owner of 'resume', so Game.Apply accepts
        // 'click resume' only while the canvas is active.
        canvas.SetActive(false);
        PauseMenu pause = Add<PauseMenu>(Make("PauseMenu", Vector2.zero), "canvas", canvas);
        Buttons["resume"] = (canvas, pause.PauseGame);

        // Every call makes a fresh PlayerControls; its asset is given to PlayerInput and enabled,
        // then each action is wired to its handler for all three phases.
        PlayerControls controls = new PlayerControls();
        input.actions = controls.asset;
        controls.asset.Enable();
        Wire(controls.Player.Move, movement.Move);
        Wire(controls.Player.Jump, movement.Jump);
        Wire(controls.Player.Dash, movement.Dash);
        Wire(controls.Player.PickItem, itemPicker.PickItem);
        Wire(controls.Player.Item1, keys.useItem1);
        Wire(controls.Player.Item2, keys.useItem2);
        Wire(controls.Player.Pause, pause.PauseGame);
        return player;
    }

    // As PlayerInput's Unity events do, the callback gets started, performed and canceled.
    static void Wire(InputAction action, System.Action<InputAction.CallbackContext> callback)
    {
        action.started += callback;
        action.performed += callback;
        action.canceled += callback;
    }

    static Camera MainCamera(Transform followed, params object[] follower)
    {
        GameObject camera = Make("Main Camera", new Vector2(0, 2), "MainCamera");
        camera.AddComponent<Animator>();
        // Without follower pairs the camera has no CameraFollower; with them, defaults are set
        // first and the pairs after, so they override any default of the same name.
        if (follower.Length > 0)
        {
            Add<CameraFollower>(camera, "camera", camera.transform, "followed", followed, "lookAhead", 2f, "lookAheadSpeed", 10f, "cameraOffset", new Vector2(0, 1),
                "groundPoint", Make("GroundPoint", new Vector2(0, 1.5f)).transform);
            Engine.Set(camera.GetComponent<CameraFollower>(), follower);
        }
        return camera.AddComponent<Camera>();
    }

    static LevelLoader Loader()
    {
        GameObject transition = Make("Transition", Vector2.zero);
        transition.AddComponent<Animator>();
        transition.SetActive(false);
        return Add<LevelLoader>(Make("LevelLoader", Vector2.zero), "transition", transition.transform, "transitionSpeed", 1f);
    }

    static void Music()
    {
        GameObject music = Make("Music", Vector2.zero);
        music.AddComponent<AudioSource>();
        List<AudioClip> clips = new List<AudioClip> { Clip("MainMenu", 10), Clip("MainLevel", 10), Clip("BossMusic", 10), Clip("Credits", 10) };
        Add<MusicDelay>(music, "audioClips", clips);
    }

    static void Item(string name, float x, string type, string special)
    {
        GameObject item = Make(name + "Item", new Vector2(x, 0.5f), "Item");
        Box(item, 1, 1).isTrigger = true;
        item.AddComponent<SpriteRenderer>();
        // type and specialItemType get strings; Engine.Set parses them by name when the fields are
        // enums, so 'None' must be a member name.
        Add<Item>(item, "type", type, "specialItemType", special);
    }

    static void SavePoint(float x)
    {
        GameObject savePoint = Make("SavePoint", new Vector2(x, 1), "SavePoint");
        Box(savePoint, 1, 2).isTrigger = true;
        savePoint.AddComponent<SpriteRenderer>();
        savePoint.AddComponent<SavePoint>();
    }

    static GameObject Particles(string name)
    {
        GameObject particles = Make(name, Vector2.zero);
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<ParticleDisabler>();
        Engine.MakePrefab(particles);
        return particles;
    }

    // A ground part from x 'from' to 'to', its top at y 0, tagged by its kind.
    static void Ground(string tag, float from, float to)
    {
        // E.g. Ground("Rock", 14, 24) gives an object tagged Rock at (19, -0.5), 10 x 1, spanning
        // x 14..24 and y -1..0.
        Box(Make(tag, new Vector2((from + to) / 2, -0.5f), tag, GroundLayer), to - from, 1);
    }

    static List<Manager.DisableType> Group(Manager.DisableType type)
    {
        return new List<Manager.DisableType> { type };
    }

    static AudioClip Clip(string name, float seconds)
    {
        // Mono at 44100 Hz with seconds x 44100 samples, so the clip's length comes back as the
        // seconds given; 0.4 makes 17640 samples.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static GameObject Make(string name, Vector2 position, string tag = "Untagged", int layer = 0, Transform parent = null)
    {
        GameObject gameObject = new GameObject(name) { tag = tag, layer = layer };
        // Parenting happens before the position is set, so every position passed in, children's
        // included, is a world position.
        gameObject.transform.SetParent(parent);
        gameObject.transform.position = position;
        return gameObject;
    }

    static BoxCollider2D Box(GameObject gameObject, float width, float height)
    {
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static T Add<T>(GameObject gameObject, params object[] fields) where T : Component
    {
        // Fields are set right after AddComponent, before the engine calls Awake on the next
        // frame, so Awake and Start see the scene's values.
        T component = gameObject.AddComponent<T>();
        Engine.Set(component, fields);
        return component;
    }
}
