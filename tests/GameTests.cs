/*
 * Tests the game by driving its single scene through Game.Boot and Game.Command text commands,
 * then reading back scene objects, saved PlayerPrefs and printed console lines. The constructor
 * resets the shared state so each test starts as a first launch. Do boots or runs commands while
 * capturing output, so sounds, ads and intents can be checked as text. The lookup helpers query
 * the live scene each time, so tests call Do() to boot before using them. Seed and Spin set the
 * random draws that the slot reads, then let one spin finish.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// The game is one process-wide scene: its tests run one at a time, each from a fresh start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Clearing PlayerPrefs makes every boot a first start with 50 points and the tutorial shown.
    /// The quit flag and gravity are also reset because delete commands set the flag and an item
    /// effect scales gravity.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Application.quitting = false;
        Physics.gravity = new Vector3(0, -9.81f, 0);
    }

    static T Find<T>() => Object.FindObjectOfType<T>();
    static PlaySceneManager Manager => Find<PlaySceneManager>();
    static Transform Medals => Find<MedalLauncher>().medalParent.transform;
    static string PopText => Find<PopWindow>().GetComponentInChildren<Text>().text;
    /// <summary>
    /// GetComponentsInChildren skips inactive children by default, so the item menu must be open
    /// ("click items") before panels can be found by index.
    /// </summary>
    static ItemPanel Panel(int id) => Manager.setActiveFalseObjects[0].GetComponentsInChildren<ItemPanel>()[id];

    /// <summary>Runs the start's commands (Boot when none) and returns what they printed.</summary>
    static string Do(params string[] lines)
    {
        // The console is restored in finally so a throwing command cannot leave later output
        // redirected.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // A call with no commands boots, and a second boot in the same test acts as a restart
            // that reads the saved PlayerPrefs.
            if (lines.Length == 0) Game.Boot();
            foreach (string line in lines) Game.Command(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static GameObject Drop(int prefab)
    {
        // Parenting under the medal parent makes the medal count in Medals.childCount and lets the
        // fall commands find it by index.
        GameObject medal = Object.Instantiate(Manager.投入物[prefab]);
        medal.transform.parent = Medals;
        return medal;
    }

    /// <summary>Seeds the slot so that its next reels read right, centre, left.</summary>
    static void Seed(int right, int center, int left)
    {
        // The search has no upper bound, so each wanted reel value must lie in 0..3 or it never
        // ends; Seed(0, 0, 0) stops at the first seed whose three draws are all 0.
        for (int seed = 0; ; seed++)
        {
            Random.seed = seed;
            if (Random.Range(0, 4) == right && Random.Range(0, 4) == center && Random.Range(0, 4) == left)
            {
                // The check used up three draws, so the seed is set again and the slot's own draws
                // repeat them.
                Random.seed = seed;
                return;
            }
        }
    }

    static void Spin(int right, int center, int left)
    {
        Seed(right, center, left);
        // Seeding must come before AddStock, and the 3.6 second wait lets the reels stop and the
        // prize pay out.
        Find<Slot>().AddStock();
        Do("wait 3.6");
    }

    [Fact]
    public void FirstStartSeedsAndShowsTutorial_RestartReadsSaves()
    {
        Do();
        Assert.Null(GameObject.Find("Splash"));
        Assert.Equal("50", Manager.スコアテキスト.text);
        Assert.True(Manager.tutorialPanel.activeSelf);
        Do("tap 240", "fall get 0", "click items", "click buy0");

        // After the restart the 40 points and the one bought item come from saves, and the
        // tutorial stays hidden because this is no longer a first start.
        Do();
        Assert.Equal("40", Manager.スコアテキスト.text);
        Assert.Equal(new[] { 1, 0, 0, 0 }, Manager.所持アイテム量);
        Assert.Equal(-80, Find<LevelManager>().bar.transform.localPosition.x);
        Assert.False(Manager.tutorialPanel.activeSelf);
    }

    [Fact]
    public void TapThrowsForAPointAndAThrow_ThrowsRefill()
    {
        Do();
        ThrowInLimitter limitter = Find<ThrowInLimitter>();
        Do("tap 240");
        // One tap costs a point, uses one of four throws and adds a medal.
        Assert.Equal((49, 3, 1), (Manager.Money, limitter.Residual, Medals.childCount));
        Do("tap 240", "tap 240", "tap 240", "tap 240");
        // Five taps spend only 4 points: the fifth finds no throws left and does nothing.
        Assert.Equal((46, 0, 4), (Manager.Money, limitter.Residual, Medals.childCount));
        Assert.All(limitter.residualImage, image => Assert.False(image.activeSelf));

        Do("wait 6");
        Assert.Equal(4, limitter.Residual);
        Assert.All(limitter.residualImage, image => Assert.True(image.activeSelf));
        Manager.Money = 0;
        // With no money a tap throws nothing, even though the throws have refilled.
        Do("tap 240");
        Assert.Equal(4, Medals.childCount);
    }

    [Fact]
    public void GetZoneScoresThePriceShowsItAndRemovesTheMedal()
    {
        Do();
        Drop(2);
        Do("fall get 0");
        Assert.Equal(55, Manager.Money);
        Assert.Equal(5, PlayerPrefs.GetInt("exp"));
        Assert.Equal("+5", Find<GetPointEffect>().GetComponentInChildren<Text>().text);
        // The medal is still present at 1.9 seconds and gone by 2.1.
        Do("wait 1.9");
        Assert.Equal(1, Medals.childCount);
        Do("wait 0.2");
        Assert.Equal(0, Medals.childCount);
    }

    [Fact]
    public void BonusPocketScoresAndSpinsOncePerMedal()
    {
        Do();
        string spins = Do("tap 100", "tap 300", "fall bonus 0", "fall bonus 1", "wait 10");
        Assert.Equal(50, Manager.Money);
        // Spins are counted from the captured "sound: slotSe" lines, one per medal that falls in
        // the bonus pocket.
        Assert.Equal(2, spins.Split('\n').Count(line => line.StartsWith("sound: slotSe")));
    }

    [Fact]
    public void SlotTriplesPayTheirPrizes()
    {
        Do();
        Spin(0, 0, 0);
        // A triple of reel 0 grants 300 exp, enough for level 7.
        Assert.Equal(300, PlayerPrefs.GetInt("exp"));
        Assert.Equal(7, Find<LevelManager>().lv);
        Spin(1, 1, 1);
        Spin(2, 2, 2);
        Assert.Equal(new[] { 40, 55 }, Enumerable.Range(0, Medals.childCount).Select(i => Medals.GetChild(i).GetComponent<Medal>().price));
        Spin(3, 3, 3);
        Assert.Equal(1, Manager.所持アイテム量[1]);
    }

    [Fact]
    public void SlotMissesPayByTheShiftedRule()
    {
        Do();
        Spin(1, 2, 1);
        Spin(3, 0, 3);
        Spin(0, 2, 1);
        // Three misses yield only two medals, priced 5 and 10.
        Assert.Equal(new[] { 5, 10 }, Enumerable.Range(0, Medals.childCount).Select(i => Medals.GetChild(i).GetComponent<Medal>().price));
    }

    [Fact]
    public void ExpGivesLevelBarAndLevelUpMessage()
    {
        PlayerPrefs.SetInt("exp", 180);
        Do();
        LevelManager levels = Find<LevelManager>();
        Assert.Equal(("6", -100f), (levels.レベルテキスト.text, levels.bar.transform.localPosition.x));
        Manager.所持ポイント加算(150);
        Assert.Equal("8", levels.レベルテキスト.text);
        // 180 + 150 = 330 exp gives level 8, and the bar sits 10 of 85 points along its 100-unit
        // travel, at about -88.24.
        Assert.Equal(-100 + 10f / 85 * 100, levels.bar.transform.localPosition.x, 3);
        Assert.Equal("レベルアップ", PopText);
    }

    [Fact]
    public void PopWindowShowsMessagesInTurn()
    {
        Do();
        Find<PopWindow>().SendPopMessage("一");
        Find<PopWindow>().SendPopMessage("二");
        Assert.Equal("一", PopText);
        // The second message waits until the first has been shown for 2 seconds.
        Do("wait 2");
        Assert.Equal("二", PopText);
    }

    [Fact]
    public void ItemMenuLocksBuysAndDisablesWhatCantBeDone()
    {
        Do();
        Do("click items");
        // At the start only item 0 is unlocked, and its use button is disabled while none are
        // owned.
        Assert.Equal(new[] { false, true, true, true }, Enumerable.Range(0, 4).Select(i => Panel(i).lockedPanel.activeSelf));
        Assert.False(Panel(0).使うボタン.interactable);
        Do("click buy0", "click buy1");
        // buy0 costs 10 points, while buy1 changes nothing because item 1 is locked.
        Assert.Equal((40, 1, 0), (Manager.Money, Manager.所持アイテム量[0], Manager.所持アイテム量[1]));
        Assert.Equal("使う(1)", Panel(0).使うボタンテキスト.text);
        Manager.Money = 5;
        Do("click close", "click items", "click buy0");
        Assert.Equal((5, false), (Manager.Money, Panel(0).buyButton.interactable));
    }

    [Fact]
    public void ItemEffectsStartAndEnd()
    {
        PlayerPrefs.SetInt("exp", 180);
        for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("Item_Number" + i, 1);
        Do();
        Animator hand = Find<HandScript>().GetComponent<Animator>();
        BoxCollider pusher = Find<PusherMovePart>().GetComponent<BoxCollider>();
        // Items 1 to 3 are used at once; their effects still hold at 9.9 seconds and have all
        // ended by 10.1.
        Do("click items", "click use1", "click items", "click use2", "click items", "click use3", "wait 9.9");
        Assert.Equal((true, "slippery", -9.81f * 0.6f), (hand.parameters["壁"], pusher.material.name, Physics.gravity.y));
        Assert.Equal(new[] { 1, 0, 0, 0 }, Manager.所持アイテム量);
        Do("wait 0.2");
        Assert.Equal((false, "default", -9.81f), (hand.parameters["壁"], pusher.material.name, Physics.gravity.y));

        Camera camera = Find<Camera>();
        Vector3 rest = camera.transform.position;
        Do("tap 240", "click items", "click use0", "wait 1");
        // Item 0 sets the thrown medal's velocity and shakes the camera for between one and two
        // seconds.
        Assert.Equal(new Vector3(0, 1, -1), Medals.GetChild(0).GetComponent<Rigidbody>().velocity);
        Assert.NotEqual(rest, camera.transform.position);
        Do("wait 1");
        Assert.Equal(rest, camera.transform.position);
    }

    [Fact]
    public void CommandBoxRunsItsTwoCommandsAndErrsOnOthers()
    {
        Do();
        InputField field = Find<CommandScript>().inputField;
        Do("type delete");
        // The commands are case-sensitive, so the lowercase form is rejected with "err".
        Assert.Equal("err", field.text);
        Do("type ARYT98");
        Assert.Equal(("AdBlock", 1), (field.text, PlayerPrefs.GetInt("AdBlock")));
        Do("type Delete");
        // The capitalised delete command clears saved data, including the AdBlock setting, and
        // quits.
        Assert.Equal((0, true), (PlayerPrefs.GetInt("AdBlock"), Application.quitting));
    }

    [Fact]
    public void AdsAreAskedForUnlessBlocked()
    {
        // A banner ad is requested at boot unless the AdBlock setting is 1.
        Assert.Contains("ad: banner INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE Banner Bottom", Do());
        PlayerPrefs.SetInt("AdBlock", 1);
        Assert.DoesNotContain("ad:", Do());
    }

    [Fact]
    public void OptionsSetShadowsAndDeleteAllData()
    {
        Do();
        Light light = Find<Light>();
        Do("click shadow off");
        Assert.Equal(LightShadows.None, light.shadows);
        Do("click shadow on");
        Assert.Equal(LightShadows.Hard, light.shadows);
        Do("click delete");
        Assert.Equal((0, true), (PlayerPrefs.GetInt("所持ポイント"), Application.quitting));
    }

    [Fact]
    public void ShareLinkMemoryAndWater()
    {
        Do();
        Assert.Contains("startActivity(android.content.Intent setAction(android.intent.action.SEND) setType(text/plain) putExtra(android.intent.extra.TEXT, やあ))", Do("click share やあ"));
        Assert.Contains("open url: https://example.com/", Do("click link https://example.com/"));
        // The memory line reads "used / total MB" with a nonzero total.
        Assert.Matches(@"^\d+ / [1-9]\d* MB$", Find<DebugText>().GetComponent<Text>().text);

        Do("tap 240", "fall water 0");
        Assert.NotNull(GameObject.Find("水しぶき(Clone)"));
        Do("wait 1.1");
        Assert.Equal(0, Medals.childCount);
        Assert.Null(GameObject.Find("水しぶき(Clone)"));
        // The water texture scrolls 0.1 units per second of game time.
        Assert.Equal(Time.time * 0.1f, Find<WaterFlow>().GetComponent<Renderer>().material.mainTextureOffset.x, 3);
    }
}
