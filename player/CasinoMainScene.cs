using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The lobby run by MenuScript: balance, machine id and server time, the category list filled
/// from Globals.MenuItems, and every game entry MenuScript looks up: a button wired to its handler for
/// the games of this version.
/// </summary>
public static class CasinoMainScene
{
    public static void Build()
    {
        var root = new GameObject("CasinoMain", typeof(Image));
        var menu = root.AddComponent<MenuScript>();
        var r = root.transform;
        menu.strLevelKhiladiRoulette = "KhiladiER";
        menu.strLevel8EWheelRollet = "8Rollete";
        menu.strLevel3EWheelRollet = "3Rollete";
        menu.strLevelFunAB = "FunAB";
        menu.strLevelKeno = "Keno";

        Label(r, "Balance", "");
        menu.objServerTime = Label(r, "ServerTime", "");
        var id = Btn(r, "UserIdLogout", menu.OpenIdOptions);
        id.transform.GetChild(0).name = "MachineId";
        menu.m_userIdLogout = id.gameObject;
        menu.m_topBar = Obj("TopBar", r, typeof(Image));
        Btn(menu.m_topBar.transform, "Logout", menu.LogOutSelected);
        menu.m_topBar.SetActive(false);
        Obj("Loader", r, typeof(Image));
        Obj("PanelList", r);
        menu.raycastimg = Obj("RaycastBlock", r, typeof(Image));

        // A category row: clicking it hands the row itself to MenuItemClick.
        var row = Obj("MenuItem", null, typeof(Image), typeof(Button), typeof(AudioSource));
        Label(row.transform, "Text", "");
        row.GetComponent<Button>().onClick.AddListener(row.ClickCategory);
        row.SetActive(false);
        menu.objPanelElement = row;

        // The games of this version: where two entries share a code, the first is clicked by name.
        var games = Obj("GamesMain", r).transform;
        foreach (var (name, handler) in new (string, Action<Button>)[] {
            ("khiladiRouletteTimer", menu.KhiladiRouletteTimerSelected), ("khiladiRouletteSpin", menu.KhiladiRouletteSpinSelected),
            ("8WheelRolletTimer", menu.EightWheelRolletTimerSelected), ("8WheelRolletSpin", menu.EightWheelRolletSpinSlected),
            ("3WheelRolletTimer", menu.ThreeWheelRolletTimerSelected), ("3WheelRolletSpin", menu.ThreeWheelRolletSpinSlected),
            ("FunABTimer", menu.ABFunTimerSelected), ("FunABSpin", menu.ABFunSpinSelected),
            ("KenoTimer", menu.KenoTimerSelected), ("KenoSpin", menu.KenoSpinSelected) })
        {
            var b = Btn(games, name, null);
            b.onClick.AddListener(() => handler(b));
        }
        // The entries of games whose screens this version doesn't hold: plain objects that MenuScript looks up and shows.
        foreach (string name in new[] {
            "RouletteTable", "RouletteTimer", "RouletteSpin", "AmericanRouletteTimer", "AmericanRouletteSpin",
            "Mini12RouletteTable", "Mini12RouletteTimer", "Mini12RouletteSpin", "TargetTimer", "TargetSpin",
            "DerbyTimer", "DerbySpin", "BaccaratTimer", "BaccaratSpin", "AndarBaharTimer", "AndarBaharSpin",
            "3DiceTimer", "3DiceSpin", "MatkaTimer", "MatkaSpin", "JPSingleTargetTimer", "JPSingleTargetSpin",
            "SingleTargetTimer", "SingleTargetSpin", "FunSingleTimer", "FunSingleSpin", "TrippleJPTimer", "TrippleJPSpin",
            "DoubleJPTimer", "DoubleJPSpin", "Scratch", "LuckyCardTimer", "LuckyCardSpin" })
            Obj(name, games);
    }

    /// <summary>The row's onClick target is the row itself, so each copy passes its own object.</summary>
    static void ClickCategory(this GameObject row)
    {
        UnityEngine.Object.FindObjectOfType<MenuScript>().MenuItemClick(row);
    }
}
