/*
 * Builds either roulette table under one RolletGameHolder, choosing by the active scene's name.
 * "3Rollete" gives three wheels with ten result rows each; any other name gives eight balls on one
 * wheel with five rows each. Many holder members are filled by name through Set, with arrays sized
 * from the wheel count. Bet spots come from Spots, are named by count and numbers, and are tagged
 * with a limit column from LimitColumn. Single-number spots also fill the 37-entry RoulleteNumbers
 * array.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The roulette tables run by RolletGameHolder: "8Rollete" (eight balls on one wheel) and "3Rollete"
/// (three wheels). Bet spots are named "count,n1-n2-..." and tagged with their limit column.
/// </summary>
public static class RolletScene
{
    /// <summary>
    /// Pockets clockwise from 0, passed to the holder as RolletNumbers.
    /// </summary>
    static readonly int[] WheelOrder = { 0, 32, 15, 19, 4, 21, 2, 25, 17, 34, 6, 27, 13, 36, 11, 30, 8, 23, 10, 5, 24, 16, 33, 1, 20, 14, 31, 9, 22, 18, 29, 7, 28, 12, 35, 3, 26 };
    static readonly int[] Reds = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
    /// <summary>
    /// Index i is both the chip toggle's tag and its sprite's place in ChipImageSprites and
    /// chipimages; for example, tag "4" is the 100 chip.
    /// </summary>
    static readonly int[] ChipValues = { 1, 10, 25, 50, 100, 500, 1000, 5000, 25000, 100000 };
    // Limit column of a spot by how many numbers it covers (ld0/ld1 index).
    static readonly Dictionary<int, string> LimitColumn = new Dictionary<int, string> { { 1, "0" }, { 2, "1" }, { 3, "2" }, { 4, "3" }, { 6, "4" }, { 12, "5" }, { 18, "6" } };

    public static void Build()
    {
        bool three = SceneManager.GetActiveScene().name == "3Rollete";
        // wheels sizes the wheel toggles, trophies and used result columns; rows is the depth of
        // each used result column.
        int wheels = three ? 3 : 8, rows = three ? 10 : 5;
        var root = new GameObject("RolletGameHolder");
        var holder = root.AddComponent<RolletGameHolder>();
        var r = root.transform;

        var bg = Obj("BG_Panel", r, typeof(Image));
        Set(holder, "BG_Panel", bg);
        Set(holder, "BG_Image", Enumerable.Range(0, 4).Select(i => Resources.Load<Sprite>("Rollet/BG" + i)).ToArray());
        var bgGroup = Obj("Backgrounds", r, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
        Set(holder, "toggleSelect", Enumerable.Range(0, 4).Select(i => Tog(bgGroup.transform, i + "BG", "Background " + (i + 1), bgGroup, holder.BG_ImageChanged)).ToArray());

        JackpotTable(holder, r);
        holder.PayOutText = Label(r, "PayOut", "");
        Set(holder, "TimerCircle", Obj("TimerCircle", r, typeof(Image)).GetComponent<Image>());

        var auto = Obj("AutoSpinObjects", r);
        Btn(auto.transform, "AutoButton", null);
        Obj("AutoCount", auto.transform, typeof(Image), typeof(InputField)).SetActive(false);
        Btn(auto.transform, "AutoStart", null).gameObject.SetActive(false);
        Btn(auto.transform, "AutoStop", null);
        Set(holder, "AutoFeild", auto);

        Set(holder, "Rule", Btn(r, "Rule", null));
        var rule = Obj("RulePanel", r);
        Label(rule.transform, "RuleText", "Rules: place chips on the table; each selected wheel pays on its own result.");
        Btn(rule.transform, "CloseRule", () => rule.SetActive(false));
        rule.SetActive(false);
        Set(holder, "RuleDetiles", rule);

        // Chip panel: toggles tagged with their sprite index, the panel button shows the chosen chip.
        var chipPanel = Obj("ChipPanel", r);
        // Starting position of the chip panel, set below the root's origin.
        chipPanel.transform.localPosition = new Vector3(0, -1021.04f, 0);
        var chipGroup = chipPanel.AddComponent<ToggleGroup>();
        for (int i = 0; i < ChipValues.Length; i++)
        {
            var chip = Tog(chipPanel.transform, "Chip" + ChipValues[i], ChipValues[i].ToString(), chipGroup, holder.OnclickSetdata);
            chip.tag = i.ToString();
            chip.gameObject.AddComponent<ChipAmount>().Amount = ChipValues[i];
        }
        var chipButton = Obj("ChipPanelButton", r, typeof(Image), typeof(Button)).GetComponent<Button>();
        Obj("ChipValue", chipButton.transform, typeof(TextMeshProUGUI));
        Set(holder, "ChipPanelMOve", chipPanel);
        Set(holder, "ChipPanelUpDown", chipButton);
        Set(holder, "ChipPanelButton", chipButton.gameObject);
        var chipSprites = ChipValues.Select(v => Resources.Load<Sprite>("Rollet/Chip" + v)).ToArray();
        Set(holder, "ChipImageSprites", chipSprites);
        // The same sprites are handed over both as an array and as a list.
        Set(holder, "chipimages", chipSprites.ToList());
        var chipPrefab = Obj("Chip", null, typeof(Image));
        Label(chipPrefab.transform, "Amount", "");
        chipPrefab.SetActive(false);
        Set(holder, "_chipPrefab", chipPrefab);

        Tog(r, "DeleteToggle", "Delete", null, holder.DeletBet);
        var wheelToggles = Obj("Wheels", r);
        // There is one toggle per wheel, named by its zero-based index and labelled from one; for
        // example, "2" is shown as "Wheel 3".
        holder.ERToggle = Enumerable.Range(0, wheels).Select(i => Tog(wheelToggles.transform, i.ToString(), "Wheel " + (i + 1), null, holder.RolletTolgleSelection, true)).ToArray();

        // Table: spots and the 37 highlight cells they light on hover.
        var table = Obj("Table", r);
        var highlight = Obj("HighLightPanel", table.transform);
        for (int n = 0; n <= 36; n++) Obj("H" + n, highlight.transform, typeof(Image)).GetComponent<Image>().enabled = false;
        var numbers = new GameObject[37];
        foreach (var spot in Spots())
        {
            var go = Obj(spot.Length + "," + string.Join("-", spot), table.transform, typeof(Image));
            // The spot's size picks its tag: for example, a street {1, 2, 3} gets "2" and the red
            // spot gets "6".
            go.tag = LimitColumn[spot.Length];
            var b = go.AddComponent<RolletBetButtons>();
            b.HightLightPanel = highlight;
            // Only the numbers 1 to 36 get their own number as SelfIndex; zero and every
            // multi-number spot get -1.
            b.SelfIndex = spot.Length == 1 && spot[0] > 0 ? spot[0] : -1;
            // Singles fill numbers by value, so numbers[0] is the zero spot even though its
            // SelfIndex is -1.
            if (spot.Length == 1) numbers[spot[0]] = go;
        }
        Set(holder, "RoulleteNumbers", numbers);
        var trophies = Obj("Trophies", r);
        // Each wheel gets one trophy label, hidden at start, so three wheels give three trophies.
        Set(holder, "Trophis", Enumerable.Range(1, wheels).Select(i =>
        {
            var t = Label(trophies.transform, "Trophy" + i, "Trophy wheel " + i).gameObject;
            t.SetActive(false);
            return t;
        }).ToArray());
        Set(holder, "RolletNumbers", WheelOrder.ToList());

        // Result grid: one column per wheel, newest row first.
        var grid = Obj("ResultGrid", r);
        var columns = new[] { "Lastreult_A", "Lastreult_B", "Lastreult_C", "Lastreult_D", "Lastreult_E", "Lastreult_F", "Lastreult_G", "Lastreult_H" };
        for (int w = 0; w < columns.Length; w++)
        {
            // Columns past the wheel count get empty arrays. With three wheels, A to C get ten
            // cells each and D to H none; with eight, every column gets five.
            var cells = new GameObject[w < wheels ? rows : 0];
            for (int i = 0; i < cells.Length; i++)
            {
                // Cell names count wheels from one and rows from zero, for example W2R0.
                cells[i] = Obj("W" + (w + 1) + "R" + i, grid.transform, typeof(Image));
                Obj("Num", cells[i].transform, typeof(TextMeshProUGUI));
            }
            Set(holder, columns[w], cells);
        }

        var sound = Obj("Sound", r, typeof(AudioSource));
        var sc = sound.AddComponent<SOUND_CONTROLLER>();
        // Each clip is a one-second mono clip made in code with no sample data set.
        foreach (var clip in new[] { "AnimationClip", "ButtonsClips", "BetButtonClips", "Last5Sec", "Last15Sec", "NoMorebetplease", "YouWinBGM", "YouWin" })
            Set(sc, clip, AudioClip.Create(clip, 44100, 1, 44100, false));

        var wheel = Obj("Wheel", r, typeof(Image));
        // This array is empty on the three-wheel table, which has no balls; the eight-wheel table
        // gets one holder per ball.
        var balls = new GameObject[three ? 0 : wheels];
        if (!three)
        {
            var inner = Obj("InnerWheel", wheel.transform, typeof(Animator));
            Set(holder, "InnerWheel", inner.AddComponent<RInnerWheel>());
            for (int i = 0; i < wheels; i++)
            {
                balls[i] = Obj("BallHolder" + (i + 1), wheel.transform);
                var ball = Obj("Ball", balls[i].transform, typeof(MeshRenderer), typeof(Animator));
                // Each ball starts hidden: its renderer is off and its object is inactive.
                ball.GetComponent<MeshRenderer>().enabled = false;
                var an = ball.GetComponent<Animator>();
                // A ballSpin of length 1 is followed by a ballSpin 0 of length 16 that ends by
                // calling ResultAssigne.
                an.AddState("ballSpin", 1f, null);
                an.AddState("ballSpin 0", 16f, "ResultAssigne");
                ball.AddComponent<RStopBall>();
                ball.SetActive(false);
            }
        }
        Set(holder, "InRotatedBall", balls);
        if (three)
        {
            // Wheel panel, raised until the first spin: 0 base, 1-3 the wheels, 4-6 the result badges, 7-9 where they settle.
            var panel = Obj("WheelPanel", r);
            panel.transform.localPosition = new Vector3(0, 1248, 0);
            Obj("WheelBase", panel.transform, typeof(Image));
            var rotators = Enumerable.Range(1, 3).Select(i => Obj("Wheel" + i, panel.transform, typeof(Image)).transform).ToArray();
            for (int i = 1; i <= 3; i++)
            {
                var badge = Obj("Badge" + i, panel.transform, typeof(Image));
                // Badges 1 to 3 sit at x -300, 0 and 300 and start inactive at zero scale. Each
                // Ref below shares its badge's x but sits 400 lower.
                badge.transform.localPosition = new Vector3(-300 + 300 * (i - 1), 0, 0);
                badge.transform.localScale = Vector3.zero;
                Obj("Num", badge.transform, typeof(TextMeshProUGUI));
                badge.SetActive(false);
            }
            var refs = Enumerable.Range(1, 3).Select(i =>
            {
                var t = Obj("Ref" + i, panel.transform).transform;
                t.localPosition = new Vector3(-300 + 300 * (i - 1), -400, 0);
                return t;
            }).ToArray();
            Set(holder, "WheelGameObject", panel.transform);
            Set(holder, "WheelRotator", rotators);
            Set(holder, "RefrancePoint", refs);
            // Sprites are loaded in the order red, black, green.
            Set(holder, "RSpritre", new[] { "Red", "Black", "Green" }.Select(c => Resources.Load<Sprite>("Rollet/Badge" + c)).ToArray());
        }
    }

    /// <summary>Every bet of the European table as the numbers it covers.</summary>
    static IEnumerable<int[]> Spots()
    {
        for (int n = 0; n <= 36; n++) yield return new[] { n };
        // This order differs from the KhiladiER table: vertical splits come before horizontal
        // ones, and zero splits come after them. There are 57 such splits plus 3 with zero.
        for (int n = 1; n <= 33; n++) yield return new[] { n, n + 3 };
        for (int n = 1; n <= 35; n++) if (n % 3 != 0) yield return new[] { n, n + 1 };
        for (int n = 1; n <= 3; n++) yield return new[] { 0, n };
        for (int n = 1; n <= 34; n += 3) yield return new[] { n, n + 1, n + 2 };
        yield return new[] { 0, 1, 2 };
        yield return new[] { 0, 2, 3 };
        // Corners start from any n up to 32 outside the third column, giving 22 spots.
        for (int n = 1; n <= 32; n++) if (n % 3 != 0) yield return new[] { n, n + 1, n + 3, n + 4 };
        yield return new[] { 0, 1, 2, 3 };
        for (int n = 1; n <= 31; n += 3) yield return Enumerable.Range(n, 6).ToArray();
        for (int d = 0; d < 3; d++) yield return Enumerable.Range(12 * d + 1, 12).ToArray();
        for (int c = 1; c <= 3; c++) yield return Enumerable.Range(0, 12).Select(k => c + 3 * k).ToArray();
        yield return Enumerable.Range(1, 18).ToArray();
        yield return Enumerable.Range(19, 18).ToArray();
        // Evens 2 to 36, then odds 1 to 35, each 18 numbers and so tagged "6".
        yield return Enumerable.Range(1, 18).Select(k => 2 * k).ToArray();
        yield return Enumerable.Range(0, 18).Select(k => 2 * k + 1).ToArray();
        yield return Reds;
        // Black: the 18 numbers from 1 to 36 that are not in Reds.
        yield return Enumerable.Range(1, 36).Except(Reds).ToArray();
    }
}
