/*
 * Builds the Fun Andar Bahar table under one FunABGameHolder: the shared jackpot layout, chip
 * toggles, a result card and one bet spot per FunABGameHolder.SpotValues entry, plus a sound
 * controller. The spots and a single SendScriptableData are both filled by walking SpotValues in
 * order, so spot i's SelfIndex is also item i of that data.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The Fun Andar Bahar table run by FunABGameHolder. Its spots are named as the Tags of
/// FunABGameHolder.SpotValues, and all are tagged "0", the one limit kind of the game.
/// </summary>
public static class FunABScene
{
    /// <summary>
    /// Face values of the chip toggles in order; each value also goes to that toggle's ChipAmount.
    /// </summary>
    static readonly int[] ChipValues = { 10, 50, 100, 500, 1000, 5000 };

    public static void Build()
    {
        var root = new GameObject("FunABGameHolder");
        var holder = root.AddComponent<FunABGameHolder>();
        var r = root.transform;

        JackpotTable(holder, r);
        // The table has no odd/even bets.
        r.Find("Odd").gameObject.SetActive(false);
        r.Find("Even").gameObject.SetActive(false);

        Tog(r, "DeleteToggle", "Delete", null, holder.DeletBet);
        var chips = Obj("Chips", r, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
        foreach (int v in ChipValues)
            Tog(chips.transform, "Chip" + v, v.ToString(), chips, holder.SetChip).gameObject.AddComponent<ChipAmount>().Amount = v;
        Set(holder, "chipimages", Enumerable.Range(0, 10).Select(i => Resources.Load<Sprite>("FunAB/Chip" + i)).ToList());
        var chipPrefab = Obj("Chip", null, typeof(Image));
        Label(chipPrefab.transform, "Amount", "");
        chipPrefab.SetActive(false);
        Set(holder, "_chipPrefab", chipPrefab);

        var card = Obj("ResultCard", r, typeof(Image)).GetComponent<Image>();
        Label(card.transform, "Card", "");
        Set(holder, "ResultCard", card);
        Set(holder, "CardSprites", Enumerable.Range(0, 52).Select(i => Resources.Load<Sprite>("FunAB/Card" + i)).ToArray());

        // One data object is shared by every spot: item i copies SpotValues[i] as Tag and
        // SendValue, and takes the first element of its third entry as CodeName.
        var data = ScriptableObject.CreateInstance<SendScriptableData>();
        foreach (var v in FunABGameHolder.SpotValues)
            data.SendValueDictionry.Add(new SendScriptableData.SendValueItem { Tag = v[0], SendValue = v[1], CodeName = v[2][0] });
        var table = Obj("Table", r);
        for (int i = 0; i < FunABGameHolder.SpotValues.Length; i++)
        {
            var spot = Obj(FunABGameHolder.SpotValues[i][0], table.transform, typeof(Image));
            spot.tag = "0";
            Label(spot.transform, "Name", spot.name);
            var b = spot.AddComponent<FunABBetButtons>();
            // SelfIndex i matches item i of the shared data, because both loops walk SpotValues in
            // the same order.
            b.SelfIndex = i;
            Set(b, "data", data);
            Set(b, "_normalImage", Resources.Load<Sprite>("FunAB/Spot"));
            Set(b, "_heighlightImage", Resources.Load<Sprite>("FunAB/SpotHighlight"));
            Set(b, "_winImage", Resources.Load<Sprite>("FunAB/SpotWin"));
        }

        var sound = Obj("Sound", r, typeof(AudioSource));
        var sc = sound.AddComponent<SOUND_CONTROLLER>();
        foreach (var clip in new[] { "AnimationClip", "ButtonsClips", "BetButtonClips", "Last5Sec", "Last15Sec", "NoMorebetplease", "YouWinBGM", "YouWin" })
            Set(sc, clip, AudioClip.Create(clip, 44100, 1, 44100, false));
    }
}
