// The start: does the engine's part and no more. It registers the Splash and Play scenes, builds them
// in code from the classes of src/ with their fields wired as the scenes would, runs the frame loop of
// stubs/, and turns typed commands into the player's touches and the physics' trigger events.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>
    /// Command and Click read this: the first word picks the case and the rest is the argument, so
    /// an unknown first word just prints this list again.
    /// </summary>
    const string Help = "commands: tap X (0-480) | fall get|bonus|water N | click items|close|buy0-3|use0-3|options|shadow on|off|delete|share TEXT|link URL"
        + " | type TEXT | wait S | show | quit";

    public static void Main()
    {
        // This is set before Boot because PlayerPrefs reads its file only once, on the first
        // GetInt or SetInt, and a file named after that first access would never be read.
        PlayerPrefs.file = "playerprefs.txt";
        Boot();
        Console.WriteLine(Help);
        string line;
        // The loop stops on any of three things: Application.Quit having set quitting, end of
        // input (ReadLine gives null), or the line quit.
        while (!Application.quitting && (line = Console.ReadLine()) != null && line != "quit")
        {
            // With piped input the console does not echo what was read, so the line is printed
            // here to keep each command next to its output.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                // Methods the engine reaches by name run through reflection, which wraps their
                // exceptions, so the inner exception carries the useful message. A failing command
                // only prints it, and the loop goes on.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    /// <summary>Registers the scenes, loads Splash, and runs the frames in which it loads Play and Play starts.</summary>
    public static void Boot()
    {
        Application.scenes["Splash"] = () => new GameObject("Splash", typeof(ZalritraSplash));
        Application.scenes["Play"] = BuildPlay;
        Application.LoadLevel("Splash");
        // Frame starts only the behaviours that were live when it began, so objects built during
        // one frame wait until the next Frame for their own Start; hence two frames here.
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// A new GameObject begins as a root. SetParent moves it under parent, or back among the roots
    /// when parent is null, and with worldPositionStays false its local position stays zero.
    /// </summary>
    static GameObject New(string name, Transform parent, params Type[] components)
    {
        GameObject g = new GameObject(name, components);
        g.transform.SetParent(parent, false);
        return g;
    }

    /// <summary>
    /// T is attached after the extra types. The result is the first component assignable to T,
    /// which is that one unless an extra type is T or derives from it.
    /// </summary>
    static T Add<T>(string name, Transform parent, params Type[] more) => New(name, parent, more.Append(typeof(T)).ToArray()).GetComponent<T>();

    /// <summary>
    /// Passing RectTransform makes the GameObject constructor use it as the transform instead of
    /// attaching it as a second component.
    /// </summary>
    static T UI<T>(string name, Transform parent, params Type[] more) => Add<T>(name, parent, more.Append(typeof(RectTransform)).ToArray());

    static Text Label(string name, Transform parent, string text)
    {
        Text label = UI<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// This sets the position relative to the parent and returns the object, so a Select can turn
    /// components into a GameObject array in one step.
    /// </summary>
    static GameObject At(Component c, float x, float y)
    {
        c.transform.localPosition = new Vector3(x, y, 0);
        return c.gameObject;
    }

    /// <summary>
    /// The name is all a clip holds; AudioSource.PlayOneShot prints it.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>A medal: the tagged parent with its price, and a child tagged Item with the trigger collider.</summary>
    static GameObject MedalPrefab(string name, int price, Transform prefabs)
    {
        // The medal itself carries Medal, Rigidbody and the price but no collider, so
        // GetComponentInChildren<Collider> on it reaches the child made below, which the fall
        // command relies on.
        GameObject medal = New(name, prefabs, typeof(Medal), typeof(Rigidbody));
        medal.tag = "Item";
        medal.GetComponent<Medal>().price = price;
        New(name + "の当たり", medal.transform, typeof(Collider)).tag = "Item";
        return medal;
    }

    static void BuildPlay()
    {
        Transform prefabs = New("Prefabs", null).transform;
        // Everything under Prefabs is inactive in hierarchy, so its scripts get no Start or
        // Update. Instantiate clones them as new roots, and those are active because each prefab's
        // own activeSelf is true.
        prefabs.gameObject.SetActive(false);
        Transform canvas = New("Canvas", null, typeof(RectTransform)).transform;
        Camera camera = Add<Camera>("Main Camera", null);
        camera.transform.position = new Vector3(0, 8, -6);
        Light light = Add<Light>("Directional Light", null);
        light.shadows = LightShadows.Hard;
        GameObject medals = New("メダル達", null);

        PlaySceneManager manager = Add<PlaySceneManager>("PlaySceneManager", null);
        // This holds one count per item, indexed by the itemId 0 to 3 that the panels below
        // receive.
        manager.所持アイテム量 = new int[4];
        manager.投入物 = new[] { MedalPrefab("メダル", 1, prefabs), MedalPrefab("銀メダル", 2, prefabs), MedalPrefab("大メダル", 5, prefabs), MedalPrefab("金メダル", 10, prefabs) };
        manager.specialItems = new[] { null, MedalPrefab("ダイヤ", 40, prefabs), MedalPrefab("宝", 55, prefabs) };
        manager.スコアテキスト = Label("Score", canvas, "0");
        manager.tutorialPanel = Label("Tutorial", canvas, "tutorial").gameObject;
        manager.tutorialPanel.SetActive(false);

        LevelManager levels = Add<LevelManager>("LevelManager", null);
        levels.レベルテキスト = Label("Level", canvas, "0");
        levels.bar = UI<Image>("Bar", canvas).gameObject;
        PopWindow pop = UI<PopWindow>("PopWindow", canvas, typeof(Animator));
        Label("PopText", pop.transform, "");
        levels.ポップウィンドウ = pop.gameObject;
        manager.levelManager = levels.gameObject;

        ThrowInLimitter limitter = UI<ThrowInLimitter>("ThrowInLimitter", canvas);
        // Four images are spaced along x: i = 0..3 gives 0, 40, 80 and 120, relative to the
        // limiter.
        limitter.residualImage = Enumerable.Range(0, 4).Select(i => At(UI<Image>("残り" + i, limitter.transform), i * 40, 0)).ToArray();
        MedalLauncher launcher = Add<MedalLauncher>("MedalLauncher", null, typeof(AudioSource));
        launcher.投入音 = Clip("投入音");
        launcher.sceneManager = manager.gameObject;
        launcher.medalParent = medals;
        launcher.throwLimitter = limitter.gameObject;

        PhysicMaterial normal = new PhysicMaterial("default"), slippery = new PhysicMaterial("slippery");
        PusherMovePart pusher = Add<PusherMovePart>("Pusher", null, typeof(Rigidbody), typeof(BoxCollider));
        pusher.速さ = 1;
        pusher.幅 = 1;
        pusher.transform.position = new Vector3(0, 0.5f, 3);
        pusher.GetComponent<BoxCollider>().material = normal;

        GetPointEffect effect = UI<GetPointEffect>("GetPointEffect", canvas);
        effect.pointGetEffectPrefab = New("PointEffect", prefabs, typeof(RectTransform));
        Label("PointText", effect.pointGetEffectPrefab.transform, "");
        GetZone get = Add<GetZone>("get", null, typeof(AudioSource));
        get.ぽこ音 = Clip("ぽこ音");
        get.playSceneManager = manager.gameObject;
        get.getPointEffect = effect.gameObject;

        Slot slot = UI<Slot>("Slot", canvas, typeof(AudioSource));
        slot.slotSe = Clip("slotSe");
        slot.medalBonusSe = Clip("medalBonusSe");
        slot.banzaiSe = Clip("banzaiSe");
        slot.medalParent = medals;
        slot.levelManager = levels.gameObject;
        slot.sceneManager = manager.gameObject;
        slot.pop = pop.gameObject;
        // Each reel is two images named after it, such as Left0 and Left1.
        Func<string, GameObject[]> reel = name => Enumerable.Range(0, 2).Select(i => UI<Image>(name + i, slot.transform).gameObject).ToArray();
        slot.slotLeft = reel("Left");
        slot.slotCenter = reel("Center");
        slot.slotRight = reel("Right");
        // Seven lamps are made gray first and then placed by index at x = 0, 30, … 180 and y =
        // -250; the index of the second Select is what spaces them.
        slot.slotStock = Enumerable.Range(0, 7).Select(i => UI<Image>("Stock" + i, slot.transform)).Select((lamp, i) =>
        {
            lamp.color = Color.gray;
            return At(lamp, i * 30, -250);
        }).ToArray();

        BonusZone bonus = Add<BonusZone>("bonus", null, typeof(Rigidbody));
        bonus.transform.position = new Vector3(0, -1, -2);
        bonus.ボーナス音 = Clip("ボーナス音");
        bonus.playSceneManager = manager.gameObject;
        bonus.メダル達 = medals;
        bonus.slotMachine = slot.gameObject;

        WaterSurface water = Add<WaterSurface>("water", null, typeof(Renderer), typeof(WaterFlow));
        water.transform.position = new Vector3(0, -3, -3);
        water.水しぶきパーティクル = New("水しぶき", prefabs, typeof(DestroyWithTime));
        water.水しぶきパーティクル.GetComponent<DestroyWithTime>().timeToDestroy = 1;

        HandScript hand = Add<HandScript>("Hand", null, typeof(Animator), typeof(AudioSource));
        hand.daibanSound = Clip("daibanSound");
        hand.slipperyPMaterial = slippery;
        hand.defaultPMaterial = normal;
        hand.pusherPart = pusher.gameObject;
        hand.mainCamera = camera.gameObject;
        hand.メダル達 = medals;
        hand.台バン振幅 = 0.5f;
        hand.壁時間 = 10;

        // The item menu: a panel an item, whose use button spends one, starts the effect and closes the menu.
        GameObject itemMenu = New("ItemMenu", canvas, typeof(RectTransform));
        // This is indexed by item id, so the use button of item 2 calls RubLotion(10).
        Action[] effects = { hand.台バン, hand.壁化, () => hand.RubLotion(10), () => hand.MoonGravity(10) };
        // These are indexed by item id too: item 2 costs 30 and has openLevel 4, so its lock label
        // reads Lv4.
        int[] prices = { 10, 20, 30, 40 }, openLevels = { 0, 2, 4, 6 };
        for (int i = 0; i < 4; i++)
        {
            // A for loop shares one i across all iterations, so a lambda that captured i would see
            // 4 once the loop ends; id holds this iteration's value. effects[i] in the second
            // listener is read at once, not captured, so it is unaffected.
            int id = i;
            ItemPanel panel = UI<ItemPanel>("Item" + i, itemMenu.transform);
            panel.playSceneManager = manager;
            panel.itemId = i;
            panel.itemPrice = prices[i];
            panel.openLevel = openLevels[i];
            panel.lockedPanel = Label("Lock" + i, panel.transform, "Lv" + openLevels[i]).gameObject;
            panel.使うボタン = UI<Button>("Use" + i, panel.transform);
            panel.使うボタンテキスト = Label("UseText" + i, panel.使うボタン.transform, "");
            panel.buyButton = UI<Button>("Buy" + i, panel.transform);
            Label("BuyText" + i, panel.buyButton.transform, prices[i] + "P");
            // Both buttons start off, and Click refuses a button while its interactable is false.
            panel.使うボタン.interactable = panel.buyButton.interactable = false;
            panel.buyButton.onClick.AddListener(panel.BuyItem);
            panel.使うボタン.onClick.AddListener(() => manager.アイテム消費(id));
            panel.使うボタン.onClick.AddListener(effects[i]);
            panel.使うボタン.onClick.AddListener(() => itemMenu.SetActive(false));
        }
        OptionPanel options = UI<OptionPanel>("OptionMenu", canvas);
        options.lightObject = light.gameObject;
        // The order is fixed: Click opens index 0 for items and index 1 for options, and looks up
        // the item panels under index 0.
        manager.setActiveFalseObjects = new[] { itemMenu, options.gameObject };

        CommandScript command = UI<CommandScript>("CommandBox", canvas, typeof(InputField));
        command.inputField = command.GetComponent<InputField>();
        UI<DebugText>("DebugText", canvas, typeof(Text));
        New("AdMob", null, typeof(AdMob));
        New("Links", null, typeof(OpenUrl), typeof(Share));
    }

    /// <summary>Does what one typed line asks: a touch, a trigger event, frames to run, or the screen to print.</summary>
    public static void Command(string line)
    {
        // The split gives at most two parts, so an argument keeps its spaces: "share hello world"
        // gives share and "hello world".
        string[] words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap":
                // Only x carries the tap, with y and z at 0. 投入 is called directly during this
                // command, not in a later frame.
                Input.mousePosition = new Vector3(float.Parse(arg), 0, 0);
                Object.FindObjectOfType<MedalLauncher>().投入();
                break;
            case "fall":
                // This expects a zone name and a medal index, as in "fall get 0". The zone is the
                // active object with exactly that name, and the medal is the child at that index
                // under the launcher's medal parent. A missing part, an unknown zone or a bad
                // index throws, and Main prints the error.
                string[] zoneAndIndex = arg.Split(' ');
                Transform medal = Object.FindObjectOfType<MedalLauncher>().medalParent.transform.GetChild(int.Parse(zoneAndIndex[1]));
                // SendMessage calls OnTriggerEnter on each MonoBehaviour of the zone with the
                // medal's child collider, standing in for the physics; a behaviour without that
                // method is skipped.
                GameObject.Find(zoneAndIndex[0]).SendMessage("OnTriggerEnter", medal.GetComponentInChildren<Collider>());
                break;
            case "click":
                Click(arg.Split(' ', 2));
                break;
            case "type":
                CommandScript box = Object.FindObjectOfType<CommandScript>();
                // The field is filled and CommandEnter is called, as if the player had entered the
                // text.
                box.inputField.text = arg;
                box.CommandEnter();
                break;
            case "wait":
                // Each Frame advances time by 1/32 s, so wait 1 runs 32 frames and wait 0.1 runs 4
                // (t = 0, 0.03125, 0.0625, 0.09375); wait 0 runs none.
                for (float t = 0; t < float.Parse(arg); t += Time.deltaTime)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
    }

    static void Click(string[] words)
    {
        string value = words.Length > 1 ? words[1] : "";
        PlaySceneManager manager = Object.FindObjectOfType<PlaySceneManager>();
        OptionPanel options = Object.FindObjectOfType<OptionPanel>();
        switch (words[0])
        {
            case "items":
                // SetActive(true) also calls OnEnable on each object under the menu that becomes
                // active.
                manager.setActiveFalseObjects[0].SetActive(true);
                break;
            case "options":
                manager.setActiveFalseObjects[1].SetActive(true);
                break;
            case "close":
                // close hides both menus, whichever one is open.
                foreach (GameObject menu in manager.setActiveFalseObjects)
                {
                    menu.SetActive(false);
                }
                break;
            case "shadow":
                // Any value other than on, including no value, turns shadows off.
                options.RenderShadow(value == "on");
                break;
            case "delete":
                options.DeleteAllData();
                break;
            case "share":
                Object.FindObjectOfType<Share>().ShareText(value);
                break;
            case "link":
                Object.FindObjectOfType<OpenUrl>().OpenLink(value);
                break;
            case string name when name.StartsWith("buy") || name.StartsWith("use"):
                // The number after buy or use is the panel's index in creation order, so buy2
                // picks Item2. The panels are found even while the menu is hidden, and the check
                // below then refuses the click.
                ItemPanel panel = manager.setActiveFalseObjects[0].GetComponentsInChildren<ItemPanel>()[int.Parse(name.Substring(3))];
                Button button = name.StartsWith("buy") ? panel.buyButton : panel.使うボタン;
                // As in Unity, a button that is off or hidden ignores a click.
                if (button.interactable && button.gameObject.activeInHierarchy) button.onClick.Invoke();
                else Console.WriteLine(name + " can't be pressed");
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
    }

    static void Show()
    {
        // Time.time is the engine's accumulated frame time.
        Console.WriteLine($"time {Time.time:F2}  gravity {Physics.gravity}");
        // Objects come roots first and then depth first through their children, so each one prints
        // right after its parent. An inactive object and everything under it are left out.
        foreach (Transform t in Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.activeInHierarchy))
        {
            string shows = string.Join("  ", t.gameObject.GetComponents<Component>().Select(Describe).Where(s => s != null));
            int depth = 0;
            // Depth counts the parents, and each one adds two spaces of indent.
            for (Transform p = t.parent; p != null; p = p.parent) depth++;
            Console.WriteLine(new string(' ', 2 * depth) + t.gameObject.name + (shows == "" ? "" : ": " + shows));
        }
    }

    /// <summary>
    /// The first matching arm wins. A component that matches no arm gives null, which Show drops,
    /// so a collider with no material prints nothing.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        Text text => "\"" + text.text + "\"",
        InputField field => "[" + field.text + "]",
        Button button => button.interactable ? "(button)" : "(button off)",
        Image image => image.color + " at " + image.transform.localPosition,
        Rigidbody body => "at " + body.transform.position + " velocity " + body.velocity,
        Camera camera => "at " + camera.transform.position,
        Collider collider when collider.material != null => "material " + collider.material.name,
        Animator animator => string.Join(" ", animator.parameters.Select(p => p.Key + "=" + p.Value)),
        Light light => "shadows " + light.shadows,
        Renderer renderer => "offset " + renderer.material.mainTextureOffset,
        _ => null
    };
}
