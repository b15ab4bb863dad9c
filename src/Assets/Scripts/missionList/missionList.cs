/*
 * Builds and drives a vertically scrolling list of mission boards, plus a mission button and video
 * buttons. Start fetches mission data from the "achievementManager" object, starts
 * buildListAchievement to fill the container, unlocks video buttons from PlayerPrefs flags and
 * shifts two elements for narrow or wide screens. Update turns mouse drags inside the list
 * camera's viewport into smoothed container movement clamped to 0..lengthScroll, then lets the
 * leftover speed decay or bounce after release. Buttons fire only on a press and a release both
 * over them, through buttonAnimation. Scrolling stays off until buildListAchievement has set
 * lengthScore above five.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class missionList : MonoBehaviour
{
    /// <summary>
    /// Source of the mission table and the active mission codenames read in buildListAchievement.
    /// </summary>
    private achievementManager achievManager;
    private mapScript main;

    public GUITexture decoAchievement;
    public GUITexture btMission;
    /// <summary>
    /// Set when the press lands on btMission; the release must also hit it for the action to run.
    /// </summary>
    private bool onMission;
    public GameObject blocOnglet;

    private int length;
    private Hashtable listAchievement;
    public GameObject planche;
    /// <summary>
    /// Vertical spacing between boards in viewport units; also the margin used when culling boards.
    /// </summary>
    public float heightPlanche = 0.2f;
    public GameObject myCamera;
    public GameObject containerAchievement;
    public Texture2D doneIcon;
    public Texture2D fondDone;
    public Texture2D fondInProgress;
    public Texture2D fondDiamond;
    public Texture2D fondDoneDiamond;
    public Texture2D medalDone;
    public Texture2D medalInProgress;
    public GameObject[] listBtVideo;
    public GameObject videoIntro;
    public Texture2D videoLock;
    public Texture2D videoUnlock;
    /// <summary>
    /// One flag for every video button: a press on any unlocked button arms it, and a release on
    /// any unlocked button consumes it.
    /// </summary>
    private bool onBtVideo;

    /// <summary>
    /// Drag state: initScrollY is the pointer-to-container offset at press time, so the container
    /// keeps that offset while dragged.
    /// </summary>
    private Vector3 scrollPositionText = Vector3.zero;
    private bool scrolling;
    private float scrollPositionTextDelta;
    private float initScrollY;
    /// <summary>
    /// Smoothed container y, written back to the container every drag or inertia frame.
    /// </summary>
    private float lissage;
    /// <summary>
    /// SmoothDamp velocity shared by the drag and inertia branches, so speed carries over between
    /// them.
    /// </summary>
    private float zVelocity;
    private float inDragY;
    private float oldPosY;
    private bool inAnimation;
    private Vector3 initClicVector;
    /// <summary>
    /// Per-frame inertia in viewport units; its sign gives the direction and it is zeroed on each
    /// new press.
    /// </summary>
    private float magnitude;
    /// <summary>
    /// Highest container y, set in buildListAchievement.
    /// </summary>
    private float lengthScroll;
    /// <summary>
    /// Pointer viewport position from the previous drag frame, used to measure drag speed.
    /// </summary>
    private Vector3 posEnd;
    /// <summary>
    /// Entry count; dragging and inertia only run when it is above 5.
    /// </summary>
    private int lengthScore;
    private bool scrollable = true;
    private GameObject endInView;
    /// <summary>
    /// Vertical distance between press and release; inertia needs more than 0.01.
    /// </summary>
    private float slideLength;

    /// <summary>
    /// Zeroing magnitude stops any inertia at once; with false, Update also clears scrolling every
    /// frame.
    /// </summary>
    public virtual void scrollEnable(bool b)
    {
        magnitude = 0;
        scrollable = b;
    }

    public virtual void Start()
    {
        GameObject achievementMaganerOb = GameObject.Find("achievementManager");
        achievManager = ((achievementManager)achievementMaganerOb.GetComponent(typeof(achievementManager)));
        main = ((mapScript)Camera.main.GetComponent(typeof(mapScript)));
        length = achievManager.getAchievementList_length();
        listAchievement = achievManager.getHashMission();
        // The list camera must be enabled because Update returns early while it is off.
        myCamera.GetComponent<Camera>().enabled = true;
        myCamera.SendMessage("forceSize");
        StartCoroutine(buildListAchievement(false));
        // Each PlayerPrefs flag equal to 1 swaps one of the first four video buttons to the
        // unlocked texture, and only that texture makes a button clickable.
        if (PlayerPrefs.GetInt("endEarth") == 1) listBtVideo[0].GetComponent<GUITexture>().texture = videoUnlock;
        if (PlayerPrefs.GetInt("endAtlantide") == 1) listBtVideo[1].GetComponent<GUITexture>().texture = videoUnlock;
        if (PlayerPrefs.GetInt("endDestruction") == 1) listBtVideo[2].GetComponent<GUITexture>().texture = videoUnlock;
        if (PlayerPrefs.GetInt("endDistance") == 1) listBtVideo[3].GetComponent<GUITexture>().texture = videoUnlock;
        var mainCameraAspect = Camera.main.aspect;
        // Aspect below 1.4 and above 1.6 each get fixed x positions; ratios from 1.4 to 1.6 keep
        // the scene positions.
        if (!(mainCameraAspect >= 1.4f))
        {
            var newPosX = 0.176;
            var posMe = blocOnglet.transform.position;
            posMe.x = (float)newPosX;
            blocOnglet.transform.position = posMe;
            var newPosX2 = 0.199;
            var posMe2 = decoAchievement.transform.position;
            posMe2.x = (float)newPosX2;
            decoAchievement.transform.position = posMe2;
        }
        else if (!(mainCameraAspect <= 1.6f))
        {
            var newPosX = 0.24;
            var posMe = blocOnglet.transform.position;
            posMe.x = (float)newPosX;
            blocOnglet.transform.position = posMe;
            var newPosX2 = 0.271;
            var posMe2 = decoAchievement.transform.position;
            posMe2.x = (float)newPosX2;
            decoAchievement.transform.position = posMe2;
        }
    }

    public virtual void Update()
    {
        // Turning the list camera off pauses all input, scrolling and culling here.
        if (!myCamera.GetComponent<Camera>().enabled) return;
        if (!scrollable)
        {
            magnitude = 0;
            scrolling = false;
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                var clickPos = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
                // Only a press strictly inside the list camera's viewport starts a drag; button
                // presses are checked either way.
                if (!(clickPos.x <= 0) && !(clickPos.x >= 1) && !(clickPos.y <= 0) && !(clickPos.y >= 1))
                {
                    Vector3 vector;
                    initClicVector = (vector = new Vector3(clickPos.x, clickPos.y, transform.position.z));
                    // Storing pointer y minus container y lets the container follow the pointer
                    // without jumping to it.
                    initScrollY = vector.y - containerAchievement.transform.position.y;
                    magnitude = 0;
                    slideLength = 0;
                    scrolling = true;
                }
                if (btMission.HitTest(Input.mousePosition) && !inAnimation && !onMission) onMission = true;
                for (var i = 0; i < listBtVideo.Length; i++)
                    if (listBtVideo[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtVideo &&
                        !inAnimation && listBtVideo[i].GetComponent<GUITexture>().texture == videoUnlock)
                        onBtVideo = true;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // slideLength is measured only when the list is long enough to scroll, so short
                // lists never get inertia.
                if (lengthScore > 5)
                {
                    if (scrolling) scrolling = false;
                    var pos = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
                    var endClicVector = new Vector3(pos.x, pos.y, transform.position.z);
                    slideLength = Mathf.Abs(endClicVector.y - initClicVector.y);
                    print("slideLength = " + slideLength);
                }
                if (btMission.HitTest(Input.mousePosition) && !inAnimation && onMission)
                {
                    StartCoroutine(buttonAnimation(btMission.gameObject));
                    onMission = false;
                }
                // A release on an unlocked video button runs it when any video press was armed and
                // no animation is playing.
                for (var i = 0; i < listBtVideo.Length; i++)
                    if (listBtVideo[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtVideo &&
                        !inAnimation && listBtVideo[i].GetComponent<GUITexture>().texture == videoUnlock)
                    {
                        onBtVideo = false;
                        StartCoroutine(buttonAnimation(listBtVideo[i]));
                    }
                scrolling = false;
            }
            // Drag branch: follows the pointer, clamps to 0..lengthScroll, and records speed for
            // the inertia that follows.
            if (scrolling && lengthScore > 5)
            {
                var posInScroll = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
                var inClicScroll = new Vector3(posInScroll.x, posInScroll.y, transform.position.z);
                // SmoothDamp with 0.1 s smoothing eases the container toward the pointer-driven
                // target instead of snapping.
                lissage = Mathf.SmoothDamp(lissage, inClicScroll.y - initScrollY, ref zVelocity, 0.1f);
                if (!(lissage <= lengthScroll))
                {
                    lissage = lengthScroll;
                    var posMax = containerAchievement.transform.position;
                    posMax.y = lissage;
                    containerAchievement.transform.position = posMax;
                }
                else if (!(lissage >= 0))
                {
                    lissage = 0;
                    var posMin = containerAchievement.transform.position;
                    posMin.y = lissage;
                    containerAchievement.transform.position = posMin;
                }
                // Writes lissage again, which is already clamped when a bound was hit above.
                var posContainer = containerAchievement.transform.position;
                posContainer.y = lissage;
                containerAchievement.transform.position = posContainer;
                inDragY = inClicScroll.y - initScrollY;
                // sens is last frame's pointer minus this frame's; when the pointer moved down
                // (sens.y > 0) magnitude is negative, otherwise positive, five times the squared
                // step.
                var sens = new Vector3(posEnd.x, posEnd.y, transform.position.z) -
                           myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
                if (!(sens.y <= 0))
                    magnitude = -sens.sqrMagnitude * 5;
                else
                    magnitude = sens.sqrMagnitude * 5;
                posEnd = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
            }
            else if (!scrolling && lengthScore > 5 && !(Mathf.Abs(magnitude) <= 0.0001f) && !(slideLength <= 0.01f))
            {
                var containerY = containerAchievement.transform.position.y;
                // Inside the bounds the speed decays by 1.1 each frame, e.g. 0.05 becomes about
                // 0.0455 and then 0.0413.
                if (!(containerY >= lengthScroll) && !(containerY <= 0))
                {
                    magnitude /= 1.1f;
                }
                else
                {
                    if (!(containerY <= lengthScroll))
                    {
                        var posMax = containerAchievement.transform.position;
                        posMax.y = lengthScroll;
                        containerAchievement.transform.position = posMax;
                    }
                    else if (!(containerY >= 0))
                    {
                        var posMin = containerAchievement.transform.position;
                        posMin.y = 0;
                        containerAchievement.transform.position = posMin;
                    }
                    // At or past a bound the container is snapped to it and the speed is halved
                    // and reversed, giving a small bounce back.
                    magnitude = magnitude / 2 * -1;
                }
                // Short 0.02 s smoothing moves the container toward its current y plus magnitude.
                lissage = Mathf.SmoothDamp(lissage,
                    containerAchievement.transform.position.y + magnitude, ref zVelocity, 0.02f);
                var posInertia = containerAchievement.transform.position;
                posInertia.y = lissage;
                containerAchievement.transform.position = posInertia;
            }
            // Boards whose world y is above 1 + heightPlanche or below -heightPlanche are
            // deactivated, so only boards near the viewport stay active.
            foreach (Transform transform in containerAchievement.transform)
            {
                if (transform.position.y > 1 + heightPlanche ||
                    !(transform.position.y >= 0 - heightPlanche))
                {
                    transform.gameObject.SetActiveRecursively(false);
                }
                else
                {
                    transform.gameObject.SetActiveRecursively(true);
                }
            }
        }
    }

    /// <summary>
    /// Coroutine that destroys the current boards, sorts the missions, then creates or reuses one
    /// board per mission and sets its textures and texts.
    /// </summary>
    public virtual IEnumerator buildListAchievement(bool @bool)
    {
        var container = containerAchievement.transform;
        foreach (Transform transform in container)
        {
            Destroy(transform.gameObject);
        }
        // Destroy takes effect only at the end of the frame, so waiting keeps GameObject.Find from
        // returning the boards just removed.
        yield return new WaitForFixedUpdate();
        var lengthFocus = listAchievement.Count;
        lengthScore = lengthFocus;
        // Highest container y; with heightPlanche 0.2 and 10 missions it is 0.2*10-1 = 1.0.
        lengthScroll = heightPlanche * lengthScore - 1;
        var orderArray = new UnityScript.Lang.Array();
        var tabInProgress = new UnityScript.Lang.Array();
        var arActiveMission = achievManager.getMissionCodename();
        // Mission entries are keyed by their index as a string, "0" to "Count-1".
        for (var idOrd = 0; idOrd < lengthFocus; idOrd++)
        {
            var hashDataOrder =
                (Hashtable)listAchievement[(idOrd + "").ToString()];
            bool boolDone = (bool)hashDataOrder["done"];
            var code = (string)hashDataOrder["codeName"];
            var isActive2 = false;
            for (var yy = 0; yy < arActiveMission.length; yy++)
                if (object.Equals(code, arActiveMission[yy]))
                    isActive2 = true;
            // Ordering: done missions are unshifted, plain ones pushed, active ones saved for
            // later. For 0 done, 1 active, 2 plain, 3 active, 4 done, orderArray becomes [4,0,2]
            // with tabInProgress [1,3].
            if (boolDone)
                orderArray.Unshift(idOrd);
            else if (isActive2)
                tabInProgress.Push(idOrd);
            else
                orderArray.Push(idOrd);
        }
        // Unshifting the active missions puts them first, in reverse index order; the example ends
        // as [3,1,4,0,2].
        for (var c = 0; c < tabInProgress.length; c++)
            orderArray.Unshift(tabInProgress[c]);
        for (var i = 0; i < lengthFocus; i++)
        {
            var idOrder = (int)orderArray[i];
            var hashData =
                (Hashtable)listAchievement[(idOrder + "").ToString()];
            var isDone = (bool)hashData["done"];
            var codename = (string)hashData["codeName"];
            var isActive = false;
            var prop = (int)hashData["propertyValue"];
            // Current progress toward this mission, stored in PlayerPrefs under its codename and 0
            // when absent.
            var cur = PlayerPrefs.GetInt(codename);
            for (var xx = 0; xx < arActiveMission.length; xx++)
                if (object.Equals(codename, arActiveMission[xx]))
                    isActive = true;
            // Board i sits at local y 0.9 - heightPlanche*i, so with 0.2 they stack at 0.9, 0.7,
            // 0.5 and so on.
            var pos = new Vector3(0.5f, (float)(0.9f - heightPlanche * i), 0);
            GameObject plancheC;
            // Boards are found by the name "plancheMission" + i and reused when present, so a
            // rebuild keeps slot i's board.
            if (!GameObject.Find("plancheMission" + i))
            {
                // Created off-screen first, then parented to the container and placed by local
                // position.
                plancheC = Instantiate(planche, new Vector3(100, 100, 10), Quaternion.identity);
                plancheC.name = "plancheMission" + i;
                plancheC.transform.parent = containerAchievement.transform;
                plancheC.transform.localPosition = pos;
            }
            else
            {
                plancheC = GameObject.Find("plancheMission" + i);
            }
            // Each child is matched by name; when its condition fails it falls through and keeps
            // the prefab's state.
            foreach (Transform transform in plancheC.transform)
            {
                var picture = transform;
                if (picture.name == "done")
                    if (isDone)
                    {
                        ((GUITexture)picture.GetComponent(typeof(GUITexture))).texture = doneIcon;
                        continue;
                    }
                if (picture.name == "fondJauge")
                    if (!isActive || isDone)
                    {
                        ((GUITexture)picture.GetComponent(typeof(GUITexture))).enabled = false;
                        continue;
                    }
                // The gauge fill is cur/prop: for prop 50 and cur 20, 100/50*20/100 = 0.4
                // horizontal scale.
                if (picture.name == "jauge")
                    if (isActive && cur < prop)
                    {
                        var scale = picture.localScale;
                        scale.x = 100f / prop * cur / 100f;
                        picture.localScale = scale;
                        continue;
                    }
                    else
                    {
                        // A finished or inactive gauge has all its child textures hidden.
                        foreach (Transform pic in picture)
                        {
                            ((GUITexture)pic.GetComponent(typeof(GUITexture))).enabled = false;
                        }
                    }
                if (picture.name == "fondPlanche")
                    if (isDone)
                    {
                        ((GUITexture)picture.GetComponent(typeof(GUITexture))).texture = fondDone;
                        continue;
                    }
                    else
                    {
                        if (isActive)
                        {
                            ((GUITexture)picture.GetComponent(typeof(GUITexture))).texture = fondInProgress;
                            continue;
                        }
                    }
                // Reward text: "OK" when done, "+" and the formatted credit when active, "-"
                // otherwise.
                if (picture.name == "gain")
                    if (isDone)
                    {
                        ((GUIText)picture.GetComponent(typeof(GUIText))).text = "OK";
                        continue;
                    }
                    else
                    {
                        if (isActive)
                        {
                            ((GUIText)picture.GetComponent(typeof(GUIText))).text = "+" +
                                                                                    arrangeNumber(hashData["credit"] +
                                                                                                  "");
                            continue;
                        }
                        else
                        {
                            ((GUIText)picture.GetComponent(typeof(GUIText))).text = "-";
                            continue;
                        }
                    }
                // Locked missions show "???"; an in-progress name moves to local y 0.074, which
                // leaves room for the gauge.
                if (picture.name == "nom")
                {
                    if (isActive || isDone)
                    {
                        ((GUIText)picture.GetComponent(typeof(GUIText))).text = (string)hashData["texte"];
                    }
                    else
                    {
                        ((GUIText)picture.GetComponent(typeof(GUIText))).text = "???";
                    }
                    if (isActive && cur < prop)
                    {
                        var localPos = picture.localPosition;
                        localPos.y = 0.074f;
                        picture.localPosition = localPos;
                    }
                    continue;
                }
                if (picture.name == "medal")
                    if (isDone)
                    {
                        ((GUITexture)picture.GetComponent(typeof(GUITexture))).texture = medalDone;
                        continue;
                    }
                    else
                    {
                        if (isActive)
                        {
                            ((GUITexture)picture.GetComponent(typeof(GUITexture))).texture = medalInProgress;
                            continue;
                        }
                    }
                if (picture.name == "descr")
                {
                    ((GUIText)picture.GetComponent(typeof(GUIText))).text = string.Empty;
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Pulses the button, restores its scale, then runs the action for its name; inAnimation blocks
    /// other button presses meanwhile.
    /// </summary>
    public virtual IEnumerator buttonAnimation(GameObject ob)
    {
        var obScale = ob.transform.localScale;
        inAnimation = true;
        // Ping-pong of 0.1 s legs up to 110% scale; the 0.2 s wait covers one grow and one shrink.
        iTween.ScaleTo(ob,
            iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType",
                "linear", "loopType", "pingPong", "time", 0.1f));
        yield return new WaitForSeconds(0.2f);
        iTween.Stop(ob);
        // Restoring the saved scale undoes any partial tween left by iTween.Stop.
        ob.transform.localScale = obScale;
        switch (ob.name)
        {
            // MISSION
            case "btMission":
                main.switchAchievement("achievement");
                break;
            case "v0":
            {
                Application.LoadLevel("Demo_FullScreen");
                inAnimation = false;
                break;
            }
            case "v1":
            {
                main.setInAnimation(true);
                endInView =
                    Instantiate((GameObject)Resources.Load("Prefabs/END/end2", typeof(GameObject)), Vector3.zero,
                        Quaternion.identity);
                // Waits until the spawned end object is destroyed (Unity then treats it as null),
                // holding the map script in its animation state until then.
                while (endInView != null)
                    yield return null;
                main.setInAnimation(false);
                inAnimation = false;
                break;
            }
            case "v2":
            {
                main.setInAnimation(true);
                endInView =
                    Instantiate((GameObject)Resources.Load("Prefabs/END/end1", typeof(GameObject)), Vector3.zero,
                        Quaternion.identity);
                while (endInView != null)
                    yield return null;
                main.setInAnimation(false);
                inAnimation = false;
                break;
            }
            case "v3":
            {
                main.setInAnimation(true);
                endInView =
                    Instantiate((GameObject)Resources.Load("Prefabs/END/end3", typeof(GameObject)), Vector3.zero,
                        Quaternion.identity);
                while (endInView != null)
                    yield return null;
                main.setInAnimation(false);
                inAnimation = false;
                break;
            }
            case "v4":
            {
                main.setInAnimation(true);
                endInView =
                    Instantiate((GameObject)Resources.Load("Prefabs/END/end4", typeof(GameObject)), Vector3.zero,
                        Quaternion.identity);
                while (endInView != null)
                    yield return null;
                main.setInAnimation(false);
                inAnimation = false;
                break;
            }
        }
    }

    /// <summary>
    /// Adds thousands commas to strings of 4 to 7 characters: "1500" gives "1,500", "25000" gives
    /// "25,000"; other lengths come back unchanged.
    /// </summary>
    public virtual string arrangeNumber(string str)
    {
        if (str.Length == 4)
        {
            str = str.Insert(1, ",");
        }
        else if (str.Length == 5)
        {
            str = str.Insert(2, ",");
        }
        else if (str.Length == 6)
        {
            str = str.Insert(3, ",");
        }
        else if (str.Length == 7)
        {
            // For seven characters the second insert counts the first comma: "1234567" becomes
            // "1,234567" and then "1,234,567".
            str = str.Insert(1, ",");
            str = str.Insert(5, ",");
        }
        return str;
    }
}
