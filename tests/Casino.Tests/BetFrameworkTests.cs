/*
 * Drives roulette bet spots and the history popup through Engine commands, building each scene by
 * hand instead of loading it. Spot resets the engine, wires up the message box and chip prefab,
 * and sets the Globals the spot relies on. It then places one spot with lower and upper limits,
 * which the tests click while reading the message box text back. The history test feeds one
 * hand-made record into Globals.listHistory and clears it afterwards, so later tests in the
 * collection start empty.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class BetFrameworkTests
{
    /// <summary>
    /// Parents the new object with worldPositionStays false, so it keeps its local values rather
    /// than its world ones.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        var go = new GameObject(name, types);
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Prefab(string name, params Type[] types)
    {
        var go = new GameObject(name, types);
        // Left inactive so that it serves as a template; the helpers find the live copies by their
        // "(Clone)" names.
        go.SetActive(false);
        return go;
    }

    // A roulette spot on a table that takes limits for tag "0", with the message box and chip it needs.
    static RolletBetButtons Spot(int lower, int upper)
    {
        Engine.Reset();
        var box = new GameObject("MessageBox").AddComponent<MessageBox>();
        box.messageBox = Prefab("MsgBox", typeof(Text));
        box.messageBox.AddComponent<MsgBoxScript>().messageText = box.messageBox.GetComponent<Text>();
        JACKPOT_GAMECONTROLLER.instance = new GameObject("Table").AddComponent<JACKPOT_GAMECONTROLLER>();
        Globals.CHIP_PREFAB = Prefab("Chip", typeof(Image));
        Obj("Amount", Globals.CHIP_PREFAB.transform, typeof(Text));
        Globals.GloblaChipImages = new Sprite[10];
        Globals.ButtonStack = new Stack<ButtonDataStruct>();
        Globals.ACTION_BET_BUTTON_SOUNDON = () => { };
        Globals.DeletToggle = false;
        Globals.UserMoney = 1000;
        Globals.totalBettext = null;
        Globals.TotalBet = 0;
        RolletGameHolder.E8RCount = 1;
        // The name is what "click 1,5" addresses, and the tag matches the limit's Index "0".
        var spot = new GameObject("1,5");
        spot.tag = "0";
        var bet = spot.AddComponent<RolletBetButtons>();
        Engine.Step();
        Globals.ACTION_SET_LIMIT(new SetLimit { Index = "0", LowerLimit = lower, UpperLimit = upper });
        return bet;
    }

    static string Message() => GameObject.Find("MsgBox(Clone)").GetComponent<Text>().text;

    [Fact]
    public void RemovingAChipKeepsTheLowerLimitOrClearsTheWholeStake()
    {
        var bet = Spot(10, 100);
        Globals.CURRENT_CHIP_VALUE = 10;
        Engine.Execute("click 1,5");
        Globals.CURRENT_CHIP_VALUE = 5;
        Engine.Execute("click 1,5");

        // Trace: chips of 10 and 5 make 15. Right-clicking with chip 5 brings it back to 10. A
        // second right-click would leave 5, which is under the lower limit of 10, so the stake
        // stays at 10 and the message box reports the limit.
        Engine.Execute("rclick 1,5");
        Assert.Equal(10, bet.SelfBetAmount);
        Engine.Execute("rclick 1,5");
        Assert.Equal(10, bet.SelfBetAmount);
        Assert.Equal("LOWER LIMIT IS-10", Message());

        // A chip of 25 is more than the 10 staked, so the whole stake and the table total both go
        // to zero.
        Globals.CURRENT_CHIP_VALUE = 25;
        Engine.Execute("rclick 1,5");
        Assert.Equal(0, bet.SelfBetAmount);
        Assert.Equal(0f, Globals.TotalBet);
    }

    [Fact]
    public void HistoryNamesEveryOutsideBet()
    {
        Engine.Reset();
        var groups = new (string name, int[] numbers)[]
        {
            ("1ST 12", Enumerable.Range(1, 12).ToArray()),
            ("2ND 12", Enumerable.Range(13, 12).ToArray()),
            ("3RD 12", Enumerable.Range(25, 12).ToArray()),
            ("3RD ROW", new[] { 1, 4, 7, 10, 13, 16, 19, 22, 25, 28, 31, 34 }),
            ("2ND ROW", new[] { 2, 5, 8, 11, 14, 17, 20, 23, 26, 29, 32, 35 }),
            ("1ST ROW", new[] { 3, 6, 9, 12, 15, 18, 21, 24, 27, 30, 33, 36 }),
            ("SNAKE", new[] { 1, 5, 9, 12, 14, 16, 19, 23, 27, 30, 32, 34 }),
            ("1 TO 18", Enumerable.Range(1, 18).ToArray()),
            ("19 TO 36", Enumerable.Range(19, 18).ToArray()),
            ("RED", new[] { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 }),
            ("BLACK", new[] { 2, 4, 6, 8, 10, 11, 13, 15, 17, 20, 22, 24, 26, 28, 29, 31, 33, 35 }),
            ("ODD", Enumerable.Range(0, 18).Select(i => 2 * i + 1).ToArray()),
            ("EVEN", Enumerable.Range(1, 18).Select(i => 2 * i).ToArray()),
        };
        // One record of 13 tuples, each a bet of 10. Each tuple's numbers fill its nballs row in
        // reverse order, padded with -1 up to 18 columns.
        var history = new Globals.history_struct
        {
            trans_id = "7", result = "0", nooftupple = groups.Length,
            tupple = groups.Select(g => g.numbers.Length).ToArray(),
            nbet = groups.Select(g => 10).ToArray(),
            nballs = new int[groups.Length, 18],
        };
        for (int j = 0; j < groups.Length; j++)
            for (int k = 0; k < 18; k++)
                history.nballs[j, k] = k < groups[j].numbers.Length ? groups[j].numbers[groups[j].numbers.Length - 1 - k] : -1;
        Globals.listHistory.Clear();
        Globals.listHistory.Add(history);

        new GameObject("HISTORY");
        var rows = new GameObject("KERHistoryDetailsChildParent").transform;
        var row = new GameObject("Row", typeof(KERHistroyTotalwinTotalBet)).GetComponent<KERHistroyTotalwinTotalBet>();
        row.TransactionID = 7;
        row.DrawTime = "10:00:00";
        row.objHistoryPopUp = Prefab("Popup");
        for (int i = 0; i < 7; i++)
            Obj("Text", Obj("Field" + i, row.objHistoryPopUp.transform).transform, typeof(Text));
        row.objHistoryPopUpElement = Prefab("Element");
        for (int i = 0; i < 2; i++)
            Obj("Text", Obj("Column" + i, row.objHistoryPopUpElement.transform).transform, typeof(Text));

        Engine.Execute("click Row");

        // Each popup row's first text must name its group, in the same order, working from the
        // numbers alone.
        Assert.Equal(groups.Select(g => g.name), rows.Cast<Transform>().Select(r => r.GetChild(0).GetChild(0).GetComponent<Text>().text));
        Globals.listHistory.Clear();
    }
}
