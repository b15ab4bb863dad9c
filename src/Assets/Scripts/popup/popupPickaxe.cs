/*
 * Runs the result popup of a pickaxe round. init is a coroutine driven by a result string: an
 * empty string means a loss; otherwise it shows the matching item, awards coins, a spin ticket or
 * a booster flag in PlayerPrefs, and enables the home button. Coin gains come from the hashPickaxe
 * table on the main camera's pickaxeScript and are scaled by a tier taken from the stored
 * cumulative distance. inAnimation is shared by init, Update and buttonAnimation, and Update
 * ignores clicks while it is set. A press followed by a release over the home button starts a
 * pulse animation.
 */
using System;

[Serializable]
public class popupPickaxe : UnityEngine.MonoBehaviour
{
    private parameterManager paramManager;

    public UnityEngine.GameObject btHome;

    private bool onHome;

    public UnityEngine.GameObject blocMoney;

    public UnityEngine.GameObject coffre;

    public UnityEngine.GameObject piece;

    public UnityEngine.GameObject carte;

    public UnityEngine.GameObject thermo;

    public UnityEngine.GameObject plume;

    public UnityEngine.GameObject seche;

    public UnityEngine.GUIText titre;

    public UnityEngine.GUIText moneyText;

    public UnityEngine.GUIText moneyOmbreText;

    private int nbItemFound;

    private int moneyWin;

    private int ticketWin;

    private UnityEngine.GameObject pieceBarre;

    private bool inAnimation;

    public UnityEngine.GameObject gfxPieceCoffre;

    public UnityEngine.GameObject gfxPiece;

    public UnityEngine.GUIText txtPiece;

    public UnityEngine.GUIText txtOmbrePiece;

    public UnityEngine.GUIText txtCoffre;

    public UnityEngine.GUIText txtOmbreCoffre;

    /// <summary>
    /// Scales the piece and coffre gains; init resets it on each call before any gain is computed.
    /// </summary>
    private int multiplicateur = 1;

