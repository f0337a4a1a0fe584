/*
 * Builds the UI objects the scene builders need and wires them into scripts. Obj, Label, Btn and
 * Tog build on one another: each creates a GameObject with its components, and Label adds a text
 * child where a control shows one. Set assigns a script's field by name through reflection.
 * JackpotTable uses it to hand each label, button, the timer, mask and history panel to the
 * matching field of a JACKPOT_GAMECONTROLLER. Every field name it passes must exist on that
 * controller or one of its bases, or the build stops with MissingFieldException.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Shapes the scene builders share: plain objects, labels, buttons, toggles and serialized fields.</summary>
public static class SceneKit
{
    public static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        // With worldPositionStays false the object keeps its local position, rotation and scale
        // under the new parent; a null parent leaves it at the scene root.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static Text Label(Transform parent, string name, string text)
    {
        var t = Obj(name, parent, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    public static Button Btn(Transform parent, string name, Action action)
    {
        var b = Obj(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        Label(b.transform, "Text", name);
        // A null action adds no listener; the lambda adapts the Action to the UnityAction that
        // onClick expects.
        if (action != null) b.onClick.AddListener(() => action());
        return b;
    }

    public static Toggle Tog(Transform parent, string name, string label, ToggleGroup group, Action<Toggle> changed, bool on = false)
    {
        var t = Obj(name, parent, typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
        Label(t.transform, "Label", label);
        // The state is set before the listener is added, so the starting value never calls
        // changed.
        t.isOn = on;
        t.group = group;
        t.onValueChanged.AddListener(v => changed(t));
        return t;
    }

    /// <summary>Sets a serialized field of a script, public or private, declared on its class or a base.</summary>
    public static void Set(object target, string name, object value)
    {
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            // DeclaredOnly checks one class at a time, which is how private fields of base classes
            // are found; the most derived match wins.
            var f = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, value); return; }
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    /// <summary>
    /// What JACKPOT_GAMECONTROLLER looks up on every table: the money and draw labels, the buttons,
    /// the timer, the mask and the history panel with its row.
    /// </summary>
    public static void JackpotTable(JACKPOT_GAMECONTROLLER holder, Transform r)
    {
        // Each entry is field:object, e.g. TMP_Balence:Balance puts an empty Text named Balance
        // into the field TMP_Balence.
        foreach (var n in new[] { "TMP_TotalBet:TotalBet", "TMP_Balence:Balance", "WinText:Win", "TranIdText:TranID", "PlayerIDText:PlayerID", "DrawdateText:DrawDate", "DrawTimeText:DrawTime" })
            Set(holder, n.Split(':')[0], Label(r, n.Split(':')[1], ""));
        foreach (var n in new[] { "CleanBtn:Clear", "UndoBtn:Undo", "PlayBtn:Play", "LastbetBtn:LastBet", "DoubleUpBtn:DoubleUp", "OddBtn:Odd", "EvenBtn:Even", "ExitBtn:Exit", "HistoryBtn:History" })
            Set(holder, n.Split(':')[0], Btn(r, n.Split(':')[1], null));
        var timer = Obj("Timer", r);
        Label(timer.transform, "TimerText", "");
        Set(holder, "TimerObject", timer);
        var mask = Obj("MaskImage", r, typeof(Image));
        mask.SetActive(false);
        Set(holder, "MaskImage", mask);
        var history = Obj("HistoryCanvas", r);
        Label(history.transform, "Title", "History");
        Label(history.transform, "Heading", "Transaction | Draw | Bet | Win | Result");
        Set(holder, "HistoryElementParent", Obj("HistoryElementParent", history.transform).transform);
        // A history row: transaction, draw, bet, win and result, each a text.
        var row = Obj("HistoryRow", null);
        // The row is built at the scene root, not under the panel, and is hidden before it is
        // stored.
        foreach (var column in new[] { "TransactionId", "DrawTime", "TotalBet", "TotalWin", "Result" })
            Label(row.transform, column, "");
        row.SetActive(false);
        Set(holder, "HistoryElement", row);
        // The lambda reads ACTION_CLOSE_HISTORY at click time, so a handler assigned after the
        // build is still called.
        Btn(history.transform, "CloseHistory", () => Globals.ACTION_CLOSE_HISTORY());
        history.SetActive(false);
        Set(holder, "HistoryCanvas", history);
    }
}
