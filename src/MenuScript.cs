/*
 * Runs the game-selection menu. Start caches each game tile it finds by name in static fields.
 * Update keeps the balance and server clock current and builds the left menu list once.
 * MenuItemClick shows only the tiles that match the chosen menu's games and renames each shown
 * tile to that game's code. A tile's handler reads the name back, LevelValuesInitFunc turns it
 * into Globals.CurrentGameNumber and requests server data through KRDB, timer handlers copy that
 * game's draw times, and LoadLevelRoutine loads the game scene. All shared state lives in Globals,
 * so this call order matters.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text;

/// <summary>
/// Attached to an object in the menu scene. Its public fields are wired in the Unity Inspector, and
/// its public methods are the targets of the menu's UI buttons.
/// </summary>
public class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Scene names passed to SceneManager.LoadSceneAsync by the selection handlers. Each handler
    /// uses one of them. Only the roulette and triple handlers switch to their separate mobile
    /// entries when Globals.isMobile is set.
    /// </summary>
    public string strLevelRoulette = "";
    public string strLevelRouletteMobile = "";
    public string strLevelTriple = "";
    public string strLevelTripleMobile = "";
    public string strLevelKeno = "";
    public string strLevelDerby = "";
    public string strLevelBaccarat = "";
    public string strLevelAB = "";
    public string strLevel3Dice = "";
    public string strLevelMatka = "";
    public string strLevelSingleTargetjp = "";
    public string strLevelSingleTarget = "";
    public string strLevelFunTarget = "";
    public string strLevelTrippleJP = "";
    public string strLevelDoubleJP = "";
    public string strLevelAmericanRoulette = "";
    public string strLevelScratch = "";
    public string strLevelKhiladiRoulette = ""; 
    public string strLevelFunAB = "";
    public string strLevel8EWheelRollet = "";
    public string strLevel3EWheelRollet = "";
    public string strLevelLuckyJoker = "";

    /// <summary>
    /// Balance text object and loader image, both found by name in Start. The loader is hidden
    /// there and shown again only by LoadLevelRoutine while a scene loads.
    /// </summary>
    private GameObject objBalanceBar;
    private GameObject objLoader;

    /// <summary>
    /// m_topBar is toggled by OpenIdOptions. raycastimg is optional for the first handlers, which
    /// check it for null. It is hidden in Start and turned on when a game is picked.
    /// </summary>
    public GameObject m_topBar;
    public GameObject raycastimg;
    /// <summary>
    /// Cached tile references. GameObject.Find skips inactive objects, so MenuItemClick could not
    /// look these up again after hiding them; it relies on these references to re-show them.
    /// Because they are static, they are shared by every MenuScript and survive scene changes, and
    /// each Start overwrites them.
    /// </summary>
    private static GameObject objGamesMain;
    private static GameObject objRouletteTable;
    private static GameObject objRouletteTimer; 
    private static GameObject objRouletteSpin;
    private static GameObject objRouletteAmericanTimer;
    private static GameObject objRouletteAmericanSpin;
    private static GameObject objMini12RouletteTable;
    private static GameObject objMini12RouletteTimer;
    private static GameObject objMini12RouletteSpin;
    private static GameObject objkhiladiRouletteTimer;
    private static GameObject objkhiladiRouletteSpin;
    private static GameObject objTargetTimer;
    private static GameObject objTargetSpin;
    private static GameObject objKenoTimer;
    private static GameObject objKenoSpin;
    private static GameObject objDerbyTimer;
    private static GameObject objDerbySpin;
    private static GameObject objBaccaratTimer;
    private static GameObject objBaccaratSpin;
    private static GameObject objABTimer;
    private static GameObject objABSpin;
    private static GameObject objFunABTimer;
    private static GameObject objFunABSpin;
    private static GameObject obj3DiceTimer;
    private static GameObject obj3DiceSpin;
    private static GameObject objMatkaTimer;
    private static GameObject objMatkaSpin; 
    private static GameObject objSingleTargetJPTimer;
    private static GameObject objSingleTargetJPSpin;
    private static GameObject objFunSingleTimer; 
    private static GameObject objFunSingleSpin;
    private static GameObject objSingleTargetTimer;
    private static GameObject objSingleTargetSpin;
    private static GameObject objTrippleJackpotTimer;
    private static GameObject objTrippleJackpotSpin;
    private static GameObject objDoubleJackpotTimer;
    private static GameObject objDoubleJackpotSpin;
    private static GameObject objScratch;
    private static GameObject obj8wheelEroupeanRolletSpin;
    private static GameObject obj8wheelEroupeanRolletTimer;
    private static GameObject obj3wheelEroupeanRolletSpin;
    private static GameObject obj3wheelEroupeanRolletTimer;
    private static GameObject objLuckyCardTimer;
    private static GameObject objLuckyCardSpin;

    /// <summary>
    /// The first child of m_userIdLogout must carry the Text that shows Globals.machine.
    /// objServerTime shows the server clock. objPanelElement is the prefab cloned once for each
    /// menu entry.
    /// </summary>
    public GameObject m_userIdLogout;
    public Text objServerTime;
    public GameObject objPanelElement;
    /// <summary>
    /// When true, the next Update builds the left menu list and clears the flag. Start sets it.
    /// Setting it again from elsewhere adds another full set of entries under PanelList, because
    /// the build never removes old ones.
    /// </summary>
    public static bool boolSetupLeftPanel;
    /// <summary>
    /// Every lookup runs here while the objects are still active. Afterwards only the Loader,
    /// GamesMain and the optional raycast image are hidden, and MenuItemClick decides later which
    /// tiles to show.
    /// </summary>
    void Start()
    {
        // Clears the shared roulette flag each time the menu scene starts, so no game scene's
        // running state carries into the menu.
        Globals.RouletteStarted = false;
        boolSetupLeftPanel = true;
        objBalanceBar = GameObject.Find("Balance");
        objLoader = GameObject.Find("Loader");
        // The loader is found while active and hidden at once. LoadLevelRoutine reactivates it
        // through this cached reference.
        objLoader.SetActive(false);
        obj8wheelEroupeanRolletSpin = GameObject.Find("8WheelRolletSpin");
        obj8wheelEroupeanRolletTimer = GameObject.Find("8WheelRolletTimer");
        obj3wheelEroupeanRolletSpin = GameObject.Find("3WheelRolletSpin");
        obj3wheelEroupeanRolletTimer = GameObject.Find("3WheelRolletTimer");
        objRouletteTable = GameObject.Find("RouletteTable");
        objRouletteTimer = GameObject.Find("RouletteTimer");
        objRouletteSpin = GameObject.Find("RouletteSpin");
        objRouletteAmericanTimer = GameObject.Find("AmericanRouletteTimer");
        objRouletteAmericanSpin = GameObject.Find("AmericanRouletteSpin");     
        objkhiladiRouletteTimer = GameObject.Find("khiladiRouletteTimer");
        objkhiladiRouletteSpin = GameObject.Find("khiladiRouletteSpin");
        objFunABSpin = GameObject.Find("FunABSpin");
        objFunABTimer = GameObject.Find("FunABTimer");
        objMini12RouletteTable = GameObject.Find("Mini12RouletteTable");
        objMini12RouletteTimer = GameObject.Find("Mini12RouletteTimer");
        objMini12RouletteSpin = GameObject.Find("Mini12RouletteSpin");
        objTargetTimer = GameObject.Find("TargetTimer");
        objTargetSpin = GameObject.Find("TargetSpin");
        objKenoTimer = GameObject.Find("KenoTimer");
        objKenoSpin = GameObject.Find("KenoSpin");
        objDerbyTimer = GameObject.Find("DerbyTimer");
        objDerbySpin = GameObject.Find("DerbySpin");
        objBaccaratTimer = GameObject.Find("BaccaratTimer");
        objBaccaratSpin = GameObject.Find("BaccaratSpin");
        objABTimer = GameObject.Find("AndarBaharTimer");
        objABSpin = GameObject.Find("AndarBaharSpin");
        obj3DiceTimer = GameObject.Find("3DiceTimer");
        obj3DiceSpin = GameObject.Find("3DiceSpin");
        // Matka tiles are assigned only when present in the scene. When absent, the static field
        // keeps whatever value it already held, which is why MenuItemClick checks it for null
        // before hiding it.
        if (GameObject.Find("MatkaTimer") != null)
        {
            objMatkaTimer = GameObject.Find("MatkaTimer");
        }
        if (GameObject.Find("MatkaSpin") != null)
        {
            objMatkaSpin = GameObject.Find("MatkaSpin");
        }
        objSingleTargetJPTimer = GameObject.Find("JPSingleTargetTimer");
        objSingleTargetJPSpin = GameObject.Find("JPSingleTargetSpin");
        objSingleTargetTimer = GameObject.Find("SingleTargetTimer");
        objSingleTargetSpin = GameObject.Find("SingleTargetSpin");         
        objFunSingleTimer = GameObject.Find("FunSingleTimer");
        objFunSingleSpin = GameObject.Find("FunSingleSpin");
        objTrippleJackpotTimer = GameObject.Find("TrippleJPTimer");
        objTrippleJackpotSpin = GameObject.Find("TrippleJPSpin");
        objDoubleJackpotTimer = GameObject.Find("DoubleJPTimer");
        objDoubleJackpotSpin = GameObject.Find("DoubleJPSpin");
        objScratch = GameObject.Find("Scratch");
        objGamesMain = GameObject.Find("GamesMain");
        objLuckyCardTimer = GameObject.Find("LuckyCardTimer");
        objLuckyCardSpin = GameObject.Find("LuckyCardSpin");
        // GamesMain is hidden only after all lookups. If an object is inactive, or sits under an
        // inactive parent, GameObject.Find would return null for it.
        objGamesMain.SetActive(false);
        if (raycastimg != null)
            raycastimg.SetActive(false);

        // Fills the balance and machine text once before the first Update runs.
        ShowBalance();

    }

    /// <summary>
    /// Runs every frame. It refreshes the balance and clock, and on the first frame after Start it
    /// fills the left panel.
    /// </summary>
    void Update()
    {
        ShowBalance();
        // Formats as day-month-year, then two spaces, then 24-hour time with seconds.
        objServerTime.text = Globals.GetServerTime().ToString("dd-MM-yyyy  HH:mm:ss");

        // The flag is cleared before the loop, so the list is built only once per request even
        // though Update keeps running.
        if (boolSetupLeftPanel)
        {
            boolSetupLeftPanel = false;
            // One entry is made for each Globals.MenuItems element, in list order. An empty list
            // leaves PanelList without entries.
            for (int x = 0; x < Globals.MenuItems.Count; x++)
            {
                GameObject go = Instantiate(objPanelElement) as GameObject;
                // PanelList is looked up again on each pass. Passing false keeps the prefab's
                // local position and scale instead of its world placement.
                go.transform.SetParent(GameObject.Find("PanelList").transform, false);
                // This label is the key MenuItemClick later compares with menu_name, so entries
                // with the same name would all select the first matching menu item.
                go.GetComponentInChildren<Text>().text = Globals.MenuItems[x].menu_name;
            }
        }

    }

    /// <summary>
    /// Called from Start and every Update, so edits to Globals.machine or Globals.UserMoney appear
    /// within one frame.
    /// </summary>
    public void ShowBalance()
    {
        // Needs m_userIdLogout to have at least one child with a Text component. Otherwise
        // GetChild or GetComponent fails here.
        m_userIdLogout.transform.GetChild(0).GetComponent<Text>().text = Globals.machine.ToString();
        // Hands the balance Text to Globals so code outside this class can write to the same
        // label.
        Globals.balanceText = objBalanceBar.GetComponent<Text>();
        // The money value goes through Globals.ConvertToDisplayMoney before display, so formatting
        // rules live there rather than here.
        objBalanceBar.GetComponent<Text>().text = Globals.ConvertToDisplayMoney(Globals.UserMoney);
    }

    /// <summary>
    /// Application.Quit has no effect in the Unity editor, so the login flag cleared next is the
    /// only visible change there.
    /// </summary>
    public void LogOutSelected()
    {
        Application.Quit();
        Globals.isLoggedIn = false;
    }

    /// <summary>
    /// Toggles the top bar. Each call flips it between shown and hidden.
    /// </summary>
    public void OpenIdOptions()
    {
        if (!m_topBar.activeSelf)
        {
            m_topBar.SetActive(true);
        }
        else
        {
            m_topBar.SetActive(false);
        }
    }

    /// <summary>
    /// Called by a left-panel entry. It first hides every tile, then shows only those for the games
    /// of the clicked menu and gives each shown tile its game code as its name. The play handlers
    /// below read that name.
    /// </summary>
    public void MenuItemClick(GameObject obj)
    {
        // The clicked entry must have an AudioSource, or Play throws before any tile is hidden.
        AudioSource aud = obj.GetComponent<AudioSource>();
        aud.Play();
        // Cleared on every click. Only the branches for totalno 296 and 111 set it again, so it
        // stays true only when such a game is listed.
        Globals.E8Rollete = false;

        // These tiles may be missing from the scene, so they are hidden only when found. The
        // unguarded ones below must have been found in Start.
        if (objkhiladiRouletteTimer != null)
        {
            objkhiladiRouletteTimer.SetActive(false);
        }
        if (objkhiladiRouletteSpin != null)
        {
            objkhiladiRouletteSpin.SetActive(false);
        }

            obj8wheelEroupeanRolletSpin.SetActive(false);
            obj8wheelEroupeanRolletTimer.SetActive(false);
            obj3wheelEroupeanRolletSpin.SetActive(false);
            obj3wheelEroupeanRolletTimer.SetActive(false);
            objRouletteTable.SetActive(false);
            objRouletteTimer.SetActive(false);
            objRouletteSpin.SetActive(false);       
            objRouletteAmericanTimer.SetActive(false);
            objRouletteAmericanSpin.SetActive(false);
            objMini12RouletteTable.SetActive(false);
            objMini12RouletteTimer.SetActive(false);
            objMini12RouletteSpin.SetActive(false);
            objFunSingleSpin.SetActive(false);
            objFunSingleTimer.SetActive(false);
        if (objFunABSpin != null)
        {
            objFunABSpin.SetActive(false);
        }
        if (objFunABTimer != null)
        {
            objFunABTimer.SetActive(false);
        }

        objTargetTimer.SetActive(false);
        objTargetSpin.SetActive(false);
        objKenoTimer.SetActive(false);
        objKenoSpin.SetActive(false);
        objDerbyTimer.SetActive(false);
        objDerbySpin.SetActive(false);
        objBaccaratTimer.SetActive(false);
        objBaccaratSpin.SetActive(false);
        objABTimer.SetActive(false);
        objABSpin.SetActive(false);         
        objDoubleJackpotSpin.SetActive(false);
        objDoubleJackpotTimer.SetActive(false);
        obj3DiceTimer.SetActive(false);
        obj3DiceSpin.SetActive(false);
        if (objMatkaTimer != null)
        {
            objMatkaTimer.SetActive(false);
        }
        if (objMatkaSpin != null)
        {
            objMatkaSpin.SetActive(false);
        }
        if (objSingleTargetJPTimer != null)
        {
            objSingleTargetJPTimer.SetActive(false);
        }
        if (objSingleTargetJPSpin != null)
        {
            objSingleTargetJPSpin.SetActive(false);
        }
        if (objSingleTargetTimer != null)
        {
            objSingleTargetTimer.SetActive(false);
        }          
        if (objSingleTargetSpin!=null)
        {
            objSingleTargetSpin.SetActive(false);
        }
        if (objTrippleJackpotTimer!=null)
        {
            objTrippleJackpotTimer.SetActive(false);
        } 
        if (objTrippleJackpotSpin!=null)
        {
            objTrippleJackpotSpin.SetActive(false);
        }
        if (objScratch != null)
        {
            objScratch.SetActive(false);
        }
        if (objLuckyCardSpin!=null)
        {
            objLuckyCardSpin.SetActive(false);
        } 
        if (objLuckyCardTimer!=null)
        {
            objLuckyCardTimer.SetActive(false);
        }
       

        // Scans all menus for one whose menu_name equals the clicked entry's label. If no menu
        // matches, every tile stays hidden.
        for (int i = 0; i < Globals.MenuItems.Count; i++)
        {
            // Reads the label that Update wrote into the cloned entry.
            string menuname = obj.GetComponentInChildren<Text>().text;
            if (Globals.MenuItems[i].menu_name == menuname)
            {
                int j = 0;
                // The game container is shown only once a menu matches. Otherwise it stays hidden
                // as Start left it.
                objGamesMain.SetActive(true);
                // Asks the KRDB component on the Connectivity object for this menu's games. The
                // loop below then reads Globals.GameList after this call returns.
                GameObject.Find("Connectivity").GetComponent<KRDB>().Get_Games(Globals.MenuItems[i]);
                // GameList[j] is paired with MenuItems[i].menuitems[j] by index, so the menu item
                // list must be at least as long as GameList for the totalno checks.
                while (j < Globals.GameList.Length)
                {
                    // The draw, game type and code fields arrive as bytes and are decoded as UTF-8
                    // text before the letter checks.
                    string drtyp = Encoding.UTF8.GetString(Globals.GameList[j].dr_type);
                    string lttyp = Encoding.UTF8.GetString(Globals.GameList[j].lt_type);
                    string ltname = Encoding.UTF8.GetString(Globals.GameList[j].lt_name);

                    // This is an else-if chain, so for each game the first matching branch wins. A
                    // draw type containing T, F or O picks the table, timer or spin tile. The
                    // game-type letter picks the game, and for roulette totalno also decides the
                    // variant. If two games hit the same tile, the later game's code becomes its
                    // name.
                    if ((drtyp.Contains("T")) && (lttyp.Contains("R")) && (Globals.MenuItems[i].menuitems[j].totalno == 37))
                    {
                        objRouletteTable.SetActive(true);
                        // Renaming the tile to its game code is how the selection handlers later
                        // know which game was picked.
                        objRouletteTable.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);

                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("R")) && (Globals.MenuItems[i].menuitems[j].totalno == 37))
                    {
                        objRouletteTimer.SetActive(true);
                        objkhiladiRouletteTimer.SetActive(true);
                        objkhiladiRouletteTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                        objRouletteTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("R")) && (Globals.MenuItems[i].menuitems[j].totalno == 37))
                    {
                        objRouletteSpin.SetActive(true);
                        objkhiladiRouletteSpin.SetActive(true);
                        objkhiladiRouletteSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                        objRouletteSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("R")) && (Globals.MenuItems[i].menuitems[j].totalno == 38))
                    {
                        objRouletteAmericanTimer.SetActive(true);
                        objRouletteAmericanTimer.name = System.Text.Encoding.UTF8.GetString(Globals.GameList[j].lt_code);

                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("R")) && (Globals.MenuItems[i].menuitems[j].totalno == 38))
                    {
                        objRouletteAmericanSpin.SetActive(true);
                        objRouletteAmericanSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);

                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("R")) && (Globals.MenuItems[i].menuitems[j].totalno == 296))
                    {
                        Globals.E8Rollete = true;
                        obj8wheelEroupeanRolletTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                        obj8wheelEroupeanRolletTimer.SetActive(true);

                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("R")) && (Globals.MenuItems[i].menuitems[j].totalno == 111))
                    {
                        Globals.E8Rollete = true;
                        obj3wheelEroupeanRolletTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                        obj3wheelEroupeanRolletTimer.SetActive(true);

                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("R")) && (Globals.MenuItems[i].menuitems[j].totalno == 111))
                    {
                        Globals.E8Rollete = true;
                        obj3wheelEroupeanRolletSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                        obj3wheelEroupeanRolletSpin.SetActive(true);
                    }               
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("R")) && (Globals.MenuItems[i].menuitems[j].totalno == 296))
                    {
                        Globals.E8Rollete = true;
                        obj8wheelEroupeanRolletSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                        obj8wheelEroupeanRolletSpin.SetActive(true);
                        print("E8 Spine");
                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("C")))
                    {
                        objTargetTimer.SetActive(true);                      
                        objTargetTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("C")))
                    {
                        objTargetSpin.SetActive(true);
                        objTargetSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("K")))
                    {
                        objKenoTimer.SetActive(true);
                        objKenoTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("K")))
                    {
                        objKenoSpin.SetActive(true);
                        objKenoSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("D")))
                    {
                        objDerbyTimer.SetActive(true);
                        objDerbyTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("D")))
                    {
                        objDerbySpin.SetActive(true);
                        objDerbySpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("T")))
                    {
                        objBaccaratTimer.SetActive(true);
                        objBaccaratTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("T")))
                    {
                        objBaccaratSpin.SetActive(true);
                        objBaccaratSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }

                    else if ((drtyp.Contains("F")) && (lttyp.Contains("N")))
                    {                       
                        objABTimer.SetActive(true);                     

                        if (!Globals.isMobile)
                        {
                            objFunABTimer.SetActive(true);
                            objFunABTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                        }
                        objABTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);

                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("N")))
                    {                      
                        objABSpin.SetActive(true);

                        if (!Globals.isMobile)
                        {
                            objFunABSpin.SetActive(true);
                            objFunABSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                        }
                        objABSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("I")))
                    {
                        obj3DiceTimer.SetActive(true);
                        obj3DiceTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("I")))
                    {
                        obj3DiceSpin.SetActive(true);
                        obj3DiceSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("M")))
                    {
                        objMatkaTimer.SetActive(true);
                        objMatkaTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("M")))
                    {
                        objMatkaSpin.SetActive(true);
                        objMatkaSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("O")))
                    {
                        print("JP TIMER");
                        objSingleTargetJPTimer.SetActive(true);
                        objFunSingleTimer.SetActive(true);
                        objSingleTargetJPTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                        objFunSingleTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("O")))
                    {
                        print("JP SPIN");
                        objSingleTargetJPSpin.SetActive(true);
                        objFunSingleSpin.SetActive(true);
                        objSingleTargetJPSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                        objFunSingleSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("A")))
                    {
                        print("NO JP");
                        objSingleTargetTimer.SetActive(true);
                        objSingleTargetTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("A")))
                    {
                        objSingleTargetSpin.SetActive(true);
                        objSingleTargetSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("P")))
                    {
                        objTrippleJackpotTimer.SetActive(true);
                        objTrippleJackpotTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("P")))
                    {
                        objTrippleJackpotSpin.SetActive(true);
                        objTrippleJackpotSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("X")))
                    {
                        objScratch.SetActive(true);
                        objScratch.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("E")))
                    {
                        objDoubleJackpotTimer.SetActive(true);
                        objDoubleJackpotTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("E")))
                    {
                        objDoubleJackpotSpin.SetActive(true);
                        objDoubleJackpotSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }                  
                    else if ((drtyp.Contains("F")) && (lttyp.Contains("J")))
                    {
                        objLuckyCardTimer.SetActive(true);
                        objLuckyCardTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if ((drtyp.Contains("O")) && (lttyp.Contains("J")))
                    {
                        objLuckyCardSpin.SetActive(true);
                        objLuckyCardSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    
                    j++;
                }
            }
        }
    }

    /// <summary>
    /// Opens the roulette table scene. Unlike the other handlers, it leaves
    /// Globals.isAmericanRoullete as it was and builds no draw time array.
    /// </summary>
    public void RouletteTableSelected(Button btn)
    {
        if (raycastimg!=null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevelRouletteMobile)); return; }
        StartCoroutine(LoadLevelRoutine(strLevelRoulette));
    }

    /// <summary>
    /// Timer handlers call CreateDrawTimeArray only after LevelValuesInitFunc, because that method
    /// sets Globals.CurrentGameNumber, the row CreateDrawTimeArray reads. Spin handlers skip the
    /// draw times.
    /// </summary>
    public void RouletteTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevelRouletteMobile)); return; }
        StartCoroutine(LoadLevelRoutine(strLevelRoulette));
    }

    /// <summary>
    /// Spin counterpart of the standard roulette timer: same scenes, no draw time array.
    /// </summary>
    public void RouletteSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevelRouletteMobile)); return; }
        StartCoroutine(LoadLevelRoutine(strLevelRoulette));
    }

    /// <summary>
    /// Both branches load the same khiladi scene, so the mobile check does not change the result
    /// here.
    /// </summary>
    public void KhiladiRouletteTimerSelected(Button btn)
    {

        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevelKhiladiRoulette)); return; }
        StartCoroutine(LoadLevelRoutine(strLevelKhiladiRoulette));
    }

    public void KhiladiRouletteSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevelKhiladiRoulette)); return; }
        StartCoroutine(LoadLevelRoutine(strLevelKhiladiRoulette));
    }

    /// <summary>
    /// Loads the 8 wheel scene on any platform. E8Rollete was already set when MenuItemClick showed
    /// this tile.
    /// </summary>
    public void EightWheelRolletSpinSlected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevel8EWheelRollet)); return; }
        StartCoroutine(LoadLevelRoutine(strLevel8EWheelRollet));
    }

    public void EightWheelRolletTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevel8EWheelRollet)); return; }
        StartCoroutine(LoadLevelRoutine(strLevel8EWheelRollet));
    }

    /// <summary>
    /// Loads the 3 wheel scene without draw times. The timer version below adds them.
    /// </summary>
    public void ThreeWheelRolletSpinSlected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevel3EWheelRollet)); return; }
        StartCoroutine(LoadLevelRoutine(strLevel3EWheelRollet));
    }

    /// <summary>
    /// Lucky joker timer. It builds the draw time array and then loads the same scene on either
    /// platform.
    /// </summary>
    public void JokerTimerSlected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevelLuckyJoker)); return; }
        StartCoroutine(LoadLevelRoutine(strLevelLuckyJoker));
    }

    public void JokerSpinSlected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevelLuckyJoker)); return; }
        StartCoroutine(LoadLevelRoutine(strLevelLuckyJoker));
    }

    public void ThreeWheelRolletTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevel3EWheelRollet)); return; }
        StartCoroutine(LoadLevelRoutine(strLevel3EWheelRollet));
    }

    /// <summary>
    /// Only the two American handlers set Globals.isAmericanRoullete to true. Every other handler
    /// except the table one sets it to false.
    /// </summary>
    public void RouletteAmericanSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = true;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevelAmericanRoulette)); return; }
        StartCoroutine(LoadLevelRoutine(strLevelAmericanRoulette));
    }

    public void RouletteAmericanTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = true;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevelAmericanRoulette)); return; }
        StartCoroutine(LoadLevelRoutine(strLevelAmericanRoulette));
    }

    /// <summary>
    /// Triple games are the only ones besides standard roulette with a separate mobile scene,
    /// chosen when Globals.isMobile is set.
    /// </summary>
    public void TripleTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevelTripleMobile)); return; }
        StartCoroutine(LoadLevelRoutine(strLevelTriple));
    }

    public void TripleSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        if (Globals.isMobile) { StartCoroutine(LoadLevelRoutine(strLevelTripleMobile)); return; }
        StartCoroutine(LoadLevelRoutine(strLevelTriple));
    }

    /// <summary>
    /// From here on, handlers turn on raycastimg without a null check, so they need it assigned in
    /// the Inspector. None of them have a mobile variant.
    /// </summary>
    public void KenoTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine(LoadLevelRoutine(strLevelKeno));
    }

    public void KenoSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine(LoadLevelRoutine(strLevelKeno));
    }

    /// <summary>
    /// Derby (game type D), like Keno (K), is not in LevelValuesInitFunc's first letter list, so
    /// selecting it does not request sale or level data.
    /// </summary>
    public void DerbyTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine(LoadLevelRoutine(strLevelDerby));
    }

    public void DerbySpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine(LoadLevelRoutine(strLevelDerby));
    }

    public void BaccaratTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine(LoadLevelRoutine(strLevelBaccarat));
    }

    public void BaccaratSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine(LoadLevelRoutine(strLevelBaccarat));
    }

    public void ABTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine(LoadLevelRoutine(strLevelAB));
    }

    public void ABSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine(LoadLevelRoutine(strLevelAB));
    }

    /// <summary>
    /// The Fun AB handlers load their own scene, although MenuItemClick gave the Fun AB tile the
    /// same game code as the Andar Bahar tile.
    /// </summary>
    public void ABFunTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine(LoadLevelRoutine(strLevelFunAB));
    }

    public void ABFunSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine(LoadLevelRoutine(strLevelFunAB));
    }

    public void ThreeDiceTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine(LoadLevelRoutine(strLevel3Dice));
    }

    public void ThreeDiceSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine(LoadLevelRoutine(strLevel3Dice));
    }

    /// <summary>
    /// Matka selection. LevelValuesInitFunc sets NumberOfButtons to 230 for this type instead of
    /// using the menu item's combination.
    /// </summary>
    public void MatkaTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine(LoadLevelRoutine(strLevelMatka));
    }

    public void MatkaSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine(LoadLevelRoutine(strLevelMatka));
    }
    /// <summary>
    /// The jackpot single target and fun target handlers share game type O. LevelValuesInitFunc
    /// gives both 10 buttons.
    /// </summary>
    public void SingleJPTargetTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine(LoadLevelRoutine(strLevelSingleTargetjp));
    }

    public void SingleJPTargetSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine(LoadLevelRoutine(strLevelSingleTargetjp));
    }
    public void FunTargetTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine(LoadLevelRoutine(strLevelFunTarget));
    }

    public void FunTargetSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine(LoadLevelRoutine(strLevelFunTarget));
    }
    public void SingleTargetTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine(LoadLevelRoutine(strLevelSingleTarget));
    }

    public void SingleTargetSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine(LoadLevelRoutine(strLevelSingleTarget));
    }
    public void TrippleJPTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine(LoadLevelRoutine(strLevelTrippleJP));
    }

    public void TrippleJPSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine(LoadLevelRoutine(strLevelTrippleJP));
    }
    public void DoubleJPTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine(LoadLevelRoutine(strLevelDoubleJP));
    }

    public void DoubleJPSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine(LoadLevelRoutine(strLevelDoubleJP));
    }

    /// <summary>
    /// Scratch has no timer variant and builds no draw times. For type X, LevelValuesInitFunc also
    /// skips Get_Results.
    /// </summary>
    public void ScratchSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine(LoadLevelRoutine(strLevelScratch));
    }

    /// <summary>
    /// Maps a tile name back to a game. It sets Globals.CurrentGameNumber to that game's index in
    /// GameList, requests sale and level data for some types, sets NumberOfButtons and isrolling
    /// from the menu items, and always requests payout and series data.
    /// </summary>
    void LevelValuesInitFunc(string dt)
    {
        int j = 0;
        // Reset before the search so a previous selection never carries over. It stays 0 when no
        // code matches.
        Globals.CurrentGameNumber = 0;

        for (; j < Globals.GameList.Length; j++)
        {
            string lt = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
            // The stored code loses its last character before both sides are trimmed. For example,
            // a decoded code of five characters matches a name equal to its first four, with
            // surrounding spaces ignored.
            if (lt.Substring(0, lt.Length - 1).Trim().Equals(dt.Trim()))
            {
                Globals.CurrentGameNumber = j;
                break;
            }

        }
        // The draw type and game type are taken from the index the loop stopped at. Both steps
        // below depend on them.
        string drt = Encoding.UTF8.GetString(Globals.GameList[j].dr_type);
        string typ = Encoding.UTF8.GetString(Globals.GameList[j].lt_type);

        // Only the first letter of the game type is tested. K and D are not in this list, so Keno
        // and Derby skip this block.
        if (typ[0] == 'R' || typ[0] == 'T' || typ[0] == 'N' || typ[0] == 'I' || typ[0] == 'M' || typ[0]== 'X'|| typ[0] == 'A' ||typ[0]=='O' || typ[0]== 'C' || typ[0] == 'P' || typ[0] == 'E'|| typ[0] == 'J')
        {
            // User type 0 requests sale, level limit and player level data from KRDB. User type 1
            // fixes the level at 1 locally. Any other value does neither.
            if (Globals.UserType == 0)
            {
                KRDB.objKrdb.Get_Sale();
                KRDB.objKrdb.Get_Level_Limit();
                KRDB.objKrdb.Get_Player_Level();
                print("BBB");
            }
            else if (Globals.UserType == 1)
            {
                print("AAA");
                Globals.currentGameLevel = 1;
            }
        }
        // Second pass over every menu. The same CurrentGameNumber index is used in each menu's
        // menuitems, on the assumption that those lists line up with GameList.
        j = 0;
        for (; j < Globals.MenuItems.Count; j++)
        {
            // Menus with too few items are skipped, so the indexing below stays in range.
            if (Globals.CurrentGameNumber < Globals.MenuItems[j].menuitems.Count)
            {
                // Only the roulette branch also checks that the item's code matches the name. The
                // other branches match on the type letter alone. When several menus match, the
                // last one wins.
                if ((Encoding.UTF8.GetString(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_code).Substring(0, Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_code.Length - 1)).Trim().Equals(dt.Trim())
                    && Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("R") && typ.Contains("R"))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                    Debug.Log(Globals.NumberOfButtons + " ---");
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("T") && typ.Contains("T"))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("N") && typ.Contains("N"))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("I") && typ.Contains("I"))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("K") && typ.Contains("K"))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }

                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("C") && typ.Contains("C"))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("D") && typ.Contains("D"))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("M") && typ.Contains("M"))
                {
                    // Matka always uses 230 buttons, whatever the menu item says.
                    Globals.NumberOfButtons = 230;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("O") && typ.Contains("O"))
                {
                    // Game types O and A use a fixed 10 buttons.
                    Globals.NumberOfButtons = 10;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("A") && typ.Contains("A"))
                {
                    Globals.NumberOfButtons = 10;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("P") && typ.Contains("P"))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("X") && typ.Contains("X"))
                {
                    // Scratch uses a single button.
                    Globals.NumberOfButtons = 1;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("E") && typ.Contains("E"))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
            }
        }
        // Payout scheme and series are requested for every selection, after the per-type values
        // above are set.
        KRDB.objKrdb.Get_Payout_Scheme();
        KRDB.objKrdb.Get_Series();
        // Results are fetched only for draw type F, and never for scratch (game type X).
        if(drt.Contains("F"))
        {
            if(!typ.Contains("X"))
            KRDB.objKrdb.Get_Results();
        }

    }

    /// <summary>
    /// Copies one game's draw times out of the 3D table into Globals.DrawTimeArray, one row per
    /// draw time with 6 bytes each. num must be a valid first index, which callers pass as
    /// CurrentGameNumber.
    /// </summary>
    void CreateDrawTimeArray(int num)
    {
        int j = 0;
        // Counts rows up to the first row whose first byte is 0, or up to the end of the table.
        // Example: if rows 0 to 2 start with nonzero bytes and row 3 starts with 0, the count is
        // 3.
        for (j = 0; j < Globals.DrawTimeArray3D.GetLength(1); j++)
        {
            if (Globals.DrawTimeArray3D[num, j, 0] == 0)
            {
                break;
            }
        }
        // A new array is allocated on each call. In the example above it is 3 by 6, and if the
        // first row starts with 0 it has no rows.
        Globals.DrawTimeArray = new byte[j, 6];
        for (int i = 0; i < j; i++)
        {
            for (int k = 0; k < 6; k++)
            {
                Globals.DrawTimeArray[i, k] = Globals.DrawTimeArray3D[num, i, k];
            }
        }
    }

    /// <summary>
    /// Loads the scene asynchronously. While loading, it shows the loader and fills its image by
    /// the reported progress each frame until the operation finishes.
    /// </summary>
    IEnumerator LoadLevelRoutine(string levelName)
    {
        // LoadSceneAsync without a mode replaces the current scene, so this menu and its loader
        // are unloaded when the new scene takes over.
        AsyncOperation async = SceneManager.LoadSceneAsync(levelName);
        while (!async.isDone)
        {
            // The loader is turned on inside the loop, so it appears only while the operation is
            // still running.
            objLoader.SetActive(true);
            objLoader.GetComponent<Image>().fillAmount = async.progress;


            // Yielding null waits one frame, so the fill amount updates once per frame.
            yield return null;
        }
    }


}
