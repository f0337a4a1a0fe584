using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen controller for the Fun Andar Bahar table: shows the drawn card and lights the spots it
/// wins until the table is ready for the next round.
/// </summary>
public class FunABGameHolder : JACKPOT_GAMECONTROLLER
{
    /// <summary>
    /// The spots' entries of the table's SendScriptableData: Tag (the spot's name), SendValue (the
    /// series code the sale sends) and CodeName (the character FunABBetButtons.WinLightOn compares).
    /// </summary>
    public static readonly string[][] SpotValues =
    {
        new[] { "Andar", "A", "A" }, new[] { "Bahar", "B", "B" },
        new[] { "Clubs", "C", "C" }, new[] { "Diamonds", "D", "D" }, new[] { "Hearts", "H", "H" }, new[] { "Spades", "S", "S" },
        new[] { "Red", "r", "r" }, new[] { "Black", "b", "b" },
        new[] { "Small", "s", "s" }, new[] { "Seven", "o", "o" }, new[] { "Large", "l", "l" },
        new[] { "Ace", "1", "1" }, new[] { "2", "2", "2" }, new[] { "3", "3", "3" }, new[] { "4", "4", "4" },
        new[] { "5", "5", "5" }, new[] { "6", "6", "6" }, new[] { "7", "7", "7" }, new[] { "8", "8", "8" },
        new[] { "9", "9", "9" }, new[] { "10", "T", "T" }, new[] { "Jack", "J", "J" }, new[] { "Queen", "Q", "Q" },
        new[] { "King", "K", "K" }
    };

    [SerializeField] private GameObject _chipPrefab;
    [SerializeField] private List<Sprite> chipimages;
    [SerializeField] private Image ResultCard;
    [SerializeField] private Sprite[] CardSprites;

    string WinCard = "";
    bool forlastbet, forDoublebet;

    void Start()
    {
        Globals.CHIP_PREFAB = _chipPrefab;
        Globals.GloblaChipImages = chipimages.ToArray();
        Init();
    }

    /// <summary>
    /// result[0] is the drawn card's index (suit * 13 + rank - 1) and jackpot its record text (side,
    /// suit, rank); the round's win shows and the lit spots stay on for five seconds, then the table
    /// is made ready again.
    /// </summary>
    public override void PlayAnimtion(int[] result, string jackpot)
    {
        WinCard = jackpot;
        ResultCard.sprite = CardSprites[result[0]];
        ResultCard.GetComponentInChildren<Text>().text = jackpot.Trim();
        WinTextAssign(Globals.TotalWin);
        Globals.ACTION_WINIMAGE_ON(WinCard);
        Invoke("ReadyToBet", 5f);
    }

    /// <summary>
    /// Called through ACTION_SHOW_RESULT as the table is made ready again: the last round's lit
    /// spots go off.
    /// </summary>
    public override void DisplayResult(bool b)
    {
        Globals.ACTION_WINIMAGE_OFF(WinCard);
    }

    /// <summary>
    /// While the delete toggle is on, a click on a spot removes its whole bet and the buttons that
    /// change bets are off; turning it off gives back the repeat and double states it found.
    /// </summary>
    public void DeletBet(Toggle t)
    {
        if (t.isOn)
        {
            forlastbet = LastbetBtn.interactable;
            forDoublebet = DoubleUpBtn.interactable;
        }
        Globals.DeletToggle = t.isOn;
        CleanBtn.interactable = UndoBtn.interactable = !t.isOn;
        LastbetBtn.interactable = !t.isOn && (Globals.ChipCount <= 0 ? Globals.lastBetbuttons.Count > 0 : forlastbet);
        DoubleUpBtn.interactable = !t.isOn && Globals.ChipCount > 0 && forDoublebet;
        Globals.ACTION_DELETBET();
    }
}