    public virtual System.Collections.IEnumerator init(string t, int timeLeft)
    {
        inAnimation = true;
        // Records in PlayerPrefs that this round was played, whatever the outcome.
        UnityEngine.PlayerPrefs.SetInt("mammuthDayPlayed", 1);
        int myDist = UnityEngine.PlayerPrefs.GetInt("cumuleDistance");
        // Tiers by cumulative distance: below 5000 gives 1, 5000 to 49999 gives 2, and 50000 or
        // more gives 3. For example, 12000 gives 2.
        if (myDist < 5000)
        {
            multiplicateur = 1;
        }
        else
        {
            if (myDist >= 5000 && myDist < 50000)
            {
                multiplicateur = 2;
            }
            else
            {
                multiplicateur = 3;
            }
        }
        pieceBarre = UnityEngine.GameObject.Find("coinBarre");
        // Requires a pickaxeScript on the main camera whose hashPickaxe holds gainPiece,
        // gainCoffre, textWin and textLose.
        pickaxeScript main = (pickaxeScript)UnityEngine.Camera.main.GetComponent(typeof(pickaxeScript));
        System.Collections.Hashtable hash = main.hashPickaxe;
        int moneyToAdd = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(hash["gainPiece"]);
        int coffreToAdd = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(hash["gainCoffre"]);
        // Any non-empty t plays the win sound and shows textWin, even if it matches none of the
        // item names below.
        if (t != string.Empty)
        {
            main.playSound(4);
            titre.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(hash["textWin"], string.Empty);
            if (t == "ticket")
            {
                // Only sets a flag here; the ticket is added to the stored spinTicket count after
                // the branch chain.
                ticketWin = 1;
                var cached10_2 = carte;
                var cached11_1 = cached10_2.transform.localPosition;
                // Each won item is moved to local y -0.06, which appears to be the position where
                // the popup shows it.
                var cached12_1 = -0.06f;
                cached11_1.y = cached12_1;
                cached10_2.transform.localPosition = cached11_1;
            }
            else
            {
                if (t == "piece")
                {
                    // moneyWin starts at 0, so with gainPiece 50 and multiplicateur 2 it becomes
                    // 100, and the label reads "+100".
                    moneyWin += moneyToAdd * multiplicateur;
                    var cached13_3 = piece;
                    var cached14_1 = cached13_3.transform.localPosition;
                    var cached15_1 = -0.06f;
                    cached14_1.y = cached15_1;
                    cached13_3.transform.localPosition = cached14_1;
                    txtPiece.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("+", moneyWin), string.Empty);
                    txtOmbrePiece.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("+", moneyWin), string.Empty);
                    // Waits a second so the "+N" label is visible before coins fly toward the coin
                    // bar.
                    yield return new UnityEngine.WaitForSeconds(1f);
                    // moneyAnimation runs alongside init, so setMoney is called while coins are
                    // still being spawned.
                    StartCoroutine(moneyAnimation(5, gfxPiece));
                    main.setMoney(moneyWin, false);
                }
                else
                {
                    if (t == "coffre")
                    {
                        var cached16_3 = coffre;
                        var cached17_1 = cached16_3.transform.localPosition;
                        var cached18_1 = -0.06f;
                        cached17_1.y = cached18_1;
                        cached16_3.transform.localPosition = cached17_1;
                        // Uses the same pattern as piece, but with the gainCoffre value and the
                        // chest's own coin origin.
                        moneyWin += coffreToAdd * multiplicateur;
                        txtCoffre.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("+", moneyWin), string.Empty);
                        txtOmbreCoffre.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("+", moneyWin), string.Empty);
                        yield return new UnityEngine.WaitForSeconds(1f);
                        StartCoroutine(moneyAnimation(5, gfxPieceCoffre));
                        main.setMoney(moneyWin, false);
                    }
                    else
                    {
                        if (t == "plume")
                        {
                            var cached19_1 = plume;
                            var cached20_1 = cached19_1.transform.localPosition;
                            var cached21_1 = -0.06f;
                            cached20_1.y = cached21_1;
                            cached19_1.transform.localPosition = cached20_1;
                            // Boosters only set a stored flag: plume sets haveBooster1, seche sets
                            // haveBooster0 and thermo sets haveBooster2.
                            UnityEngine.PlayerPrefs.SetInt("haveBooster1", 1);
                        }
                        else
                        {
                            if (t == "seche")
                            {
                                var cached22_1 = seche;
                                var cached23_1 = cached22_1.transform.localPosition;
                                var cached24_1 = -0.06f;
                                cached23_1.y = cached24_1;
                                cached22_1.transform.localPosition = cached23_1;
                                UnityEngine.PlayerPrefs.SetInt("haveBooster0", 1);
                            }
                            else
                            {
                                if (t == "thermo")
                                {
                                    var cached25_1 = thermo;
                                    var cached26_1 = cached25_1.transform.localPosition;
                                    var cached27_1 = -0.06f;
                                    cached26_1.y = cached27_1;
                                    cached25_1.transform.localPosition = cached26_1;
                                    UnityEngine.PlayerPrefs.SetInt("haveBooster2", 1);
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            main.playSound(5);
            titre.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(hash["textLose"], string.Empty);
        }
        if (ticketWin > 0)
        {
            // Adds the won ticket to the persisted count rather than overwriting it.
            int nbTicketWin = UnityEngine.PlayerPrefs.GetInt("spinTicket");
            nbTicketWin += ticketWin;
            UnityEngine.PlayerPrefs.SetInt("spinTicket", nbTicketWin);
        }
        var cached28_2 = btHome;
        var cached29_1 = cached28_2.GetComponent<UnityEngine.GUITexture>();
        // The home button becomes usable only after the whole result sequence, including the
        // one-second waits, has finished.
        cached29_1.enabled = true;
        // Clearing this lets Update react to clicks again.
        inAnimation = false;
    }

    public virtual System.Collections.IEnumerator moneyAnimation(int nb, UnityEngine.GameObject ob)
    {
        // Spawned coins are sent a launch message with the coin bar as their target.
        UnityEngine.GameObject goTo = UnityEngine.GameObject.Find("coinBarre");
        UnityEngine.Vector3 pos = ob.transform.position;
        // Uses the source object's world position but forces z to 80 for the spawned coins.
        pos.z = 80;
        {
            int i = 0;
            for (; i < nb; i++)
            {
                UnityEngine.GameObject c = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/UI/coin2DShop", typeof(UnityEngine.GameObject)), pos, UnityEngine.Quaternion.identity);
                c.SendMessage("launch", goTo);
                // Staggers the nb coins 0.05 seconds apart, so 5 coins take 0.25 seconds to spawn.
                yield return new UnityEngine.WaitForSeconds(0.05f);
            }
        }
        // This trailing pause only delays the end of this coroutine; init does not wait on it.
        yield return new UnityEngine.WaitForSeconds(1f);
    }

    public virtual void Update()
    {
        if (!inAnimation)
        {
            // onHome remembers that the press started over the button, so a release only counts if
            // both press and release hit it.
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                if (btHome.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition))
                {
                    if (!onHome)
                    {
                        onHome = true;
                    }
                }
            }
            else
            {
                if (UnityEngine.Input.GetMouseButtonUp(0))
                {
                    if (btHome.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition))
                    {
                        if (onHome)
                        {
                            // onHome is cleared after the animation starts, so the next click must
                            // begin with a fresh press over the button.
                            StartCoroutine(buttonAnimation(btHome));
                            onHome = false;
                        }
                    }
                }
            }
        }
    }

    public virtual System.Collections.IEnumerator buttonAnimation(UnityEngine.GameObject ob)
    {
        UnityEngine.Vector3 obScale = ob.transform.localScale;
        // Setting this blocks Update's click handling while the pulse plays.
        inAnimation = true;
        // Ping-pong scaling to 110% over 0.1 seconds, stopped after 0.2 seconds, which is roughly
        // one grow-and-shrink cycle.
        iTween.ScaleTo(ob, iTween.Hash(new object[] { "x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f }));
        yield return new UnityEngine.WaitForSeconds(0.2f);
        iTween.Stop(ob);
        // Restores the scale saved before the tween so an interrupted ping-pong leaves no leftover
        // scale.
        ob.transform.localScale = obScale;
        // Only an object named btYes triggers an action, a fade message carrying "newMap"; any
        // other name does nothing after the pulse.
        switch (ob.name)
        {
            case "btYes":
            {
                UnityEngine.GameObject fade = UnityEngine.GameObject.Find("fade");
                fade.SendMessage("fadeIn", "newMap");
                break;
            }
        }
    }

    public virtual void Main()
    {
    }
}
