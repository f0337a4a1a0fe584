using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The "KhiladiER" scene: the Khiladi roulette table driven by KERMainScript.</summary>
public static class KhiladiERScene
{
    static readonly string[] ChipNames = { "Chip1", "Chip2", "Chip5", "Chip10", "Chip50", "Chip100", "Chip500", "Chip1k", "Chip3k" };
    static readonly string[] ChipLabels = { "1", "2", "5", "10", "50", "100", "500", "1K", "3K" };
    // Wheel pockets clockwise from 0; one pocket per 360/37 degrees, as AnimationStart counts them.
    static readonly int[] WheelOrder = { 0, 32, 15, 19, 4, 21, 2, 25, 17, 34, 6, 27, 13, 36, 11, 30, 8, 23, 10, 5, 24, 16, 33, 1, 20, 14, 31, 9, 22, 18, 29, 7, 28, 12, 35, 3, 26 };
    static readonly int[] Red = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

    public static void Build()
    {
        var holder = new GameObject("KERGAMEHOLDER");
        var main = holder.AddComponent<KERMainScript>();
        Transform h = holder.transform;

        main.Numbers = WheelOrder.ToList();
        main.Version = "16.18";
        main.myGUI = ScriptableObject.CreateInstance<GUISkin>();
        main.BG_Image = Enumerable.Range(0, 4).Select(i => Resources.Load<Sprite>("KERoullete/BG" + i)).ToArray();
        main.BG_CornerImage = Enumerable.Range(0, 4).Select(i => Resources.Load<Sprite>("KERoullete/BGCorner" + i)).ToArray();
        main.BG_Panel = SceneKit.Obj("BG_Panel", h, typeof(Image));
        SceneKit.Obj("Frame", main.BG_Panel.transform, typeof(Image));
        SceneKit.Obj("Corner", main.BG_Panel.transform, typeof(Image));

        // Background choice: the name's first digit is the picture index.
        var bgGroup = SceneKit.Obj("BackgroundToggles", h, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
        main.toggleSelect = Enumerable.Range(0, 4).Select(i => SceneKit.Tog(bgGroup.transform, i + "Background", "BG " + (i + 1), bgGroup, main.BG_ImageChanged)).ToArray();

        // Wheel: the ball's Animator is the first child of InRotatedBall; its spin ends in AnimationEnd.
        var wheel = SceneKit.Obj("Wheel", h);
        main.Innerwheel = SceneKit.Obj("Innerwheel", wheel.transform, typeof(Animator));
        main.InRotatedBall = SceneKit.Obj("InRotatedBall", wheel.transform);
        var ball = SceneKit.Obj("Ball", main.InRotatedBall.transform, typeof(MeshRenderer));
        var ballAnim = ball.AddComponent<Animator>();
        ballAnim.AddState("ballSpin", 25f, null);
        ballAnim.AddState("ballSpin 0", 25f, "AnimationEnd", holder);
        main.WheelResultimage = SceneKit.Obj("WheelResultimage", wheel.transform, typeof(Image)).GetComponent<Image>();

        main.TimerClockObj = SceneKit.Obj("TimerClock", h);
        SceneKit.Obj("Ring", main.TimerClockObj.transform, typeof(Image));
        main.TimerText = SceneKit.Label(main.TimerClockObj.transform, "TimerText", "");

        main.BalenceText = SceneKit.Label(h, "BalanceText", "");
        main.CurentPlayText = SceneKit.Label(h, "TotalBetText", "");
        main.WinText = SceneKit.Label(h, "WinText", "");
        main.HandIDText = SceneKit.Label(h, "HandIDText", "");
        main.NameText = SceneKit.Label(h, "NameText", "");
        main.ServerTime = SceneKit.Label(h, "ServerTime", "");
        main.InMin = SceneKit.Label(h, "InMin", "");
        main.InMax = SceneKit.Label(h, "InMax", "");
        main.OutMin = SceneKit.Label(h, "OutMin", "");
        main.OutMax = SceneKit.Label(h, "OutMax", "");
        main.LastResult = SceneKit.Label(h, "LastResult", "");
        main.VersionText = SceneKit.Label(h, "VersionText", "");

        main.Playbtn = SceneKit.Btn(h, "PlayButton", main.Play);
        main.Clearbtn = SceneKit.Btn(h, "ClearButton", main.ClearBet);
        main.Lastbtn = SceneKit.Btn(h, "LastBetButton", main.LastBet);
        main.Doubleupbtn = SceneKit.Btn(h, "DoubleUpButton", main.DoubleBet);
        main.historybtn = SceneKit.Btn(h, "HistoryButton", main.Openhistroy);
        main.Exitbtn = SceneKit.Btn(h, "ExitButton", main.Exit);
        SceneKit.Btn(h, "RulesButton", main.RuleOpen);
        main.DeleteToggle = SceneKit.Tog(h, "DeleteToggle", "DELETE", null, main.DeleteToggleOnOff);

        // Chip selectors, in the order KERBetClick.ChipObject indexes them; child 0 carries the chip picture.
        var chips = SceneKit.Obj("Chips", h);
        main.Chips = new GameObject[ChipNames.Length];
        for (int i = 0; i < ChipNames.Length; i++)
        {
            var chip = SceneKit.Obj(ChipNames[i], chips.transform, typeof(KERChipselect));
            SceneKit.Obj("Image", chip.transform, typeof(Image)).GetComponent<Image>().sprite = Resources.Load<Sprite>("KERoullete/" + ChipNames[i]);
            SceneKit.Label(chip.transform, "Label", ChipLabels[i]);
            main.Chips[i] = chip;
        }

        // Table: the bet spots, one highlight cell per number (child n is number n) and the placed chips.
        var table = SceneKit.Obj("Table", h);
        var cells = SceneKit.Obj("HeightlightTableButtons", table.transform);
        for (int n = 0; n <= 36; n++)
            SceneKit.Obj(n.ToString(), cells.transform, typeof(Image)).GetComponent<Image>().enabled = false;
        foreach (var spot in Spots())
        {
            var go = SceneKit.Obj(spot.Length + "," + string.Join("-", spot), table.transform, typeof(Image), typeof(KERBetClick));
            go.transform.localPosition = new Vector3((float)spot.Average(Col) * 60f, (float)spot.Average(Row) * 40f, 0f);
        }
        main.TableChipContainer = SceneKit.Obj("TableChipContainer", table.transform);
        main.MaskImage = SceneKit.Obj("MaskImage", table.transform, typeof(Image)).GetComponent<Image>();

        var results = SceneKit.Obj("ResultScroll", h, typeof(ScrollRect));
        main.ResultScrollBar = results.GetComponent<ScrollRect>();
        main.ResultBar = SceneKit.Obj("ResultBar", results.transform);

        main.RULE = SceneKit.Obj("RULE", h, typeof(Image));
        SceneKit.Label(main.RULE.transform, "RulesText", "Khiladi Roulette: place chips on numbers or groups of numbers before the draw; a winning bet pays its stake times the payout of its group.");
        SceneKit.Btn(main.RULE.transform, "RuleCloseButton", main.RuleClose);

        main.HISTORY = SceneKit.Obj("HISTORY", h, typeof(Image));
        SceneKit.Label(main.HISTORY.transform, "Heading", "Sr No | Transaction | Result | Total Bet | Total Win");
        main.HistoryElementParent = SceneKit.Obj("HistoryElementParent", main.HISTORY.transform);
        SceneKit.Btn(main.HISTORY.transform, "HistoryCloseButton", main.CloseHistroyPanel);

        main.instantiateChip = Prefab("TableChip", typeof(Image));
        SceneKit.Label(main.instantiateChip.transform, "Amount", "");
        SceneKit.Obj("DeleteMark", main.instantiateChip.transform, typeof(Image));
        main.instantiateTrophy = Prefab("Trophy", typeof(Image));
        main.instantiatedHistoryobj = HistoryRow();

        var sound = new GameObject("SOUND MANAGER", typeof(AudioSource));
        sound.GetComponent<AudioSource>().playOnAwake = false;
        var ker = sound.AddComponent<KERSound>();
        ker.betButtonSound = Clip("bet");
        ker.buttonSound = Clip("button");
        ker.noMoreBetSound = Clip("no more bets");
        ker.tenSecondLeftSound = Clip("ten seconds left");
        ker.tuneSound = Clip("tune");
        ker.roulleteStartSound = Clip("roulette start");
        ker.winSound = Clip("win");
        ker.resultSounds = Enumerable.Range(0, 37).Select(n => Clip("result " + n)).ToArray();
    }

    // A history row: columns 0-4 (sr no, transaction, result, total bet, total win), each with its text as
    // child 0; the bet column opens every bet of the transaction, the win column only the winning ones.
    static GameObject HistoryRow()
    {
        var popup = Prefab("KERHistoryDetails", typeof(Image), typeof(KERHistoryDetailsClose));
        popup.tag = "KERHistoryDetails";
        SceneKit.Label(popup.transform, "Title", "Transaction Details");
        SceneKit.Label(SceneKit.Obj("TransactionId", popup.transform).transform, "Text", "");
        SceneKit.Label(popup.transform, "BetsHeading", "Bet");
        SceneKit.Label(popup.transform, "AmountHeading", "Amount : Win");
        SceneKit.Obj("KERHistoryDetailsChildParent", popup.transform);
        // Wired to the popup's own script, so each copy closes itself.
        SceneKit.Btn(popup.transform, "CloseButton", null).onClick.AddListener(popup.GetComponent<KERHistoryDetailsClose>().CloseButtonClick);
        SceneKit.Label(SceneKit.Obj("DrawTime", popup.transform).transform, "Text", "");

        var element = Prefab("DetailRow");
        SceneKit.Label(SceneKit.Obj("Bets", element.transform).transform, "Text", "");
        SceneKit.Label(SceneKit.Obj("Amount", element.transform).transform, "Text", "");

        var row = Prefab("HistoryRow");
        row.tag = "KER_historyElement";
        foreach (var column in new[] { "SrNo", "TransactionId", "Result", "TotalBet", "TotalWin" })
            SceneKit.Label(SceneKit.Obj(column, row.transform).transform, "Text", "");
        for (int i = 3; i <= 4; i++)
        {
            var details = row.transform.GetChild(i).gameObject.AddComponent<KERHistroyTotalwinTotalBet>();
            details.objHistoryPopUp = popup;
            details.objHistoryPopUpElement = element;
            details.boolWinTrans = i == 4;
        }
        return row;
    }

    // Every bet of the single-zero table, each as its sorted numbers.
    static IEnumerable<int[]> Spots()
    {
        for (int n = 0; n <= 36; n++) yield return new[] { n };
        for (int n = 1; n <= 3; n++) yield return new[] { 0, n };
        for (int n = 1; n <= 36; n++)
        {
            if (n % 3 != 0) yield return new[] { n, n + 1 };
            if (n <= 33) yield return new[] { n, n + 3 };
        }
        yield return new[] { 0, 1, 2 };
        yield return new[] { 0, 2, 3 };
        for (int n = 1; n <= 34; n += 3) yield return new[] { n, n + 1, n + 2 };
        yield return new[] { 0, 1, 2, 3 };
        for (int n = 1; n <= 32; n++)
            if (n % 3 != 0) yield return new[] { n, n + 1, n + 3, n + 4 };
        for (int n = 1; n <= 31; n += 3) yield return Enumerable.Range(n, 6).ToArray();
        for (int d = 0; d < 3; d++) yield return Enumerable.Range(1 + 12 * d, 12).ToArray();
        for (int c = 1; c <= 3; c++) yield return Enumerable.Range(0, 12).Select(i => c + 3 * i).ToArray();
        yield return new[] { 1, 5, 9, 12, 14, 16, 19, 23, 27, 30, 32, 34 };
        yield return Enumerable.Range(1, 18).ToArray();
        yield return Enumerable.Range(19, 18).ToArray();
        yield return Red;
        yield return Enumerable.Range(1, 36).Except(Red).ToArray();
        yield return Enumerable.Range(1, 36).Where(n => n % 2 == 1).ToArray();
        yield return Enumerable.Range(1, 36).Where(n => n % 2 == 0).ToArray();
    }

    static double Row(int n) => n == 0 ? -1 : (n - 1) / 3;
    static double Col(int n) => n == 0 ? 1 : (n - 1) % 3;

    static GameObject Prefab(string name, params System.Type[] components)
    {
        var go = SceneKit.Obj(name, null, components);
        go.SetActive(false);
        return go;
    }

    static AudioClip Clip(string name) => Resources.Load<AudioClip>("KERSound/" + name);
}
