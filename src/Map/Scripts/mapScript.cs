/*
 * Runs one step of the map tutorial as a resumable state machine, working on the owning mapScript
 * in beu for the step number in bet. On first entry it dims the play button, slides out each "pop"
 * child of any existing popupTutorial, destroys that popup and spawns a fresh one. After one frame
 * it sets up the new popup for step bet: depth changes, the pop's position, its text from hashTuto
 * and its bubble image. After a further 0.8 second pause it advances idTutorial and clears
 * inAnimation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

public partial class mapScript : MonoBehaviour {
    internal sealed partial class hr : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction> {
        internal sealed partial class hs : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator {
            /// <summary>
            /// _state chooses where to resume: 1 is finished, 2 follows a pop slide-out, 3 follows
            /// spawning the new popup, 4 follows the final pause, and any other value is the first
            /// entry.
            /// </summary>
            public override bool MoveNext() {
                if (_state == 1) {
                    return false;
                }
                // Final resume: idTutorial moves on by one and inAnimation is cleared together,
                // then YieldDefault(1) leaves the machine in the finished state.
                if (_state == 4) {
                    beu.idTutorial = beu.idTutorial + 1;
                    beu.inAnimation = false;
                    YieldDefault(1);
                    return false;
                }
                if (_state == 3) {
                    // btNextTuto points at btTuto by default; steps 1 and 2 move btTuto to x 1000,
                    // and step 2 then makes btBuy the next-step button instead.
                    beu.btNextTuto = GameObject.Find("btTuto");
                    if (bet == 1 || bet == 2) {
                        bep = 1000;
                        beq = beu.btNextTuto.transform.position;
                        beq.x = bep;
                        beu.btNextTuto.transform.position = beq;
                    }
                    if (bet == 2) {
                        beu.btNextTuto = GameObject.Find("btBuy");
                    }
                    // bec copies bet to choose the layout; a value outside 0 to 4 matches no
                    // branch but still waits 0.8 s and advances idTutorial.
                    bec = bet;
                    if (bec == 0) {
                        // Step 0 passes onglet0 to changeDepth with 15, and step 1 passes -15 to
                        // undo it.
                        bea = GameObject.Find("onglet0");
                        beu.changeDepth(bea, 15);
                        // Only children named pop are animated; within each, texte_tuto receives
                        // the step text and bulle receives the step's bubble image.
                        bee = UnityRuntimeServices.GetEnumerator(beu.popupTutorial.transform);
                        while (bee.MoveNext()) {
                            object current = bee.Current;
                            if (!(current is Transform)) current = RuntimeServices.Coerce(current, typeof(Transform));
                            bdy = (Transform)current;
                            if (!(bdy.name == "pop")) {
                                continue;
                            }
                            // The Vector2 is the target handed to popupTutoAnimation; steps 0 and
                            // 3 use (0.5, 0.2), steps 1 and 4 use (0.5, 0.6), and step 2 uses
                            // (0.35, 0.2).
                            beu.StartCoroutine(beu.popupTutoAnimation(bdy.gameObject, new Vector2(0.5f, 0.2f)));
                            UnityRuntimeServices.Update(bee, bdy);
                            bed = UnityRuntimeServices.GetEnumerator(bdy);
                            UnityRuntimeServices.Update(bee, bdy);
                            while (bed.MoveNext()) {
                                object current2 = bed.Current;
                                if (!(current2 is Transform)) current2 = RuntimeServices.Coerce(current2, typeof(Transform));
                                bdz = (Transform)current2;
                                if (bdz.name == "texte_tuto") {
                                    GUIText component = bdz.GetComponent<GUIText>();
                                    // The text key is the step number as a string, so step 0 reads
                                    // hashTuto["0"]; an entry that is not a string is coerced to
                                    // one.
                                    object obj = beu.hashTuto[String.Empty + bet];
                                    if (!(obj is string)) obj = RuntimeServices.Coerce(obj, typeof(string));
                                    component.text = (string)obj;
                                    UnityRuntimeServices.Update(bed, bdz);
                                }
                                else if (bdz.name == "bulle") {
                                    bdz.GetComponent<GUITexture>().texture = (Texture)Resources.Load("Images/UI/tuto_bubble/tuto_menu_02", typeof(Texture2D));
                                    UnityRuntimeServices.Update(bed, bdz);
                                }
                            }
                        }
                    }
                    else if (bec == 1) {
                        bea = GameObject.Find("onglet0");
                        beu.changeDepth(bea, -15);
                        beg = UnityRuntimeServices.GetEnumerator(beu.popupTutorial.transform);
                        while (beg.MoveNext()) {
                            object current3 = beg.Current;
                            if (!(current3 is Transform)) current3 = RuntimeServices.Coerce(current3, typeof(Transform));
                            bdy = (Transform)current3;
                            if (!(bdy.name == "pop")) {
                                continue;
                            }
                            beu.StartCoroutine(beu.popupTutoAnimation(bdy.gameObject, new Vector2(0.5f, 0.6f)));
                            UnityRuntimeServices.Update(beg, bdy);
                            bef = UnityRuntimeServices.GetEnumerator(bdy);
                            UnityRuntimeServices.Update(beg, bdy);
                            while (bef.MoveNext()) {
                                object current4 = bef.Current;
                                if (!(current4 is Transform)) current4 = RuntimeServices.Coerce(current4, typeof(Transform));
                                bdz = (Transform)current4;
                                if (bdz.name == "texte_tuto") {
                                    GUIText component2 = bdz.GetComponent<GUIText>();
                                    object obj2 = beu.hashTuto[String.Empty + bet];
                                    if (!(obj2 is string)) obj2 = RuntimeServices.Coerce(obj2, typeof(string));
                                    component2.text = (string)obj2;
                                    UnityRuntimeServices.Update(bef, bdz);
                                }
                                else if (bdz.name == "bulle") {
                                    bdz.GetComponent<GUITexture>().texture = (Texture)Resources.Load("Images/UI/tuto_bubble/tuto_menu_12", typeof(Texture2D));
                                    UnityRuntimeServices.Update(bef, bdz);
                                }
                            }
                        }
                        // Step 1 also sends changeItemDepth 20 to the shop, and step 2 reverses it
                        // with -20.
                        beu.shop.SendMessage("changeItemDepth", 20);
                    }
                    else if (bec == 2) {
                        beu.shop.SendMessage("changeItemDepth", -20);
                        // Step 2 later passes btBuy to changeDepth with 20 and loops its colour
                        // toward white and back in a 0.3 s ping-pong that runs until step 3 or 4
                        // stops it.
                        bea = GameObject.Find("btBuy");
                        bei = UnityRuntimeServices.GetEnumerator(beu.popupTutorial.transform);
                        while (bei.MoveNext()) {
                            object current5 = bei.Current;
                            if (!(current5 is Transform)) current5 = RuntimeServices.Coerce(current5, typeof(Transform));
                            bdy = (Transform)current5;
                            if (!(bdy.name == "pop")) {
                                continue;
                            }
                            beu.StartCoroutine(beu.popupTutoAnimation(bdy.gameObject, new Vector2(0.35f, 0.2f)));
                            UnityRuntimeServices.Update(bei, bdy);
                            beh = UnityRuntimeServices.GetEnumerator(bdy);
                            UnityRuntimeServices.Update(bei, bdy);
                            while (beh.MoveNext()) {
                                object current6 = beh.Current;
                                if (!(current6 is Transform)) current6 = RuntimeServices.Coerce(current6, typeof(Transform));
                                bdz = (Transform)current6;
                                if (bdz.name == "texte_tuto") {
                                    GUIText component3 = bdz.GetComponent<GUIText>();
                                    object obj3 = beu.hashTuto[String.Empty + bet];
                                    if (!(obj3 is string)) obj3 = RuntimeServices.Coerce(obj3, typeof(string));
                                    component3.text = (string)obj3;
                                    UnityRuntimeServices.Update(beh, bdz);
                                }
                                else if (bdz.name == "bulle") {
                                    bdz.GetComponent<GUITexture>().texture = (Texture)Resources.Load("Images/UI/tuto_bubble/tuto_menu_09", typeof(Texture2D));
                                    UnityRuntimeServices.Update(beh, bdz);
                                }
                            }
                        }
                        beu.changeDepth(bea, 20);
                        iTween.ColorTo(bea, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
                    }
                    else if (bec == 3) {
                        bea = GameObject.Find("btBuy");
                        // The looping tween is stopped before the fade to half grey, so the
                        // ping-pong does not keep overriding the colour.
                        iTween.Stop(bea);
                        iTween.ColorTo(bea, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
                        // Step 3 undoes the +20 depth on btBuy, shows the popup without a bubble
                        // image, sends offerStartPack to the shop and passes 200 to
                        // setMoneyNoAnimation.
                        beu.changeDepth(bea, -20);
                        bek = UnityRuntimeServices.GetEnumerator(beu.popupTutorial.transform);
                        while (bek.MoveNext()) {
                            object current7 = bek.Current;
                            if (!(current7 is Transform)) current7 = RuntimeServices.Coerce(current7, typeof(Transform));
                            bdy = (Transform)current7;
                            if (!(bdy.name == "pop")) {
                                continue;
                            }
                            beu.StartCoroutine(beu.popupTutoAnimation(bdy.gameObject, new Vector2(0.5f, 0.2f)));
                            UnityRuntimeServices.Update(bek, bdy);
                            bej = UnityRuntimeServices.GetEnumerator(bdy);
                            UnityRuntimeServices.Update(bek, bdy);
                            while (bej.MoveNext()) {
                                object current8 = bej.Current;
                                if (!(current8 is Transform)) current8 = RuntimeServices.Coerce(current8, typeof(Transform));
                                bdz = (Transform)current8;
                                if (bdz.name == "texte_tuto") {
                                    GUIText component4 = bdz.GetComponent<GUIText>();
                                    object obj4 = beu.hashTuto[String.Empty + bet];
                                    if (!(obj4 is string)) obj4 = RuntimeServices.Coerce(obj4, typeof(string));
                                    component4.text = (string)obj4;
                                    UnityRuntimeServices.Update(bej, bdz);
                                }
                                else if (bdz.name == "bulle") {
                                    bdz.GetComponent<GUITexture>().texture = null;
                                    UnityRuntimeServices.Update(bej, bdz);
                                }
                            }
                        }
                        beu.shop.SendMessage("offerStartPack");
                        beu.setMoneyNoAnimation(200);
                    }
                    else if (bec == 4) {
                        bea = GameObject.Find("btBuy");
                        iTween.Stop(bea);
                        iTween.ColorTo(bea, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
                        // Step 4 sets btBuy's z to 2 directly rather than going through
                        // changeDepth, and also shows no bubble image.
                        ber = 2;
                        bes = bea.transform.position;
                        bes.z = ber;
                        bea.transform.position = bes;
                        bem = UnityRuntimeServices.GetEnumerator(beu.popupTutorial.transform);
                        while (bem.MoveNext()) {
                            object current9 = bem.Current;
                            if (!(current9 is Transform)) current9 = RuntimeServices.Coerce(current9, typeof(Transform));
                            bdy = (Transform)current9;
                            if (!(bdy.name == "pop")) {
                                continue;
                            }
                            beu.StartCoroutine(beu.popupTutoAnimation(bdy.gameObject, new Vector2(0.5f, 0.6f)));
                            UnityRuntimeServices.Update(bem, bdy);
                            bel = UnityRuntimeServices.GetEnumerator(bdy);
                            UnityRuntimeServices.Update(bem, bdy);
                            while (bel.MoveNext()) {
                                object current10 = bel.Current;
                                if (!(current10 is Transform)) current10 = RuntimeServices.Coerce(current10, typeof(Transform));
                                bdz = (Transform)current10;
                                if (bdz.name == "texte_tuto") {
                                    GUIText component5 = bdz.GetComponent<GUIText>();
                                    object obj5 = beu.hashTuto[String.Empty + bet];
                                    if (!(obj5 is string)) obj5 = RuntimeServices.Coerce(obj5, typeof(string));
                                    component5.text = (string)obj5;
                                    UnityRuntimeServices.Update(bel, bdz);
                                }
                                else if (bdz.name == "bulle") {
                                    bdz.GetComponent<GUITexture>().texture = null;
                                    UnityRuntimeServices.Update(bel, bdz);
                                }
                            }
                        }
                    }
                    // Every step, including unmatched numbers, resumes in state 4 after 0.8 s.
                    return Yield(4, new WaitForSeconds(0.8f));
                }

                // closingPopup is true when resuming after a slide-out, so the first-entry setup
                // below is skipped and beb continues from the child after the last pop.
                bool closingPopup = _state == 2;
                if (!closingPopup) {
                    // First entry only: resets reactiveTuto to 0, sets inAnimation and drops
                    // btPlay's alpha to 0.3.
                    PlayerPrefs.SetInt("reactiveTuto", 0);
                    beu.inAnimation = true;
                    bdy = null;
                    bdz = null;
                    bea = null;
                    beu.popupTutorial = GameObject.Find("popupTutorial");
                    ben = 0.3f;
                    beo = beu.btPlay.GetComponent<GUITexture>().color;
                    beo.a = ben;
                    beu.btPlay.GetComponent<GUITexture>().color = beo;
                    // With no existing popupTutorial, closing is skipped and a new popup is
                    // spawned straight away.
                    if (beu.popupTutorial) {
                        beb = UnityRuntimeServices.GetEnumerator(beu.popupTutorial.transform);
                        closingPopup = true;
                    }
                }
                if (closingPopup) {
                    while (beb.MoveNext()) {
                        object current11 = beb.Current;
                        if (!(current11 is Transform)) current11 = RuntimeServices.Coerce(current11, typeof(Transform));
                        bdy = (Transform)current11;
                        // Each pop slides to y -0.4 over 0.3 s, and the machine waits that long
                        // before checking the next child, so several pops leave one after another.
                        if (bdy.name == "pop") {
                            iTween.MoveTo(bdy.gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
                            UnityRuntimeServices.Update(beb, bdy);
                            return Yield(2, new WaitForSeconds(0.3f));
                        }
                    }
                    // The old popup is destroyed only after all of its children have been visited,
                    // and the stale btNextTuto reference is cleared with it.
                    UnityEngine.Object.Destroy(beu.popupTutorial);
                    beu.btNextTuto = null;
                }
                // The new popup is placed at (0.5, 0.5, 0) and renamed so
                // GameObject.Find("popupTutorial") matches it rather than Unity's default clone
                // name.
                beu.popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
                beu.popupTutorial.name = "popupTutorial";
                // Setup continues in state 3 once the end of this frame is reached.
                return Yield(3, new WaitForEndOfFrame());
            }
        }
    }
}
