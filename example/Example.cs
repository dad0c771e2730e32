// Does the engine's part for the scripts in src/: builds the game's scene in code as a scene load
// would (each object inactive, its serialized fields set, then activated), feeds the commands typed
// on standard input as keyboard and mouse, runs 60 frames a second through Engine.Step, and prints
// the state after each command. Every rule of the game is the scripts' own.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Example
{
    const string Usage = "commands: w|a|s|d|wd... N [shift], jump, mouse X Y N, press e|i, click 0-9|equipado, wait N";

    public static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var g = new GameObject(name);
        // A new object starts active, and the engine runs Awake as soon as a script is added to an
        // active object. Deactivating it first lets Add set every field before the later
        // SetActive(true) runs Awake.
        g.SetActive(false);
        g.transform.parent = parent;
        g.transform.position = position;
        return g;
    }

    // fields: name, value, name, value... as the Inspector left them.
    public static T Add<T>(GameObject g, params object[] fields) where T : Component
    {
        T component = g.AddComponent<T>();
        // Takes the arguments in pairs, so fields[0] names the field that gets fields[1], and so
        // on. An odd count throws IndexOutOfRangeException. A value whose type does not fit the
        // field throws ArgumentException from SetValue.
        for (int i = 0; i < fields.Length; i += 2) Field(typeof(T), (string)fields[i]).SetValue(component, fields[i + 1]);
        return component;
    }

    /// <summary>
    /// Reads a field by name even when it is private, as Main does for the corral's "animals" list.
    /// </summary>
    public static V Get<V>(object component, string name) => (V)Field(component.GetType(), name).GetValue(component);

    /// <summary>
    /// GetField on a derived type does not return a private field declared in a base class, so the
    /// lookup climbs through BaseType until some class declares the name.
    /// </summary>
    static FieldInfo Field(Type type, string name) =>
        type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);

    public static void Frames(int count)
    {
        // Each step asks for 1/60 s, which Engine.Step multiplies by Time.timeScale. With
        // timeScale 1, "wait 60" moves Time.time on by 1.00 s; with timeScale 0, it moves on by
        // nothing.
        for (int i = 0; i < count; i++) Engine.Step(1 / 60f);
    }

    // A prefab stays inactive, as an asset does.
    public static AdvancedItem Item(string name, Vector3 position, string tag = "Untagged", bool prefab = false)
    {
        GameObject g = Make(name, position);
        g.tag = tag;
        // The trigger box is half a unit on each side.
        g.AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
        // Sprite.Create copies the texture's name, so each icon carries the item's name, and the
        // report prints icons by that name.
        var item = Add<AdvancedItem>(g, "itemName", name, "icon", Sprite.Create(new Texture2D(32, 32) { name = name }));
        // With prefab true the object is never activated. Its scripts never awake, and
        // FindGameObjectWithTag skips it.
        g.SetActive(!prefab);
        return item;
    }

    /// <summary>
    /// Stores seconds as a sample count at 44100 Hz, which AudioClip turns back into a length. For
    /// example, 0.5 s gives 22050 samples, and 22050 / 44100 = 0.5.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    // The ground, its top at y = 0, and the layers as the project's settings name them.
    public static void Ground()
    {
        // These names must be set before Enemy and Main call LayerMask.GetMask("Player") and
        // GetMask("Terreno"), so Main calls Ground first.
        LayerMask.SetLayerName(8, "Terreno");
        LayerMask.SetLayerName(9, "Player");
        GameObject ground = Make("Suelo", new Vector3(0, -0.5f, 0));
        ground.layer = 8;
        // A box 1 high centred at y -0.5 spans y -1 to 0. Being 200 wide, it reaches 100 units
        // from the origin each way.
        ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        ground.SetActive(true);
    }

    // The player, standing at the origin facing +z, with its hand at its centre and the camera above.
    public static GameObject Player(AdvancedItem[] itemList, AdvancedItem equipedItem, GameObject dieObject)
    {
        GameObject player = Make("Jugador", new Vector3(0, 1, 0));
        player.tag = "Player";
        player.layer = 9;
        // Make sets the parent before the position, so the position is a world one. Under the
        // player at y 1, the camera gets local y 0.6 and the hand local zero.
        GameObject camera = Make("Camara", new Vector3(0, 1.6f, 0), player.transform);
        camera.tag = "MainCamera";
        GameObject hand = Make("Mano", new Vector3(0, 1, 0), player.transform);
        // The children become activeSelf now but only activeInHierarchy once the player is
        // activated.
        camera.SetActive(true);
        hand.SetActive(true);
        var controller = player.AddComponent<CharacterController>();
        controller.height = 2;
        controller.radius = 0.5f;
        Add<PrimeraPersona>(player, "Steps", new[] { Clip("paso1", 0.5f), Clip("paso2", 0.5f) }, "JumpSound", Clip("salto", 0.3f), "LandSound", Clip("aterrizaje", 0.3f));
        Add<Interactor>(player, "range", 3f, "interactionKey", KeyCode.E);
        Add<AdvancedItemInventory>(player, "itemList", itemList, "equipedItem", equipedItem, "hand", hand);
        // The dieObject passed in is Main's gameOver object, which stays inactive until a script
        // activates it.
        Add<Life>(player, "isPlayer", true, "hasMaxLife", true, "life", 100, "waitTilDie", 2f, "dieObject", dieObject);
        // Awakens the player's scripts in the order they were added, then its children.
        player.SetActive(true);
        return player;
    }

    // The inventory menu, inactive, with its 10 slots and the equipped one (the last), and its controller on key I.
    public static (AdvancedItemMenu, GameObject[]) Menu(AdvancedItemInventory inventory)
    {
        GameObject menuObject = Make("Menu", Vector3.zero);
        GameObject panel = Make("Panel", Vector3.zero, menuObject.transform);
        // Builds 11 slots. Indices 0 to 9 go under the panel as "Casilla0" to "Casilla9", and
        // index 10, "Equipado", sits directly under the menu object.
        GameObject[] slots = Enumerable.Range(0, 11).Select(i => Make(i < 10 ? "Casilla" + i : "Equipado", Vector3.zero, i < 10 ? panel.transform : menuObject.transform)).ToArray();
        foreach (GameObject slot in slots)
        {
            slot.AddComponent<Image>();
            slot.AddComponent<Button>();
            slot.AddComponent<AdvancedItemMenuSlot>();
            slot.SetActive(true);
        }
        panel.SetActive(true);
        // The menu object itself is never activated here, so the menu starts closed.
        var menu = Add<AdvancedItemMenu>(menuObject, "mainInventoryPanel", panel, "inventory", inventory, "equipedItem", slots[10].GetComponent<AdvancedItemMenuSlot>(), "pause", true, "cursorVisible", true);
        // The controller lives on its own active object, because an inactive object's scripts get
        // no Update and so could never reopen the menu.
        Add<AdvancedInventoryMenuController>(Make("MenuInventario", Vector3.zero), "menuItems", menu, "tecla", KeyCode.I).gameObject.SetActive(true);
        return (menu, slots);
    }

    /// <summary>
    /// Calls whatever listeners are registered on the button, as a mouse click would.
    /// </summary>
    public static void Click(GameObject slot) => slot.GetComponent<Button>().onClick.Invoke();

    public static GameObject Enemy<T>(string name, Vector3 position, params object[] fields) where T : Component
    {
        GameObject g = Make(name, position);
        // A turn of 180 degrees about y faces −z, so enemies placed at z 12 face the player at the
        // origin.
        g.transform.rotation = Quaternion.Euler(0, 180, 0);
        g.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        g.AddComponent<NavMeshAgent>().speed = 1.5f;
        g.AddComponent<Animator>();
        Add<Life>(g, "life", 50, "waitTilDie", 1f);
        // The fixed fields come first and the caller's extra pairs are appended, and Add sets them
        // in order. The mask is boxed as LayerMask because GetMask returns an int, which SetValue
        // would reject for a LayerMask field.
        Add<T>(g, new object[] { "radioVision", 7f, "radioFrenado", 1.5f, "anguloDeVision", 60f, "detectLayers", (LayerMask)LayerMask.GetMask("Player"),
            "capaObjetivo", "Player", "esperaRegreso", 2f, "damage", 20, "esperaAtaque", 2 }.Concat(fields).ToArray());
        g.SetActive(true);
        return g;
    }

    public static void Main()
    {
        // A fixed seed makes every run draw the same random numbers, so the same input gives the
        // same output.
        UnityEngine.Random.InitState(7);
        Ground();
        GameObject gameOver = Make("Game Over", Vector3.zero);
        var list = new AdvancedItem[10];
        // Only slot 0 starts filled; the other nine entries stay null and print as "-".
        list[0] = Item("Semillas", Vector3.zero, prefab: true);
        GameObject player = Player(list, Item("Regadera", Vector3.zero, prefab: true), gameOver);
        var inventory = player.GetComponent<AdvancedItemInventory>();

        // Placed 2 units ahead of the player, which faces +z, so it lies within the Interactor's
        // range of 3.
        Item("Azada", new Vector3(0, 1, 2));
        Item("Gallina", new Vector3(2, 1, 0), "Animal");
        GameObject corralObject = Make("Corral", new Vector3(-3, 1, 0));
        corralObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        var corral = Add<corral>(corralObject, "animalTag", "Animal");
        corralObject.SetActive(true);

        var enemies = new[] {
            Enemy<EnemigoSeguimiento>("Lobo", new Vector3(0, 1, 12)),
            Enemy<EnemigoSeguimiento2>("Jabali", new Vector3(12, 1, 12), "rangoMovimiento", 3f, "tiempoCambioDestino", 3f) };

        GameObject animal = Make("Oveja", new Vector3(-8, 0, -8));
        Add<MovimientoAleatorio>(animal, "velocidad", 1f, "capaTerreno", (LayerMask)LayerMask.GetMask("Terreno"));
        animal.SetActive(true);

        var (menu, slots) = Menu(inventory);
        var controller = player.GetComponent<CharacterController>();
        var audio = player.GetComponent<AudioSource>();
        var life = player.GetComponent<Life>();
        // The camera is the first child, because Player parents it before the hand.
        Transform camera = player.transform.GetChild(0);

        string Name(AdvancedItem item) => item != null ? item.itemName : "-";
        string Names(IEnumerable<string> names) => "[" + string.Join(", ", names) + "]";
        // Counts the clips already reported, so each report lists only the sounds played since the
        // last command.
        int heard = 0;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // An empty or blank line gives no words, which Run rejects like any unknown command.
            string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                Run(words, slots);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(Usage);
                continue;
            }
            Transform body = player.transform;
            // eulerAngles returns 0 to 360 degrees, so angles above 180 are shown as negative. For
            // example, 350 prints as -10.
            float pitch = camera.localEulerAngles.x;
            Console.WriteLine($"t {Time.time:F2}s | player {body.position} yaw {body.rotation.eulerAngles.y:F0} pitch {(pitch > 180 ? pitch - 360 : pitch):F0} grounded {controller.isGrounded} | life {life.get_Life()}");
            Console.WriteLine($"  equipped {Name(inventory.getEquiped())} | slots {Names(Enumerable.Range(0, 10).Select(i => Name(inventory.getItem(i))))}");
            Console.WriteLine($"  menu {(menu.gameObject.activeSelf ? "open" : "closed")} icons {Names(slots.Select(s => s.GetComponent<Image>().sprite?.name ?? "-"))} pointer {Cursor.texture?.name ?? "arrow"}"
                + $" | cursor {(Cursor.visible ? "visible" : "hidden")} {Cursor.lockState} | timeScale {Time.timeScale}");
            Console.WriteLine($"  sounds {Names(audio.played.Skip(heard).Select(c => c.name))}");
            // The played list only grows, so its count marks where the next report starts.
            heard = audio.played.Count;
            foreach (GameObject enemy in enemies)
            {
                // An enemy destroyed by its Life compares equal to null but still reports its
                // name.
                var anim = enemy ? enemy.GetComponent<Animator>() : null;
                Console.WriteLine($"  {enemy.name} " + (enemy ? $"{enemy.transform.position} caminando {anim.GetBool("caminando")} atacando {anim.GetBool("atacando")} die {anim.GetBool("die")}" : "destroyed"));
            }
            Console.WriteLine($"  oveja {animal.transform.position} | corral {Names(Get<List<AdvancedItem>>(corral, "animals").Select(Name))} | game over {(gameOver.activeSelf ? "shows" : "hidden")}");
        }
    }

    static void Run(string[] words, GameObject[] slots)
    {
        int Number(int i) => int.Parse(words[i]);
        // An empty command becomes "", which matches no case and falls to default.
        switch (words.Length > 0 ? words[0] : "")
        {
            case "jump":
                Press(KeyCode.Space);
                break;
            case "press" when words.Length == 2:
                Press(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "click" when words.Length == 2:
                // "click 12" maps to index -1 and throws IndexOutOfRangeException; "click x"
                // throws FormatException. Either way the usage line is printed.
                Click(slots[words[1] == "equipado" ? 10 : Number(1) is int n && n < 10 ? n : -1]);
                break;
            case "wait" when words.Length == 2:
                Frames(Number(1));
                break;
            case "mouse" when words.Length == 4:
                // The mouse deltas stay the same on every one of the N frames, then return to 0 so
                // later waits do not keep turning.
                Input.SetAxis("Mouse X", float.Parse(words[1]));
                Input.SetAxis("Mouse Y", float.Parse(words[2]));
                Frames(Number(3));
                Input.SetAxis("Mouse X", 0);
                Input.SetAxis("Mouse Y", 0);
                break;
            // Accepts any word made only of w, a, s and d, followed by a frame count and an
            // optional "shift".
            case string keys when keys.Length > 0 && keys.All("wasd".Contains) && (words.Length == 2 || words.Length == 3 && words[2] == "shift"):
                // The count is parsed before any input is set, so a bad count leaves the input
                // untouched.
                int frames = Number(1);
                // Opposite keys cancel: "ws" gives Vertical 0, and "wd" gives Vertical 1 and
                // Horizontal 1.
                Input.SetAxis("Vertical", (keys.Contains('w') ? 1 : 0) - (keys.Contains('s') ? 1 : 0));
                Input.SetAxis("Horizontal", (keys.Contains('d') ? 1 : 0) - (keys.Contains('a') ? 1 : 0));
                Input.SetKey(KeyCode.LeftShift, words.Length == 3);
                Frames(frames);
                // Everything is released after the frames, so later commands start from rest.
                Input.SetAxis("Vertical", 0);
                Input.SetAxis("Horizontal", 0);
                Input.SetKey(KeyCode.LeftShift, false);
                break;
            default:
                throw new FormatException();
        }
    }

    public static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        // The key is held for exactly one frame. GetKeyDown is true only in that frame, because
        // Step clears the pressed set at the end of each frame.
        Frames(1);
        Input.SetKey(key, false);
    }
}
