/*
 * Shows the result popup of a memory mini-game. init takes the names of the items found, adds up
 * money and ticket gains from the hashMemory table of the main camera's memoryScript, and places
 * each item's object along a preset row. It then shows the money block, the ticket block, both, or
 * neither. Money gains are scaled by a multiplier taken from the stored cumulative distance,
 * credited through setMoney and shown as coins flying to the coin bar, while tickets are added to
 * the stored spinTicket count. While inAnimation is set, Update ignores the home button, and init
 * clears it only at its end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class popupMemory : MonoBehaviour
{
    private parameterManager paramManager;

    public GameObject btHome;
    private bool onHome = false;
    /// <summary>
    /// Indexed by the number of items found minus one; each entry is a comma-separated list of x
    /// positions with one value per item.
    /// </summary>
    public string[] posObject;

    public GameObject blocMoney;
    public GameObject blocTicket;

    /// <summary>
    /// Maps each item name that init accepts to the GameObject that displays it; init fills it with
    /// Add.
    /// </summary>
    public Hashtable hashItem = new Hashtable();

    public GameObject coffre;
    public GameObject piece;
    public GameObject tasPiece;
    public GameObject carte;
    public GUIText titre;
    public GUIText moneyText;
    public GUIText moneyOmbreText;
    public GUIText ticketText;
    public GUIText ticketOmbreText;

    int nbItemFound = 0;
    int moneyWin = 0;
    int ticketWin = 0;

    GameObject pieceBarre;
    bool inAnimation = false;

    public GameObject gfxPiece;

    /// <summary>
    /// Scales money gains only; ticket gains are never multiplied.
    /// </summary>
    int multiplicateur = 1;

    // Use this for initialization
    public IEnumerator init(UnityScript.Lang.Array ar)
    {
        inAnimation = true;
        PlayerPrefs.SetInt("memoryDayPlayed", 1);
        pieceBarre = GameObject.Find("coinBarre");
        var main = (memoryScript)Camera.main.GetComponent(typeof(memoryScript));
        var hash = main.hashMemory;
        hashItem.Add("ticket", carte);
        hashItem.Add("piece", piece);
        hashItem.Add("coffre", coffre);
        hashItem.Add("tasPiece", tasPiece);

        // Tiers: below 5000 gives 1, 5000 to 49999 gives 2, and 50000 or more gives 3. For
        // example, a distance of 12000 gives 2, so a piece worth 10 adds 20.
        var myDist = PlayerPrefs.GetInt("cumuleDistance");
        if (myDist < 5000)
            multiplicateur = 1;
        else if (myDist >= 5000 && myDist < 50000)
            multiplicateur = 2;
        else
            multiplicateur = 3;

        nbItemFound = ar.length;
        if (nbItemFound > 0) {
            main.playSound(0);
            titre.text = hash["textWin"] + "";
            // The expression ","[0] is the char ','. With three items found, row posObject[2] is
            // used, and it must hold at least three values.
            string[] tabPos = posObject[nbItemFound - 1].Split(","[0]);
            for (var i = 0; i < nbItemFound; i++) {
                // The name must be one of the four keys of hashItem, because the GameObject lookup
                // below needs a match; any other name adds no gain.
                string item = (string)RuntimeServices.Coerce(ar[i], typeof(string));
                int toAdd = default(int);
                if (item == "ticket") {
                    toAdd = RuntimeServices.UnboxInt32(hash["gainTicket"]);
                    ticketWin += toAdd;
                } else if (item == "piece") {
                    toAdd = RuntimeServices.UnboxInt32(hash["gainPiece"]);
                    moneyWin += toAdd * multiplicateur;
                } else if (item == "coffre") {
                    toAdd = RuntimeServices.UnboxInt32(hash["gainCoffre"]);
                    moneyWin += toAdd * multiplicateur;
                } else if (item == "tasPiece") {
                    toAdd = RuntimeServices.UnboxInt32(hash["gainTasPiece"]);
                    moneyWin += toAdd * multiplicateur;
                }

                GameObject ob = (GameObject)RuntimeServices.Coerce(hashItem[item], typeof(GameObject));
                string strCoord = tabPos[i];
                float nX = UnityBuiltins.parseFloat(strCoord);
                // Sets x from the row and y to 0, keeping z; the 0.4 s wait reveals the items one
                // after another.
                Vector3 tmpPos = ob.transform.localPosition;
                tmpPos.x = nX;
                ob.transform.localPosition = tmpPos;
                float nY = 0;
                Vector3 tmpPos2 = ob.transform.localPosition;
                tmpPos2.y = nY;
                ob.transform.localPosition = tmpPos2;
                yield return new WaitForSeconds(0.4f);
            }

            // A hidden block is moved to y 10, while a shown block sits at -0.153. If items were
            // found but none matched a known name, both gains are 0 and the final else shows 0 and
            // +0.
            if (moneyWin > 0 && ticketWin == 0) {
                Vector3 ticketPos = blocTicket.transform.localPosition;
                ticketPos.y = 10;
                blocTicket.transform.localPosition = ticketPos;
                Vector3 moneyPos = blocMoney.transform.localPosition;
                moneyPos.y = -0.153f;
                blocMoney.transform.localPosition = moneyPos;
                moneyText.text = string.Empty + moneyWin;
                moneyOmbreText.text = string.Empty + moneyWin;
                yield return new WaitForSeconds(1f);
                // The coin burst is started without waiting, so the money is credited while the
                // coins are still moving.
                StartCoroutine(moneyAnimation(5, pieceBarre));
                main.setMoney(moneyWin, false);
            } else if (ticketWin > 0 && moneyWin <= 0) {
                ticketText.text = "+" + ticketWin;
                ticketOmbreText.text = "+" + ticketWin;
                Vector3 moneyPos = blocMoney.transform.localPosition;
                moneyPos.y = 10;
                blocMoney.transform.localPosition = moneyPos;
                Vector3 ticketPos = blocTicket.transform.localPosition;
                ticketPos.y = -0.153f;
                blocTicket.transform.localPosition = ticketPos;
            }
            else {
                moneyText.text = string.Empty + moneyWin;
                moneyOmbreText.text = string.Empty + moneyWin;
                ticketText.text = "+" + ticketWin;
                ticketOmbreText.text = "+" + ticketWin;
                Vector3 moneyPos = blocMoney.transform.localPosition;
                moneyPos.y = -0.153f;
                blocMoney.transform.localPosition = moneyPos;
                Vector3 ticketPos = blocTicket.transform.localPosition;
                // With both gains, the ticket block is stacked below the money block.
                ticketPos.y = -0.24f;
                blocTicket.transform.localPosition = ticketPos;
                yield return new WaitForSeconds(1f);
                StartCoroutine(moneyAnimation(5, pieceBarre));
                main.setMoney(moneyWin, false);
            }
        } else {
            main.playSound(1);
            titre.text = hash["textLose"] + "";
            Vector3 moneyPos = blocMoney.transform.localPosition;
            moneyPos.y = 10;
            blocMoney.transform.localPosition = moneyPos;
            Vector3 ticketPos = blocTicket.transform.localPosition;
            ticketPos.y = 10;
            blocTicket.transform.localPosition = ticketPos;
        }

        // Tickets are saved here for every outcome, including when the money branch was taken.
        if (ticketWin > 0) {
            var nbTicketWin = PlayerPrefs.GetInt("spinTicket");
            nbTicketWin += ticketWin;
            PlayerPrefs.SetInt("spinTicket", nbTicketWin);
        }

        // The home button becomes usable only after every reveal and wait above has finished.
        btHome.GetComponent<GUITexture>().enabled = true;
        inAnimation = false;
    }

    public IEnumerator moneyAnimation(int nb, GameObject ob)
    {
        // Coins spawn at gfxPiece's position with z forced to 80. Each coin gets "launch" with the
        // target object, and the coins are spaced 0.05 s apart, so five coins take 0.25 s.
        var pos = gfxPiece.transform.position;
        pos.z = 80;
        for (var i = 0; i < nb; i++) {
            var c = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
            c.SendMessage("launch", ob);
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(1f);
    }

    // Update is called once per frame
    public void Update()
    {
        // onHome records a press that began on the button, so a release triggers only when both
        // the press and the release hit it. A release is checked only in frames without a new
        // press.
        if (!inAnimation)
            if (Input.GetMouseButtonDown(0)) {
                if (btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onHome)
                    onHome = true;
            } else if (Input.GetMouseButtonUp(0) && btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onHome) {
                StartCoroutine(buttonAnimation(btHome));
                onHome = false;
            }
    }

    public IEnumerator buttonAnimation(GameObject ob)
    {
        var obScale = ob.transform.localScale;
        inAnimation = true;
        // Pulses the scale to 110% and back in 0.1 s using pingPong. After 0.2 s the tween is
        // stopped and the saved scale is restored, so the button does not stay partly scaled.
        iTween.ScaleTo(ob, iTween.Hash(new object[]{"x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f}));
        yield return new WaitForSeconds(0.2f);
        iTween.Stop(ob);
        ob.transform.localScale = obScale;

        var obname = ob.name;
        // Only an animated object named btYes asks the fade object to fade toward newMap.
        if (obname == "btYes") {
            var fade = GameObject.Find("fade");
            fade.SendMessage("fadeIn", "newMap");
        }
    }
}
