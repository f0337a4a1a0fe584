/*
 * Builds the Keno table under one KenoMainScript. It fills the script's static betButtons and
 * resultingBalls arrays and its instance fields for buttons, windows and the result prefab. Each
 * number button gets a BetButtonScript, and each result ball gets a ResultingBallScript and a Play
 * state chained to the next ball. The cart and scheme windows each get a hidden row template.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The Keno table around KenoMainScript: the 80 number buttons, the 20 result balls (each ball's
/// "Play" state starts the next one, the last ends the round), the cart window, the scheme window,
/// the selected-bets slots and the result screen.
/// </summary>
public static class KenoScene
{
    /// <summary>
    /// This length is given to every ball's Play state, so the 20 chained balls of a full draw span
    /// 20 of these.
    /// </summary>
    const float BallLength = 1f;

    public static void Build()
    {
        var root = new GameObject("KenoMainScript", typeof(AudioSource));
        var main = root.AddComponent<KenoMainScript>();
        var r = root.transform;
        main.kenoFallingBall = root.GetComponent<AudioSource>();
        // Play sends the table's sale, as the jackpot tables' Play does.
        main.playButton = Btn(r, "Play", () => Client.clientObj.Submit_Data(root));
        // Play starts not interactable.
        main.playButton.interactable = false;
        main.autoButton = Btn(r, "Auto", null);
        main.m_doubleUp = Btn(r, "DoubleUp", null);
        main.m_doubleUp.gameObject.SetActive(false);
        main.m_lastBet = Btn(r, "LastBet", null);
        var autoSpin = Obj("AutoSpin", r).AddComponent<AutoSpinControler>();
        autoSpin.window = Obj("AutoSpinWindow", autoSpin.transform);
        autoSpin.window.SetActive(false);

        var numbers = Obj("Numbers", r);
        // Index k holds the button named k + 1, so number 37 sits at index 36.
        KenoMainScript.betButtons = Enumerable.Range(1, 80).Select(n =>
        {
            var b = Btn(numbers.transform, n.ToString(), null);
            b.onClick.AddListener(b.gameObject.AddComponent<BetButtonScript>().BetButtonClick);
            return b.gameObject;
        }).ToArray();

        var balls = Obj("ResultingBalls", r);
        KenoMainScript.resultingBalls = Enumerable.Range(1, 20).Select(n =>
        {
            var ball = Obj("Ball" + n, balls.transform, typeof(Image), typeof(Animator));
            ball.AddComponent<ResultingBallScript>();
            // resultingBalls[k] is Ball k + 1. Only index 19 gets SetAnimationIsStop; indexes 0 to
            // 18 get PlayNextResultingBallAnimation.
            ball.GetComponent<Animator>().AddState("Play", BallLength, n < 20 ? "PlayNextResultingBallAnimation" : "SetAnimationIsStop");
            return ball;
        }).ToArray();

        var slots = Obj("SelectedBets", r).AddComponent<SelectedBetsScript>();
        // Ten slots, matching the ten Bet labels of a cart row and the ten cells of a scheme row.
        slots.selectedBets = Enumerable.Range(1, 10).Select(i => Label(slots.transform, "Slot" + i, "")).ToArray();

        // Cart window: child 0 of Content is its header, which the table never removes.
        var cart = Obj("CartWindow", r).AddComponent<TableScript>();
        cart.recycle = cart.gameObject.AddComponent<AudioSource>();
        var content = Obj("Content", Obj("Viewport", Obj("Scroll View", cart.transform).transform).transform);
        Label(content.transform, "Header", "Numbers / Quantity");
        // AddRow is called on TableScript itself, not on this cart instance.
        Btn(cart.transform, "Add", () => TableScript.AddRow());
        cart.removeAllButton = Btn(cart.transform, "RemoveAll", null);
        cart.closeButton = Btn(cart.transform, "CloseCart", null);
        // A row template with no parent, left inactive and handed to the cart as tableRow.
        var row = Obj("Row", null).AddComponent<RowScript>();
        row.betsText = Enumerable.Range(1, 10).Select(i => Label(row.transform, "Bet" + i, "")).ToArray();
        row.quantityText = Label(row.transform, "Quantity", "");
        row.removeButton = Btn(row.transform, "Remove", null);
        row.gameObject.SetActive(false);
        cart.tableRow = row.gameObject;
        // The cart is shown through this button. Its Close and RemoveAll buttons are built here
        // without a handler.
        Btn(r, "Cart", () => cart.gameObject.SetActive(true));

        var scheme = Obj("SchemeWindow", r).AddComponent<SchemeTableScript>();
        Obj("Content", scheme.transform);
        scheme.closeButton = Btn(scheme.transform, "CloseScheme", null);
        var schemeRow = Obj("SchemeRow", null).AddComponent<SchemeRowScript>();
        schemeRow.matchingBallText = Label(schemeRow.transform, "Matching", "");
        schemeRow.cellsText = Enumerable.Range(1, 10).Select(i => Label(schemeRow.transform, "Cell" + i, "")).ToArray();
        schemeRow.gameObject.SetActive(false);
        scheme.tableRow = schemeRow.gameObject;
        // The scheme window starts hidden and is reached through main.ShowScheme from the Scheme
        // button.
        scheme.gameObject.SetActive(false);
        main.schemeWindow = scheme.gameObject;
        Btn(r, "Scheme", main.ShowScheme);

        // The result screen is a prefab: each draw's end brings up a copy, wired to its own script.
        var result = Obj("KenoResult", null).AddComponent<KenoResultScript>();
        Label(result.transform, "Title", "Result");
        Btn(result.transform, "CloseResult", null).onClick.AddListener(result.CloseButtonClick);
        Btn(result.transform, "QuitResult", null).onClick.AddListener(result.CloseAndQuit);
        result.gameObject.SetActive(false);
        main.kenoResult = result.gameObject;
    }
}
