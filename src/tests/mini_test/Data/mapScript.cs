/*
 * Animates a pressed button (bdu) with a short pulse, then uses the tutorial step in
 * bdv.tutoOneShot to either advance the tutorial or close its popup. The hq enumerator is a
 * resumable state machine. MoveNext dispatches on _state, each stage yields a WaitForSeconds and
 * records the state to resume in, and finish moves it to state 1, where it stops. Closing a popup
 * slides each child named "pop" down one at a time, keeping the child enumerator in a field so the
 * walk continues across yields. It then destroys the popup and clears bdv's tutorial, animation
 * and disable flags. hr is a generator that keeps an id and a mapScript and hands both to a new hs
 * enumerator on each GetEnumerator call.
 */
using System;

public partial class mapScript : UnityEngine.MonoBehaviour
{
    internal sealed partial class hp : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal sealed partial class hq : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            public override bool MoveNext()
            {
                // Picks the resume point. State 1 means finished, and states 2 to 9 resume after
                // the matching Yield call. Any other state, including the starting one, falls
                // through and starts the press animation.
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        return afterPress();
                    case 3:
                        return closeShopTutorial();
                    case 4:
                        return closeFuelTutorial();
                    case 5:
                        return closeMyStuffTutorial();
                    case 6:
                        return closeRampeTutorial();
                    case 7:
                        return closePecheTutorial();
                    case 8:
                        return closePuppetTutorial();
                    case 9:
                        return closeMapTutorial();
                }
                // The original scale is kept in bcq so afterPress can restore it exactly after the
                // ping-pong tween is stopped partway through a cycle.
                bcq = bdu.transform.localScale;
                bdv.inAnimation = true;
                // Pulses the button: its scale grows to 1.1 times over 0.1s and shrinks back,
                // looping. For example, a 2 by 2 scale swings to 2.2 by 2.2. The 0.2s wait below
                // covers one full grow-and-shrink cycle before afterPress runs.
                iTween.ScaleTo(bdu, iTween.Hash("x", bdu.transform.localScale.x * 1.1f, "y", bdu.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
                // Yield(2, ...) stores 2 as the resume state, so the next MoveNext goes straight
                // to afterPress.
                return Yield(2, new UnityEngine.WaitForSeconds(0.2f));
            }

            /// <summary>
            /// Runs once the pulse ends. Decides whether the press counts as a tutorial press, then
            /// dispatches on bdv.tutoOneShot.
            /// </summary>
            private bool afterPress()
            {
                iTween.Stop(bdu);
                bdu.transform.localScale = bcq;
                bcr = false;
                bcs = bdu.name;
                // && binds tighter than ||, so this reads: in tutorial and the button is btBuy, or
                // in tutorial and the button is btPlus while the step is diamond1. Such a button
                // is renamed btTuto just long enough for bct to record it, then its real name is
                // restored from bcs.
                if (bdv.inTutorial && bdu.name == "btBuy" || bdv.inTutorial && bdu.name == "btPlus" && bdv.tutoOneShot == "diamond1")
                {
                    bdu.name = "btTuto";
                    bcr = true;
                }
                bct = bdu.name;
                // Any button other than a real or temporary btTuto ends the coroutine with no
                // tutorial effect.
                if (bct != "btTuto")
                {
                    return finish();
                }
                if (bcr)
                {
                    bdu.name = bcs;
                }
                // The value "no" means the regular shop tutorial sequence. idTutorial is compared
                // against bdv.hashTuto.Count, and the popup is closed only once idTutorial has
                // reached that count.
                if (bdv.tutoOneShot == "no")
                {
                    if (bdv.idTutorial < bdv.hashTuto.Count)
                    {
                        // Once a first play has been recorded, step 4 is skipped: with
                        // playFirstTime at 1 and idTutorial at 4, tutorialShop starts at 5.
                        if (UnityEngine.PlayerPrefs.GetInt("playFirstTime") == 1 && bdv.idTutorial == 4) bdv.idTutorial = 5;
                        bdv.StartCoroutine(bdv.tutorialShop(bdv.idTutorial));
                        return finish();
                    }
                    // The child enumerator is kept in a field, not a local, because
                    // closeShopTutorial resumes across yields and must continue the same walk over
                    // the popup's children. The same holds for the branches below.
                    bcv = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bdv.popupTutorial.transform);
                    return closeShopTutorial();
                }
                if (bdv.tutoOneShot == "fuel")
                {
                    bcy = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bdv.popupTutorial.transform);
                    return closeFuelTutorial();
                }
                if (bdv.tutoOneShot == "myStuff")
                {
                    bdb = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bdv.popupTutorial.transform);
                    return closeMyStuffTutorial();
                }
                if (bdv.tutoOneShot == "rampe")
                {
                    bdh = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bdv.popupTutorial.transform);
                    return closeRampeTutorial();
                }
                if (bdv.tutoOneShot == "peche")
                {
                    bdj = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bdv.popupTutorial.transform);
                    return closePecheTutorial();
                }
                if (bdv.tutoOneShot == "puppet")
                {
                    bdm = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bdv.popupTutorial.transform);
                    return closePuppetTutorial();
                }
                if (bdv.tutoOneShot == "map")
                {
                    bdo = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bdv.popupTutorial.transform);
                    return closeMapTutorial();
                }
                // The remaining steps act at once and end the coroutine without waiting on any
                // popup slide.
                if (bdv.tutoOneShot == "minigame")
                {
                    UnityEngine.Object.Destroy(bdv.popupTutorial);
                    bdp = UnityEngine.GameObject.Find("timeManager").GetComponent<timeManager>();
                    // For the minigame step, this records memoryDay through the timeManager object
                    // found by name. It then schedules a notification after
                    // paramManager.timerShovelDelay and fades in "memory".
                    bdv.StartCoroutine(bdp.updateObjectDate("memoryDay"));
                    bdv.prepareNotification(bdv.paramManager.timerShovelDelay, "localization_428");
                    bdv.fade.SendMessage("fadeIn", "memory");
                }
                else
                {
                    if (bdv.tutoOneShot == "social")
                    {
                        UnityEngine.Object.Destroy(bdv.popupTutorial);
                        bdv.StartCoroutine(bdv.openClassement());
                        bdv.inTutorial = false;
                        bdv.inAnimation = false;
                        bdv.allDisable = false;
                        bdv.tutoOneShot = "no";
                    }
                    else
                    {
                        // challenge1, diamond1 and diamond2 only start the next coroutine and
                        // leave the tutorial flags unchanged. challenge2, social and diamond3 are
                        // the final steps, which reset tutoOneShot to "no" and clear the disable
                        // flags.
                        if (bdv.tutoOneShot == "challenge1")
                        {
                            bdv.StartCoroutine(bdv.tutorialChallenge2());
                        }
                        else
                        {
                            if (bdv.tutoOneShot == "challenge2")
                            {
                                UnityEngine.Object.Destroy(bdv.popupTutorial);
                                bdv.inTutorial = false;
                                bdv.inAnimation = false;
                                bdv.allDisable = false;
                                bdv.tutoOneShot = "no";
                                bdv.setPopup("challenge");
                            }
                            else
                            {
                                if (bdv.tutoOneShot == "diamond1")
                                {
                                    bdv.StartCoroutine(bdv.openShopCoin());
                                }
                                else
                                {
                                    if (bdv.tutoOneShot == "diamond2")
                                    {
                                        bdv.StartCoroutine(bdv.tutorialDiamond3());
                                    }
                                    else
                                    {
                                        if (bdv.tutoOneShot == "diamond3")
                                        {
                                            UnityEngine.Object.Destroy(bdv.popupTutorial);
                                            bdv.inTutorial = false;
                                            bdv.inAnimation = false;
                                            bdv.allDisable = false;
                                            bdv.tutoOneShot = "no";
                                            bdq = UnityEngine.GameObject.Find("plusD");
                                            bdr = UnityEngine.GameObject.Find("diamondbarFond");
                                            // Greys plusD and diamondbarFond to half brightness
                                            // over 0.2s once the diamond tutorial is over.
                                            iTween.ColorTo(bdq, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
                                            iTween.ColorTo(bdr, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return finish();
            }

            /// <summary>
            /// Advances children until it reaches the next child named "pop", starts sliding it to
            /// y -0.4 over 0.3s, and returns true. Returns false once children is exhausted. Items
            /// that are not a Transform are coerced to one first. child is written for each item
            /// visited, so after a false return it holds the last child seen.
            /// </summary>
            private bool slideNextPopup(System.Collections.IEnumerator children, ref UnityEngine.Transform child)
            {
                while (children.MoveNext())
                {
                    object current = children.Current;
                    if (!(current is UnityEngine.Transform))
                        current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
                    child = (UnityEngine.Transform)current;
                    if (child.name == "pop")
                    {
                        iTween.MoveTo(child.gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
                        UnityScript.Lang.UnityRuntimeServices.Update(children, child);
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Each call slides one "pop" child and yields 0.3s, matching the slide time, under
            /// state 3 so that MoveNext comes back here. For example, a popup with two pop children
            /// takes two 0.3s waits before the cleanup below runs.
            /// </summary>
            private bool closeShopTutorial()
            {
                if (slideNextPopup(bcv, ref bcu))
                {
                    return Yield(3, new UnityEngine.WaitForSeconds(0.3f));
                }
                UnityEngine.Object.Destroy(bdv.popupTutorial);
                // Setting both prefs to 1 marks the shop tutorial as done. playFirstTime at 1 is
                // what later makes afterPress skip step 4.
                UnityEngine.PlayerPrefs.SetInt("tutorialShop", 1);
                UnityEngine.PlayerPrefs.SetInt("playFirstTime", 1);
                // Color is a struct, so it is read out, its alpha changed to 0.5, and assigned
                // back for the change to take effect.
                bdt = bdv.btPlay.GetComponent<UnityEngine.GUITexture>().color;
                bds = 0.5f;
                bdt.a = bds;
                bdv.btPlay.GetComponent<UnityEngine.GUITexture>().color = bdt;
                bdv.shop.SendMessage("setIconeStuff");
                bdv.inAnimation = false;
                bdv.inTutorial = false;
                bdv.allDisable = false;
                bcw = UnityEngine.GameObject.Find("btPlay");
                // Leaves btPlay pulsing toward white every 0.8s with no end, since the pingPong
                // loop repeats and nothing here stops it.
                iTween.ColorTo(bcw, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.8f));
                return finish();
            }

            /// <summary>
            /// Uses the same slide-then-close pattern as closeShopTutorial, resuming under state 4.
            /// </summary>
            private bool closeFuelTutorial()
            {
                if (slideNextPopup(bcy, ref bcx))
                {
                    return Yield(4, new UnityEngine.WaitForSeconds(0.3f));
                }
                UnityEngine.Object.Destroy(bdv.popupTutorial);
                bdv.inTutorial = false;
                bdv.inAnimation = false;
                bdv.allDisable = false;
                bcz = UnityEngine.GameObject.Find("btFuel");
                // The running tween on btFuel is stopped before the grey tween starts, and
                // changeDepth then gives the button depth -20.
                iTween.Stop(bcz);
                iTween.ColorTo(bcz, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
                bdv.changeDepth(bcz, -20);
                bdv.tutoOneShot = "no";
                return finish();
            }

            private bool closeMyStuffTutorial()
            {
                if (slideNextPopup(bdb, ref bda))
                {
                    return Yield(5, new UnityEngine.WaitForSeconds(0.3f));
                }
                UnityEngine.Object.Destroy(bdv.popupTutorial);
                bdv.inTutorial = false;
                bdv.inAnimation = false;
                bdv.allDisable = false;
                bdc = UnityEngine.GameObject.Find("lien1");
                bdd = null;
                bdf = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bdc.transform);
                // Walks every child of lien1 without breaking, so if several are named "img" the
                // last one is kept in bdd. bdd is cleared first so an object from an earlier run
                // is not reused.
                while (bdf.MoveNext())
                {
                    object current = bdf.Current;
                    if (!(current is UnityEngine.Transform))
                        current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
                    bde = (UnityEngine.Transform)current;
                    if (bde.name == "img")
                    {
                        bdd = bde.gameObject;
                        UnityScript.Lang.UnityRuntimeServices.Update(bdf, bde);
                    }
                }
                iTween.Stop(bdd);
                iTween.ColorTo(bdd, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
                bdv.tutoOneShot = "no";
                return finish();
            }

            /// <summary>
            /// The rampe, peche, puppet and map tutorials close the same way, resuming under states
            /// 6, 7, 8 and 9. Only peche also greys and re-depths an object, pingoopeche.
            /// </summary>
            private bool closeRampeTutorial()
            {
                if (slideNextPopup(bdh, ref bdg))
                {
                    return Yield(6, new UnityEngine.WaitForSeconds(0.3f));
                }
                UnityEngine.Object.Destroy(bdv.popupTutorial);
                bdv.inTutorial = false;
                bdv.inAnimation = false;
                bdv.allDisable = false;
                bdv.tutoOneShot = "no";
                return finish();
            }

            private bool closePecheTutorial()
            {
                if (slideNextPopup(bdj, ref bdi))
                {
                    return Yield(7, new UnityEngine.WaitForSeconds(0.3f));
                }
                UnityEngine.Object.Destroy(bdv.popupTutorial);
                bdv.inTutorial = false;
                bdv.inAnimation = false;
                bdv.allDisable = false;
                bdk = UnityEngine.GameObject.Find("pingoopeche");
                iTween.Stop(bdk);
                iTween.ColorTo(bdk, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
                bdv.changeDepth(bdk, -20);
                bdv.tutoOneShot = "no";
                return finish();
            }

            private bool closePuppetTutorial()
            {
                if (slideNextPopup(bdm, ref bdl))
                {
                    return Yield(8, new UnityEngine.WaitForSeconds(0.3f));
                }
                UnityEngine.Object.Destroy(bdv.popupTutorial);
                bdv.inTutorial = false;
                bdv.inAnimation = false;
                bdv.allDisable = false;
                bdv.tutoOneShot = "no";
                return finish();
            }

            private bool closeMapTutorial()
            {
                if (slideNextPopup(bdo, ref bdn))
                {
                    return Yield(9, new UnityEngine.WaitForSeconds(0.3f));
                }
                UnityEngine.Object.Destroy(bdv.popupTutorial);
                bdv.inTutorial = false;
                bdv.inAnimation = false;
                bdv.allDisable = false;
                bdv.tutoOneShot = "no";
                return finish();
            }

            /// <summary>
            /// Sets the enumerator to state 1, for which MoveNext returns false, and returns false
            /// so the caller stops iterating.
            /// </summary>
            private bool finish()
            {
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed partial class hr : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction>
    {
        /// <summary>
        /// bdw and bdx hold the id and owner passed to the constructor and are handed unchanged to
        /// each new enumerator.
        /// </summary>
        internal int bdw;

        internal mapScript bdx;

        public hr(int id, mapScript self_)
        {
            bdw = id;
            bdx = self_;
        }

        /// <summary>
        /// A fresh hs is built on every call, so separate enumerations do not share progress.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator()
        {
            return new hs(bdw, bdx);
        }

        [Serializable]
        internal sealed partial class hs : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator
        {
            internal UnityEngine.Transform bdy;

            internal UnityEngine.Transform bdz;

            internal UnityEngine.GameObject bea;

            internal System.Collections.IEnumerator beb;

            internal int bec;

            internal System.Collections.IEnumerator bed;

            internal System.Collections.IEnumerator bee;

            internal System.Collections.IEnumerator bef;

            internal System.Collections.IEnumerator beg;

            internal System.Collections.IEnumerator beh;

            internal System.Collections.IEnumerator bei;

            internal System.Collections.IEnumerator bej;

            internal System.Collections.IEnumerator bek;

            internal System.Collections.IEnumerator bel;

            internal System.Collections.IEnumerator bem;

            internal float ben;

            internal UnityEngine.Color beo;

            internal int bep;

            internal UnityEngine.Vector3 beq;

            internal int ber;

            internal UnityEngine.Vector3 bes;

            internal int bet;

            internal mapScript beu;

            /// <summary>
            /// bet and beu receive the id and owner passed in from hr.
            /// </summary>
            public hs(int id, mapScript self_)
            {
                bet = id;
                beu = self_;
            }
        }
    }
}
