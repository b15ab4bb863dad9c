/*
 * Turns a claimable achievement entry into a press-and-release button. setActive arms it with a
 * reward amount, a PlayerPrefs key and a diamond flag, and Update then checks mouse input against
 * this object's GUITexture. A press on the button turns off scrolling of the achievement list. A
 * release on the button pays the reward through mapScript, stores 2 under the key, plays a coin or
 * diamond burst and refreshes notifications. A release elsewhere only gives scrolling back. After
 * a claim the entry ignores input until setActive is called again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class achievementClaiming : MonoBehaviour {
    private GameObject cam;
    private bool activate;
    private bool onBt;
    private mapScript main;
    private int money;
    public GUIText myText;
    public GUITexture vignette;
    public GUIText txtVignette;
    private string myName;
    private achievementList achievement;
    public string isDiamond;
    private string perkID;

    public achievementClaiming() {
    }

    /// <summary>
    /// Looks up the main camera's mapScript, the CameraAchievement camera and the achievementList
    /// once, for use by every later click.
    /// </summary>
    public virtual void Awake() {
        main = (mapScript)UnityEngine.Camera.main.GetComponent(typeof(mapScript));
        cam = GameObject.Find("CameraAchievement");
        achievement = (achievementList)GameObject.Find("achievement").GetComponent(typeof(achievementList));
    }

    /// <summary>
    /// Arms the entry; diamond must be exactly "true" for gain to go to diamonds, and any other
    /// string pays money instead.
    /// </summary>
    public virtual void setActive(int gain, string n, string diamond, string perk) {
        activate = true;
        money = gain;
        myName = n;
        isDiamond = diamond;
        perkID = perk;
    }

    public virtual void Update() {
        if (!activate) return;
        
        if (Input.GetMouseButtonDown(0)) {
            // The mouse position is turned into a viewport fraction of the achievement camera and
            // scaled by the screen size before HitTest.
            Vector3 vector = cam.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
            float x = vector.x * Screen.width;
            float y = vector.y * Screen.height;
            Vector3 position = transform.position;
            Vector3 vector2 = new Vector3(x, y, position.z);
            // onBt records that the press began on this button, so a later release claims only if
            // both press and release hit it.
            if (GetComponent<GUITexture>().HitTest(vector2) && !onBt) {
                achievement.scrollEnable(false);
                onBt = true;
            }
        }
        else if (Input.GetMouseButtonUp(0)) {
            Vector3 vector3 = cam.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
            float x2 = vector3.x * Screen.width;
            float y2 = vector3.y * Screen.height;
            Vector3 position2 = transform.position;
            Vector3 vector4 = new Vector3(x2, y2, position2.z);
            if (GetComponent<GUITexture>().HitTest(vector4) && onBt) {
                if (isDiamond != "true")
                    main.setMoney(money, false);
                else
                    main.setDiamond(money, false);
                myText.text = "OK";
                vignette.texture = null;
                txtVignette.text = string.Empty;
                // Storing 2 under the achievement's name marks it as claimed.
                PlayerPrefs.SetInt(myName, 2);
                // The burst starts from the click's viewport point on the main camera, not the
                // achievement camera.
                Vector3 v = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                StartCoroutine(moneyAnimation(5, v));
                main.updateAchievementNotification();
                onBt = false;
                activate = false;
                achievement.scrollEnable(true);
                GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
            }
            else if (onBt) {
                achievement.scrollEnable(true);
                onBt = false;
            }
        }
    }

    /// <summary>
    /// Spawns nb coin or diamond prefabs at z 52, one every 0.05 s, each sent toward its counter
    /// bar; with nb 5 the spawning takes 0.25 s, followed by a one-second wait.
    /// </summary>
    public virtual IEnumerator moneyAnimation(int nb, Vector3 v) {
        Vector3 pos = v;
        pos.z = 52;
        int i = 0;
        while (i < nb) {
            GameObject gameObject = null;
            if (isDiamond != "true") {
                gameObject = (GameObject)UnityEngine.Object.Instantiate(
                    Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
                gameObject.SendMessage("launch", GameObject.Find("coinBarre"));
            }
            else {
                gameObject = (GameObject)UnityEngine.Object.Instantiate(
                    Resources.Load("Prefabs/UI/diamond2DShop", typeof(GameObject)), pos, Quaternion.identity);
                gameObject.SendMessage("launch", GameObject.Find("diamondBarre"));
            }
            yield return new WaitForSeconds(0.05f);
            i++;
        }
        yield return new WaitForSeconds(1f);
    }
}
