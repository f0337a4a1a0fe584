/*
 * Builds the Khiladi roulette table under one KERMainScript. It fills the script's fields for the
 * wheel, texts, buttons, chips, table, result bar, rules and history panels, and adds a separate
 * sound object with KERSound. Bet spots come from Spots and are named by count and numbers, so a
 * spot's name alone tells which numbers it covers. History rows, table chips and trophies are
 * inactive, parentless templates made by Prefab, and every clip is loaded from Resources under
 * KERSound.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>The "KhiladiER" scene: the Khiladi roulette table driven by KERMainScript.</summary>
public static class KhiladiERScene
{
    /// <summary>
    /// ChipNames and ChipLabels are parallel: index i names the chip object and its sprite and also
    /// gives its shown label. For example, index 7 is Chip1k, shown as 1K.
    /// </summary>
    static readonly string[] ChipNames = { "Chip1", "Chip2", "Chip5", "Chip10", "Chip50", "Chip100", "Chip500", "Chip1k", "Chip3k" };
    static readonly string[] ChipLabels = { "1", "2", "5", "10", "50", "100", "500", "1K", "3K" };
    // Wheel pockets clockwise from 0; one pocket per 360/37 degrees, as AnimationStart counts them.
    static readonly int[] WheelOrder = { 0, 32, 15, 19, 4, 21, 2, 25, 17, 34, 6, 27, 13, 36, 11, 30, 8, 23, 10, 5, 24, 16, 33, 1, 20, 14, 31, 9, 22, 18, 29, 7, 28, 12, 35, 3, 26 };
    /// <summary>
    /// The 18 red numbers; the black spot is built as 1 to 36 minus these.
    /// </summary>
    static readonly int[] Red = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

    public static void Build()
    {
        var holder = new GameObject("KERGAMEHOLDER");
        var main = holder.AddComponent<KERMainScript>();
        Transform h = holder.transform;

        // Numbers takes the wheel order, so Numbers[k] is the k-th pocket clockwise from 0; for
        // example, Numbers[1] is 32.
        main.Numbers = WheelOrder.ToList();
        main.Version = "16.18";
        main.myGUI = ScriptableObject.CreateInstance<GUISkin>();
        main.BG_Image = Enumerable.Range(0, 4).Select(i => Resources.Load<Sprite>("KERoullete/BG" + i)).ToArray();
        main.BG_CornerImage = Enumerable.Range(0, 4).Select(i => Resources.Load<Sprite>("KERoullete/BGCorner" + i)).ToArray();
        main.BG_Panel = Obj("BG_Panel", h, typeof(Image));
        Obj("Frame", main.BG_Panel.transform, typeof(Image));
        Obj("Corner", main.BG_Panel.transform, typeof(Image));

        // Background choice: the name's first digit is the picture index.
        var bgGroup = Obj("BackgroundToggles", h, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
        // Toggle i is named like "2Background" but labelled "BG 3", because the label counts from
        // one.
        main.toggleSelect = Enumerable.Range(0, 4).Select(i => Tog(bgGroup.transform, i + "Background", "BG " + (i + 1), bgGroup, main.BG_ImageChanged)).ToArray();

        // Wheel: the ball's Animator is the first child of InRotatedBall; its spin ends in AnimationEnd.
        var wheel = Obj("Wheel", h);
        main.Innerwheel = Obj("Innerwheel", wheel.transform, typeof(Animator));
        main.InRotatedBall = Obj("InRotatedBall", wheel.transform);
        var ball = Obj("Ball", main.InRotatedBall.transform, typeof(MeshRenderer));
        var ballAnim = ball.AddComponent<Animator>();
        // Both states last 25. Only the second, ballSpin 0, names AnimationEnd and the holder
        // object as its target.
        ballAnim.AddState("ballSpin", 25f, null);
        ballAnim.AddState("ballSpin 0", 25f, "AnimationEnd", holder);
        main.WheelResultimage = Obj("WheelResultimage", wheel.transform, typeof(Image)).GetComponent<Image>();

        main.TimerClockObj = Obj("TimerClock", h);
        Obj("Ring", main.TimerClockObj.transform, typeof(Image));
        main.TimerText = Label(main.TimerClockObj.transform, "TimerText", "");

        main.BalenceText = Label(h, "BalanceText", "");
        main.CurentPlayText = Label(h, "TotalBetText", "");
        main.WinText = Label(h, "WinText", "");
        main.HandIDText = Label(h, "HandIDText", "");
        main.NameText = Label(h, "NameText", "");
        main.ServerTime = Label(h, "ServerTime", "");
        main.InMin = Label(h, "InMin", "");
        main.InMax = Label(h, "InMax", "");
        main.OutMin = Label(h, "OutMin", "");
        main.OutMax = Label(h, "OutMax", "");
        main.LastResult = Label(h, "LastResult", "");
        main.VersionText = Label(h, "VersionText", "");

        main.Playbtn = Btn(h, "PlayButton", main.Play);
        main.Clearbtn = Btn(h, "ClearButton", main.ClearBet);
        main.Lastbtn = Btn(h, "LastBetButton", main.LastBet);
        main.Doubleupbtn = Btn(h, "DoubleUpButton", main.DoubleBet);
        main.historybtn = Btn(h, "HistoryButton", main.Openhistroy);
        main.Exitbtn = Btn(h, "ExitButton", main.Exit);
        Btn(h, "RulesButton", main.RuleOpen);
        // DeleteToggle has no group, unlike the background toggles.
        main.DeleteToggle = Tog(h, "DeleteToggle", "DELETE", null, main.DeleteToggleOnOff);

        // Chip selectors, in the order KERBetClick.ChipObject indexes them; child 0 carries the chip picture.
        var chips = Obj("Chips", h);
        // The array is sized from ChipNames, so adding a chip means extending both parallel
        // arrays.
        main.Chips = new GameObject[ChipNames.Length];
        for (int i = 0; i < ChipNames.Length; i++)
        {
            var chip = Obj(ChipNames[i], chips.transform, typeof(KERChipselect));
            Obj("Image", chip.transform, typeof(Image)).GetComponent<Image>().sprite = Resources.Load<Sprite>("KERoullete/" + ChipNames[i]);
            Label(chip.transform, "Label", ChipLabels[i]);
            main.Chips[i] = chip;
        }

        // Table: the bet spots, one highlight cell per number (child n is number n) and the placed chips.
        var table = Obj("Table", h);
        var cells = Obj("HeightlightTableButtons", table.transform);
        // Cells start disabled. Child n is number n only because cells are created in order from
        // 0.
        for (int n = 0; n <= 36; n++)
            Obj(n.ToString(), cells.transform, typeof(Image)).GetComponent<Image>().enabled = false;
        foreach (var spot in Spots())
            Obj(spot.Length + "," + string.Join("-", spot), table.transform, typeof(Image), typeof(KERBetClick));
        main.TableChipContainer = Obj("TableChipContainer", table.transform);
        main.MaskImage = Obj("MaskImage", table.transform, typeof(Image)).GetComponent<Image>();

        // The result history scroll; ResultBar sits directly under the ScrollRect object.
        var results = Obj("ResultScroll", h, typeof(ScrollRect));
        main.ResultScrollBar = results.GetComponent<ScrollRect>();
        main.ResultBar = Obj("ResultBar", results.transform);

        main.RULE = Obj("RULE", h, typeof(Image));
        Label(main.RULE.transform, "RulesText", "Khiladi Roulette Rules");
        Btn(main.RULE.transform, "RuleCloseButton", main.RuleClose);

        main.HISTORY = Obj("HISTORY", h, typeof(Image));
        Label(main.HISTORY.transform, "Heading", "Sr No | Transaction | Result | Total Bet | Total Win");
        main.HistoryElementParent = Obj("HistoryElementParent", main.HISTORY.transform);
        Btn(main.HISTORY.transform, "HistoryCloseButton", main.CloseHistroyPanel);

        // These templates are a table chip with Amount text and a DeleteMark, and a trophy. Both
        // are inactive and have no parent.
        main.instantiateChip = Prefab("TableChip", typeof(Image));
        Label(main.instantiateChip.transform, "Amount", "");
        Obj("DeleteMark", main.instantiateChip.transform, typeof(Image));
        main.instantiateTrophy = Prefab("Trophy", typeof(Image));
        main.instantiatedHistoryobj = HistoryRow();

        var sound = new GameObject("SOUND MANAGER", typeof(AudioSource));
        // With playOnAwake off, the source plays nothing when the object wakes.
        sound.GetComponent<AudioSource>().playOnAwake = false;
        var ker = sound.AddComponent<KERSound>();
        ker.betButtonSound = Clip("bet");
        ker.buttonSound = Clip("button");
        ker.noMoreBetSound = Clip("no more bets");
        ker.tenSecondLeftSound = Clip("ten seconds left");
        ker.tuneSound = Clip("tune");
        ker.roulleteStartSound = Clip("roulette start");
        ker.winSound = Clip("win");
        // resultSounds[n] is the clip "result n", one for each number from 0 to 36.
        ker.resultSounds = Enumerable.Range(0, 37).Select(n => Clip("result " + n)).ToArray();
    }

    // A history row: columns 0-4 (sr no, transaction, result, total bet, total win), each with its text as
    // child 0; the bet column opens every bet of the transaction, the win column only the winning ones.
    static GameObject HistoryRow()
    {
        // The details popup and its DetailRow template are made once and shared by both detail
        // columns of the row template.
        var popup = Prefab("KERHistoryDetails", typeof(Image), typeof(KERHistoryDetailsClose));
        popup.tag = "KERHistoryDetails";
        Label(popup.transform, "Title", "Transaction Details");
        Label(Obj("TransactionId", popup.transform).transform, "Text", "");
        Label(popup.transform, "BetsHeading", "Bet");
        Label(popup.transform, "AmountHeading", "Amount : Win");
        Obj("KERHistoryDetailsChildParent", popup.transform);
        // Wired to the popup's own script, so each copy closes itself.
        Btn(popup.transform, "CloseButton", null).onClick.AddListener(popup.GetComponent<KERHistoryDetailsClose>().CloseButtonClick);
        Label(Obj("DrawTime", popup.transform).transform, "Text", "");

        var element = Prefab("DetailRow");
        Label(Obj("Bets", element.transform).transform, "Text", "");
        Label(Obj("Amount", element.transform).transform, "Text", "");

        var row = Prefab("HistoryRow");
        row.tag = "KER_historyElement";
        foreach (var column in new[] { "SrNo", "TransactionId", "Result", "TotalBet", "TotalWin" })
            Label(Obj(column, row.transform).transform, "Text", "");
        // Children 3 and 4 are TotalBet and TotalWin, because the five columns above are the row's
        // only children and are added in that order.
        for (int i = 3; i <= 4; i++)
        {
            var details = row.transform.GetChild(i).gameObject.AddComponent<KERHistroyTotalwinTotalBet>();
            details.objHistoryPopUp = popup;
            details.objHistoryPopUpElement = element;
            // Only the TotalWin column sets boolWinTrans.
            details.boolWinTrans = i == 4;
        }
        return row;
    }

    // Every bet of the single-zero table, each as its sorted numbers.
    static IEnumerable<int[]> Spots()
    {
        // Singles 0 to 36, giving 37 spots, then the three splits with zero.
        for (int n = 0; n <= 36; n++) yield return new[] { n };
        for (int n = 1; n <= 3; n++) yield return new[] { 0, n };
        // For each n there is a split with its right neighbour unless n ends a row of three, and a
        // split with n + 3 while n is at most 33. That gives 24 + 33 = 57 splits.
        for (int n = 1; n <= 36; n++)
        {
            if (n % 3 != 0) yield return new[] { n, n + 1 };
            if (n <= 33) yield return new[] { n, n + 3 };
        }
        yield return new[] { 0, 1, 2 };
        yield return new[] { 0, 2, 3 };
        // Streets start at 1, 4, ..., 34, giving twelve spots of three numbers each.
        for (int n = 1; n <= 34; n += 3) yield return new[] { n, n + 1, n + 2 };
        yield return new[] { 0, 1, 2, 3 };
        // Corners start on any n up to 32 outside the third column, 22 in all; n = 1 gives {1, 2,
        // 4, 5}.
        for (int n = 1; n <= 32; n++)
            if (n % 3 != 0) yield return new[] { n, n + 1, n + 3, n + 4 };
        // Six-lines start at 1, 4, ..., 31, giving eleven spots; for example, 31 gives 31 to 36.
        for (int n = 1; n <= 31; n += 3) yield return Enumerable.Range(n, 6).ToArray();
        for (int d = 0; d < 3; d++) yield return Enumerable.Range(1 + 12 * d, 12).ToArray();
        // Column c covers c, c + 3, ..., c + 33, so column 1 is 1, 4, ..., 34.
        for (int c = 1; c <= 3; c++) yield return Enumerable.Range(0, 12).Select(i => c + 3 * i).ToArray();
        yield return new[] { 1, 5, 9, 12, 14, 16, 19, 23, 27, 30, 32, 34 };
        yield return Enumerable.Range(1, 18).ToArray();
        yield return Enumerable.Range(19, 18).ToArray();
        yield return Red;
        // Black is 1 to 36 minus Red, followed by the odds and then the evens, each 18 numbers.
        yield return Enumerable.Range(1, 36).Except(Red).ToArray();
        yield return Enumerable.Range(1, 36).Where(n => n % 2 == 1).ToArray();
        yield return Enumerable.Range(1, 36).Where(n => n % 2 == 0).ToArray();
    }

    /// <summary>
    /// Template builder: the object has no parent and starts inactive.
    /// </summary>
    static GameObject Prefab(string name, params System.Type[] components)
    {
        var go = Obj(name, null, components);
        go.SetActive(false);
        return go;
    }

    static AudioClip Clip(string name) => Resources.Load<AudioClip>("KERSound/" + name);
}
