// The engine's part of the game (Unity is a host, not rebuilt): the scene built in code, with
// placeholder objects, named after the fields they fill, standing for the art; the frames; and
// the player's input lines.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Start must run before Enter. After that, each input line advances the game by whole frames,
/// presses a key, sends a message to a named object or prints one object's state.
/// </summary>
public static class Scene
{
    //-----------------------------------------
    // The run
    //-----------------------------------------
    public static void Start(string persistentDataPath)
    {
        // Clears the objects, assets, coroutines and queued keys of any earlier run, so calling
        // Start again begins from an empty world.
        Engine.Reset();
        Directory.CreateDirectory(persistentDataPath);
        // Set before the scene is built, so any script that reads the save path in Awake or Start
        // already sees this folder.
        Application.persistentDataPath = persistentDataPath;
        // A fixed seed makes bonus rolls, enemy skins and wake-up sides repeat for the same input
        // lines.
        UnityEngine.Random.InitState(1);
        // Load keeps Build, so a later SceneManager.LoadScene rebuilds the same scene with it.
        Engine.Load(Build);
        // One frame runs at once, calling Awake and Start on the new behaviours, so the scene is
        // live before the first line arrives.
        Engine.Frame();
    }

    public static void Enter(string line)
    {
        // Splitting at most once keeps the rest of the line whole as one argument, so "Kit1.SetID
        // 2 3" yields "Kit1.SetID" and "2 3".
        string[] words = line.Trim().Split(' ', 2);
        KeyCode key;
        if (words[0] == "wait")
        {
            // Seconds become frames at 60 per second, rounded: "wait 0.5" runs 30 frames, and
            // "wait 0.01" gives 0.6, which rounds to 1.
            for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); i > 0; i--)
            {
                Engine.Frame();
            }
        }
        else if (words[0] == "show")
        {
            Show(words[1]);
        }
        else if (Enum.TryParse(words[0], out key) && Enum.IsDefined(key))
        {
            // A word naming a KeyCode, such as "LeftArrow", queues the key and runs one frame, in
            // which Input.GetKeyDown reports it. IsDefined turns away numbers that TryParse would
            // take but that name no key.
            Engine.Press(key);
            Engine.Frame();
        }
        else if (words[0].Contains('.'))
        {
            // The last dot splits object from method, so "Gameplay.Replay_Button" sends
            // Replay_Button to Gameplay, and "a.b.c" sends c to the object named "a.b". Find sees
            // only objects active in the hierarchy.
            int dot = words[0].LastIndexOf('.');
            GameObject target = GameObject.Find(words[0].Substring(0, dot));
            if (target == null)
            {
                Console.WriteLine("no active GameObject " + words[0].Substring(0, dot));
                return;
            }
            // The argument, if any, goes as a string, and SendMessage converts it to the method's
            // parameter type. A frame then runs so the effect shows.
            target.SendMessage(words[0].Substring(dot + 1), words.Length > 1 ? words[1] : null);
            Engine.Frame();
        }
        else if (words[0].Length > 0)
        {
            Console.WriteLine("unknown input: " + line);
        }
    }

    //-----------------------------------------
    // The scene
    //-----------------------------------------
    public static void Build()
    {
        Game game = Make("Game").AddComponent<Game>();
        Placeholders(game, game.transform);
        Sound sound = Make("Sound").AddComponent<Sound>();
        Placeholders(sound, sound.transform);
        Make("Bonus").AddComponent<Bonus>();
        // AdsService keeps its object across reloads through DontDestroyOnLoad, so on a rebuild
        // the kept one is found and no second one is made.
        if (GameObject.Find("AdsService") == null)
        {
            Make("AdsService").AddComponent<AdsService>();
        }

        Weapon_Storage storage = Make("Weapon_Storage").AddComponent<Weapon_Storage>();
        storage.weapon = new[] { Weapon("kungfu", FightMode.KungFu), Weapon("sword", FightMode.Sword),
            Weapon("stick", FightMode.Stick), Weapon("nunchaku", FightMode.KungFuAdvanced) };
        // Only the sword is flagged. Store.Start checks tweakInStore on each kit's copy of the
        // weapon.
        storage.weapon[1].GetComponent<Weapon>().tweakInStore = true;
        storage.weapon[1].GetComponent<Weapon>().flipXscale = true;

        GameObject playerObject = Make("Player");
        Player player = playerObject.AddComponent<Player>();
        player.animationManager = playerObject.AddComponent<Player_Animation_Manager>();
        player.animationManager.animationComponent = playerObject.AddComponent<Animation>();
        // The pivot sits at (0.5, 1) under the player; Player_Animation_Manager.EquipWeapon puts
        // the held weapon there.
        player.animationManager.weaponPivot = Make("weaponPivot", playerObject.transform, 0.5f, 1).transform;

        Player_Animations_Test animationsTest = Make("Player_Animations_Test").AddComponent<Player_Animations_Test>();
        animationsTest.playerAnimationManager = player.animationManager;
        animationsTest.weapon1 = storage.weapon[1];
        animationsTest.weapon2 = storage.weapon[2];
        animationsTest.weapon3 = storage.weapon[3];

        Store store = Make("Store", null, 0, -6).AddComponent<Store>();
        Placeholders(store, store.transform);
        // The first call creates weaponStore as a child with its component, so weaponStore's own
        // fields, such as storeTransform, can only be filled after it.
        Placeholders(store.weaponStore, store.weaponStore.transform);
        store.coinsHighlightObject.SetActive(false);
        store.coinsStoreObject.SetActive(false);
        // Kit 1 holds the kung fu weapon, free and already bought. Kits 2 to 4 cost 40, 60 and 100
        // coins, and kit 4 starts locked.
        store.kits = new[] { Kit(store, 1, storage.weapon[0], 0, false, true), Kit(store, 2, storage.weapon[1], 40, false, false),
            Kit(store, 3, storage.weapon[2], 60, false, false), Kit(store, 4, storage.weapon[3], 100, true, false) };

        GameObject enemy = Make("Enemy");
        enemy.AddComponent<Animation>();
        EnemyCharacterController controller = enemy.AddComponent<EnemyCharacterController>();
        Placeholders(controller, enemy.transform);
        // Placeholders leaves array fields alone, so the two skins are made here.
        controller.skins = new[] { Make("skin1", enemy.transform), Make("skin2", enemy.transform) };
        Make("enemy_Shadow", Make("Player002", enemy.transform).transform);
        // The finished enemy leaves the live scene and is stored as an asset under
        // "Prefabs/Enemy", so it runs no Awake or Update itself.
        Engine.Prefab(enemy, "Prefabs/Enemy");

        Gameplay gameplay = Make("Gameplay").AddComponent<Gameplay>();
        gameplay.playerComponent = player;
        gameplay.rebriefing = Rebriefing(gameplay.gameObject);

        Make("enemyBody").AddComponent<enemyBody>();
        Make("FlippyHills").AddComponent<FlippyHillsPageOpener>();
    }

    private static Rebriefing Rebriefing(GameObject gameplay)
    {
        Rebriefing rebriefing = new Rebriefing();
        // The coin is made a template first. The TransitionCoin added next rides on every copy but
        // never runs on the template.
        rebriefing.transitionCoin = Engine.Prefab(Make("transitionCoin"));
        rebriefing.transitionCoin.AddComponent<TransitionCoin>();
        rebriefing.coinRndX = 0.3f;
        rebriefing.coinRndY = 0.3f;
        Transform panel = Make("Rebriefing").transform;
        Placeholders(rebriefing, panel);
        rebriefing.rewardCoinsDestination.localPosition = new Vector3(-2, 4, 0);
        rebriefing.prizeCoinEmitter.localPosition = new Vector3(0, 1, 0);
        rebriefing.ads_black_screen.color = new Color(0, 0, 0, 0.8f);
        // These names must match Rebriefing fields that Placeholders turned into children of the
        // panel. They start hidden until the end screen shows them.
        foreach (string name in new[] { "prizeButton", "videoButton", "AchievementIcon", "BigAchievementIcon", "KubokIcon",
            "StarShineObject", "confettiParticles", "prizeAnimation", "prizeHandsAnimation", "ads_black_screen",
            "shareMinimizeButton", "nativeShareButton", "android_share_twitter", "android_share_instagram", "noAdsButtonPivot" })
        {
            panel.Find(name).gameObject.SetActive(false);
        }

        // Each button sends the named method to the Gameplay object when clicked, so the names
        // must match Gameplay's button methods.
        Button(rebriefing.replayButton.gameObject, gameplay, "Replay_Button");
        Button(rebriefing.videoButton, gameplay, "Video_Button");
        Button(rebriefing.prizeButton, gameplay, "Prize_Button");
        Button(rebriefing.prizeAnimation.gameObject, gameplay, "Prize_Touch");
        Button(rebriefing.shareButton.gameObject, gameplay, "Share_Button");
        Button(rebriefing.shareMinimizeButton.gameObject, gameplay, "Share_Minimize_Button");
        Button(rebriefing.noAdsButtonPivot, gameplay, "NoAds_Button");
        return rebriefing;
    }

    private static GameObject Weapon(string name, FightMode fightMode)
    {
        GameObject weaponObject = Make(name);
        Weapon weapon = weaponObject.AddComponent<Weapon>();
        // Component.name writes the GameObject's name, and Kit reads it back as the weapon name.
        weapon.name = name;
        weapon.fightMode = fightMode;
        weapon.model = Make("model", weaponObject.transform);
        return Engine.Prefab(weaponObject);
    }

    private static WeaponStoreKit Kit(Store store, int number, GameObject weapon, int price, bool isLocked, bool isPurchased)
    {
        // Kits sit 3 units apart on x, kit 1 at 0 and kit 4 at 9, matching the bounds width of 3
        // that Store.Update slides by.
        WeaponStoreKit kit = Make("Kit" + number, store.weaponStore.storeTransform, (number - 1) * 3, 0).AddComponent<WeaponStoreKit>();
        kit.weaponName = weapon.GetComponent<Weapon>().name;
        kit.coinPrise = price;
        kit.bounds = new Vector2(3, 4);
        kit.isLocked = isLocked;
        kit.isPurchased = isPurchased;
        kit.weaponModel = UnityEngine.Object.Instantiate(weapon);
        kit.weaponModel.transform.SetParent(kit.transform);
        // Placeholders runs last, so weaponModel and the other fields set above are kept, and only
        // empty object fields get placeholders.
        Placeholders(kit, kit.transform);
        return kit;
    }

    private static void Button(GameObject buttonObject, GameObject target, string message)
    {
        // A placeholder field typed as Button2D already carries the component, so it is reused
        // rather than doubled.
        Button2D button = buttonObject.GetComponent<Button2D>() ?? buttonObject.AddComponent<Button2D>();
        button.target = target;
        button.message = message;
    }

    private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Walks the public fields of target and fills each null one. An AudioClip gets a bare named
    /// clip, a GameObject or Transform gets a new child of parent, and a component type gets a new
    /// child carrying that component. Fields already set, value types and arrays are left as they
    /// are.
    /// </summary>
    private static void Placeholders(object target, Transform parent)
    {
        foreach (FieldInfo field in target.GetType().GetFields())
        {
            Type type = field.FieldType;
            if (field.GetValue(target) != null)
            {
                continue;
            }
            if (type == typeof(AudioClip))
            {
                field.SetValue(target, new AudioClip { name = field.Name });
            }
            else if (type == typeof(GameObject) || type == typeof(Transform))
            {
                GameObject go = Make(field.Name, parent);
                field.SetValue(target, type == typeof(Transform) ? go.transform : go);
            }
            else if (type.IsSubclassOf(typeof(Component)))
            {
                // AddComponent is generic, so reflection closes it over the field's type before
                // calling it on the new child.
                field.SetValue(target, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(Make(field.Name, parent), null));
            }
        }
    }

    //-----------------------------------------
    // The Inspector
    //-----------------------------------------
    private static void Show(string name)
    {
        // Searching Engine.objects directly also finds inactive objects, unlike GameObject.Find,
        // but not templates, which were taken off that list.
        GameObject go = Engine.objects.Find(o => o.name == name);
        if (go == null)
        {
            Console.WriteLine("no GameObject " + name);
            return;
        }
        Console.WriteLine(name + (go.activeInHierarchy ? "" : " (inactive)") + " at " + go.transform.position);
        foreach (Component component in go.GetComponents<Component>())
        {
            Console.WriteLine("  " + component.GetType().Name);
            foreach (FieldInfo field in component.GetType().GetFields())
            {
                Print(field.Name, field.GetValue(component), "    ", 3);
            }
        }
    }

    /// <summary>
    /// Arrays of expandable elements and [Serializable] classes print a header, then one line per
    /// element, field or property, with depth dropping by one each level. At depth 0, or for
    /// anything else, the value goes on a single line.
    /// </summary>
    private static void Print(string label, object value, string indent, int depth)
    {
        Type type = value == null ? null : value.GetType();
        if (depth > 0 && value is Array array && Expanded(type.GetElementType()))
        {
            Console.WriteLine(indent + label + ":");
            for (int i = 0; i < array.Length; i++)
            {
                Print(label + "[" + i + "]", array.GetValue(i), indent + "  ", depth - 1);
            }
        }
        else if (depth > 0 && value != null && Expanded(type))
        {
            Console.WriteLine(indent + label + ":");
            foreach (FieldInfo field in type.GetFields())
            {
                Print(field.Name, field.GetValue(value), indent + "  ", depth - 1);
            }
            foreach (PropertyInfo property in type.GetProperties())
            {
                Print(property.Name, property.GetValue(value), indent + "  ", depth - 1);
            }
        }
        else
        {
            Console.WriteLine(indent + label + " = " + Text(value));
        }
    }

    private static bool Expanded(Type type)
    {
        return type.IsClass && type != typeof(string) && !type.IsArray && !typeof(Delegate).IsAssignableFrom(type)
            && type.IsDefined(typeof(SerializableAttribute), false);
    }

    private static string Text(object value)
    {
        if (value is UnityEngine.Object unityObject)
        {
            // A destroyed Unity object compares equal to null through its == operator, so it
            // prints "null" rather than its old name.
            return unityObject == null ? "null" : unityObject.name;
        }
        if (value is Array array)
        {
            return "[" + string.Join(", ", array.Cast<object>().Select(Text)) + "]";
        }
        if (value is IFormattable formattable)
        {
            return formattable.ToString(null, CultureInfo.InvariantCulture);
        }
        return value == null ? "null" : value.ToString();
    }
}
