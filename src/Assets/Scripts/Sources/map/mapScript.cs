/*
 * Runs one-shot tutorial popups on the map screen and handles their dismissal. Each tutorial
 * coroutine sets tutoOneShot and raises inTutorial, allDisable and inAnimation. It then replaces
 * any existing "popupTutorial" object with a fresh prefab instance, pulses a target object's color
 * with a looping iTween, and fills in the text of the popup's "pop" child. buttonClassicAnimation
 * plays a press bounce on a tapped button. When that button is "btTuto", or is briefly renamed to
 * it, the coroutine branches on tutoOneShot to close the popup, clear the flags, undo the
 * highlight or chain the next step. changeDepth shifts an object along z and is applied with +20
 * and later with -20 in pairs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class mapScript : MonoBehaviour
{	
    // TUTORIAL DIAMOND3
    public virtual IEnumerator tutorialDiamond3(){
        // buttonClassicAnimation reads this value when btTuto is pressed; "diamond3" sends that
        // press to the branch that closes this popup and grays plusD and diamondbarFond.
        tutoOneShot = "diamond3";
        
        // inAnimation is lowered at the end of this coroutine, but inTutorial and allDisable stay
        // set until the diamond3 branch of buttonClassicAnimation clears them.
        inTutorial = true;
        allDisable = true;
        inAnimation = true;
        
        Transform t;
        Transform p;
        
        GameObject obToHighlight = null;
        
        // If a previous popup is still present, each child named "pop" slides down to y -0.4 over
        // 0.3 s. The loop waits out each slide before the old popup is destroyed.
        popupTutorial = GameObject.Find("popupTutorial");
        if(popupTutorial){
            foreach(Transform t2 in popupTutorial.transform) {
                t = t2;
                if(t.name == "pop"){
                    iTween.MoveTo(t.gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
                    yield return new WaitForSeconds(0.3f);
                }
            }
            Destroy(popupTutorial);
            btNextTuto = null;
        }
        
        obToHighlight = GameObject.Find("plusD");
        GameObject obToHighlight2 = GameObject.Find("diamondbarFond");

        // Both objects pulse toward white every 0.8 s with pingPong looping; the diamond3
        // dismissal branch tweens them back to 0.5 gray.
        iTween.ColorTo(obToHighlight, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.8f));
        iTween.ColorTo(obToHighlight2, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.8f));
        
        // The popup is placed at (0.436, 0.131) instead of the centered (0.5, 0.5) used by the
        // other tutorials. The name is set so that later GameObject.Find("popupTutorial") calls
        // locate this instance.
        popupTutorial = (GameObject) Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.436f, 0.131f, 0), Quaternion.identity);
        popupTutorial.name = "popupTutorial";
        yield return new WaitForEndOfFrame();

        
        // btNextTuto is looked up only after the frame has ended, once the new popup is in the
        // scene.
        btNextTuto = GameObject.Find("btTuto");
        
        // The text goes into the "texte_tuto" grandchild under "pop", after textSplitter has
        // processed the localized string.
        foreach(Transform t2 in popupTutorial.transform) {
            t = t2;
            if(t.name == "pop"){
                foreach(Transform e in t) {
                    p = e;

                    if(p.name == "texte_tuto"){
                        GUIText texteTuto = p.GetComponent<GUIText>();
                        
                        texteTuto.text = textSplitter((string)locaManager.getTextLocalized("localization_420"));
                    }
                }
            }
        }
        inAnimation = false;
    }
    
    
    // TUTORIAL MY STUFF btShop
    public virtual IEnumerator tutorialMyStuff(){
        // "myStuff" sends the btTuto press to the branch that destroys the popup and returns the
        // lien1 image to gray.
        tutoOneShot = "myStuff";
        
        inTutorial = true;
        allDisable = true;
        inAnimation = true;
        
        Transform t;
        Transform p;
        
        GameObject obToHighlight = null;

        // Unlike tutorialDiamond3, an existing popup is destroyed at once, without the slide-out.
        popupTutorial = GameObject.Find("popupTutorial");
        if(popupTutorial){
            Destroy(popupTutorial);
            btNextTuto = null;
        }
        
        popupTutorial = (GameObject) Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
        popupTutorial.name = "popupTutorial";

        yield return new WaitForEndOfFrame();
        
        btNextTuto = GameObject.Find("btTuto");
        
        // obToHighlight ends up as the last direct child of lien1 named "img". If there is no such
        // child, it stays null when passed to ColorTo.
        GameObject tempObj = GameObject.Find("lien1");
        
        foreach(Transform t3 in tempObj.transform) {
            Transform tr = t3;
            if(tr.name == "img"){
                obToHighlight = tr.gameObject;
            }
        }
        
        // This pulse uses a 0.3 s period, faster than the 0.8 s pulse in tutorialDiamond3.
        iTween.ColorTo(obToHighlight, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));

        
        foreach(Transform t2 in popupTutorial.transform) {
						t = t2;
            if(t.name == "pop"){
							// popupTutoAnimation runs as a separate coroutine toward (0.5, 0.6),
							// so the text below is filled in without waiting for it to finish.
							StartCoroutine(popupTutoAnimation(t.gameObject, new Vector2(0.5f, 0.6f)));
							
							foreach(Transform e in t) {
                p = e;

                if(p.name == "texte_tuto"){
                    GUIText texteTuto = p.GetComponent<GUIText>();
                    
                    texteTuto.text = textSplitter((string)locaManager.getTextLocalized("localization_403"));
                }else if(p.name == "bulle"){
									GUITexture texteTuto = p.GetComponent<GUITexture>();
									texteTuto.texture = null;
								}
            	} 
						}
        }
        
        inAnimation = false;
    }
    
    
    public virtual IEnumerator tutorialFuel(){
        // "fuel" sends the btTuto press to the branch that grays btFuel and applies changeDepth
        // -20.
        tutoOneShot = "fuel";
        
        inTutorial = true;
        allDisable = true;
        inAnimation = true;
        
        Transform t;
        Transform p;

        
        GameObject obToHighlight = null;

        
        popupTutorial = GameObject.Find("popupTutorial");
        if(popupTutorial){
            Destroy(popupTutorial);
            btNextTuto = null;
        }
        
        // Highlight fuel text button
        popupTutorial = (GameObject) Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
        popupTutorial.name = "popupTutorial";
        yield return new WaitForEndOfFrame();
        
        btNextTuto = GameObject.Find("btTuto");
        
        obToHighlight = GameObject.Find("btFuel");
        
        // This +20 is undone by the -20 in the fuel dismissal branch. For example, btFuel at z 5
        // goes to 25 here and back to 5 on dismissal, so the two values must stay equal and
        // opposite.
        changeDepth(obToHighlight, 20);
        
        iTween.ColorTo(obToHighlight, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));

        
        foreach(Transform t2 in popupTutorial.transform) {
						t = t2;
            if(t.name == "pop"){
							StartCoroutine(popupTutoAnimation(t.gameObject, new Vector2(0.5f, 0.6f)));
							
							foreach(Transform e in t) {
                p = e;

                if(p.name == "texte_tuto"){
                    GUIText texteTuto = p.GetComponent<GUIText>();
                    
                    // This text comes straight from paramManager.textTutoFuel, without passing
                    // through textSplitter as in the other tutorials.
                    texteTuto.text = paramManager.textTutoFuel;
                }else if(p.name == "bulle"){
									GUITexture texteTuto = p.GetComponent<GUITexture>();
									texteTuto.texture = (Texture2D) Resources.Load("Images/UI/tuto_bubble/tuto_menu_08", typeof(Texture2D));
								}
            	} 
						}
        }
        
        inAnimation = false;
    }
    
    /// <summary>
    /// Adds c to the world z of ob, then sets each direct child's world z to its current value plus
    /// c. Deeper descendants are not visited by the loop. A call with -c reverses a call with +c,
    /// because both steps only add c.
    /// </summary>
    public virtual void changeDepth(GameObject ob, int c){
        Vector3 temp;
        ob.transform.position = temp = new Vector3(ob.transform.position.x, ob.transform.position.y, ob.transform.position.z+c);
        foreach(Transform t3 in ob.transform) {
            Transform tr = t3;
            tr.transform.position = temp = new Vector3(tr.transform.position.x, tr.transform.position.y, tr.transform.position.z+c);
        }
    }
    
    /// <summary>
    /// Scales ob up by 1.1x with pingPong over 0.1 s legs, so the 0.2 s wait covers one grow and
    /// shrink. iTween.Stop then removes all tweens on ob, and the scale saved at the start is
    /// restored.
    /// </summary>
    public virtual IEnumerator buttonClassicAnimation(GameObject ob){
        Vector3 obScale = ob.transform.localScale;
        inAnimation = true;
        iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x*1.1f, "y", ob.transform.localScale.y*1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
        yield return new WaitForSeconds(0.2f);
        iTween.Stop(ob);
        ob.transform.localScale = obScale;
        
        bool isNameChange = false;
        String oldName = ob.name;
        
        // Because && binds tighter than ||, btBuy qualifies whenever inTutorial is true, while
        // btPlus also needs tutoOneShot to be "diamond1". The temporary rename lets either button
        // take the btTuto path, and the old name is restored first inside it.
        if(inTutorial && ob.name == "btBuy" || inTutorial && ob.name == "btPlus" && tutoOneShot == "diamond1"){
            ob.name = "btTuto";
            isNameChange = true;
        }
        

        if(ob.name == "btTuto"){
            if(isNameChange){
                ob.name = oldName;
            }
            // "no" means the step-by-step shop tutorial, indexed by idTutorial into hashTuto, is
            // running rather than a one-shot tutorial.
            if(tutoOneShot == "no"){
                // Once idTutorial reaches hashTuto.Count, the shop tutorial ends. The popup slides
                // out, completion flags are stored, btPlay is set to alpha 0.5 and starts pulsing,
                // and all three flags are cleared.
                if(idTutorial >= hashTuto.Count){
                    foreach(Transform t2 in popupTutorial.transform) {
                        Transform t = t2;
                        if(t.name == "pop"){
                            iTween.MoveTo(t.gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
                            yield return new WaitForSeconds(0.3f);
                        }
                    }
                    
                    
                    Destroy(popupTutorial);
                    
                    // These PlayerPrefs keys persist across sessions that this tutorial and the
                    // first play have been completed.
                    PlayerPrefs.SetInt("tutorialShop", 1);
                    PlayerPrefs.SetInt("playFirstTime", 1);
                    
                    btPlay.GetComponent<GUITexture>().color = new Color(btPlay.GetComponent<GUITexture>().color.r, btPlay.GetComponent<GUITexture>().color.g, btPlay.GetComponent<GUITexture>().color.b, 0.5f);
                    shop.SendMessage("setIconeStuff");
                    
                    inAnimation = false;
                    inTutorial = false;
                    allDisable = false;
                    
                    GameObject obToHighlightPlay = GameObject.Find("btPlay");
                    
                    iTween.ColorTo(obToHighlightPlay, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.8f));

                }else{
                    // Returning players skip step 4: with playFirstTime 1 and idTutorial 4, the
                    // coroutine runs tutorialShop(5).
                    if(PlayerPrefs.GetInt("playFirstTime") == 1 && idTutorial == 4)
                        idTutorial = 5;
                    StartCoroutine(tutorialShop(idTutorial));
                }
            }else if(tutoOneShot == "fuel"){
                
                // Each closing branch repeats the same slide-out of "pop" children before
                // destroying the popup.
                foreach(Transform t2 in popupTutorial.transform) {
                    Transform t = t2;
                    if(t.name == "pop"){
                        iTween.MoveTo(t.gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
                        yield return new WaitForSeconds(0.3f);
                    }
                }
                
                Destroy(popupTutorial);
                
                inTutorial = false;
                inAnimation = false;
                allDisable = false;
                
                // Stopping the looping pulse first leaves the 0.2 s tween to gray as the only
                // color tween on btFuel.
                GameObject obToHighlight = GameObject.Find("btFuel");
                iTween.Stop(obToHighlight);
                iTween.ColorTo(obToHighlight, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
                // This mirrors the +20 from tutorialFuel so that btFuel returns to its original
                // depth.
                changeDepth(obToHighlight, -20);
                
                tutoOneShot = "no";
            }else if(tutoOneShot == "myStuff"){
                foreach(Transform t2 in popupTutorial.transform) {
                    Transform t = t2;
                    if(t.name == "pop"){
                        iTween.MoveTo(t.gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
                        yield return new WaitForSeconds(0.3f);
                    }
                }
                
                Destroy(popupTutorial);
                
                inTutorial = false;
                inAnimation = false;
                allDisable = false;
                
                GameObject tempObj2 = GameObject.Find("lien1");
        
                GameObject obToHighlightLien = null;
                
                // The same lookup as in tutorialMyStuff: the last "img" child of lien1 is the
                // object that was pulsing.
                foreach(Transform t3 in tempObj2.transform) {
                    Transform tr = t3;
                    if(tr.name == "img"){
                        obToHighlightLien = tr.gameObject;
                    }
                }
                
                iTween.Stop(obToHighlightLien);
                iTween.ColorTo(obToHighlightLien, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
                
                tutoOneShot = "no";
            }else if(tutoOneShot == "rampe"){
                foreach(Transform t2 in popupTutorial.transform) {
                    Transform t = t2;
                    if(t.name == "pop"){
                        iTween.MoveTo(t.gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
                        yield return new WaitForSeconds(0.3f);
                    }
                }
                
                Destroy(popupTutorial);
                
                inTutorial = false;
                inAnimation = false;
                allDisable = false;
                
                tutoOneShot = "no";
            }else if(tutoOneShot == "peche"){
                foreach(Transform t2 in popupTutorial.transform) {
                    Transform t = t2;
                    if(t.name == "pop"){
                        iTween.MoveTo(t.gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
                        yield return new WaitForSeconds(0.3f);
                    }
                }
                
                Destroy(popupTutorial);
                
                inTutorial = false;
                inAnimation = false;
                allDisable = false;
                
                // Like the fuel branch, this stops the pulse, grays the object and moves it back
                // by 20 along z, which assumes an earlier +20 on pingoopeche.
                GameObject obToHighlightPeche = GameObject.Find("pingoopeche");
                iTween.Stop(obToHighlightPeche);
                iTween.ColorTo(obToHighlightPeche, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
                changeDepth(obToHighlightPeche, -20);
                
                tutoOneShot = "no";
            }else if(tutoOneShot == "puppet"){
                foreach(Transform t2 in popupTutorial.transform) {
                    Transform t = t2;
                    if(t.name == "pop"){
                        iTween.MoveTo(t.gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
                        yield return new WaitForSeconds(0.3f);
                    }
                }
                
                Destroy(popupTutorial);
                
                inTutorial = false;
                inAnimation = false;
                allDisable = false;
                
                tutoOneShot = "no";
            }else if(tutoOneShot == "map"){
                
                foreach(Transform t2 in popupTutorial.transform) {
                    Transform t = t2;
                    if(t.name == "pop"){
                        iTween.MoveTo(t.gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
                        yield return new WaitForSeconds(0.3f);
                    }
                }
                
                Destroy(popupTutorial);
                
                inTutorial = false;
                inAnimation = false;
                allDisable = false;
                
                tutoOneShot = "no";
            }else if(tutoOneShot == "minigame"){
                // The minigame branch destroys the popup without a slide-out and leaves the flags
                // and tutoOneShot as they are. It then records "memoryDay", schedules a
                // notification after paramManager.timerShovelDelay, and fades to the "memory"
                // scene.
                Destroy(popupTutorial);
                
                timeManager scTime = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
                StartCoroutine(scTime.updateObjectDate("memoryDay"));
                prepareNotification(paramManager.timerShovelDelay, "localization_428");
                
                this.fade.SendMessage("fadeIn", "memory");

            }else if(tutoOneShot == "social"){
                Destroy(popupTutorial);
                
                // openClassement is started before the flags are cleared, in the same frame.
                StartCoroutine( this.openClassement() );
                
                inTutorial = false;
                inAnimation = false;
                allDisable = false;
                
                tutoOneShot = "no";
            
            }else if(tutoOneShot == "challenge1"){
                // This chains straight into tutorialChallenge2 and leaves the current popup and
                // flags for that coroutine to handle.
                StartCoroutine(tutorialChallenge2());

            }else if(tutoOneShot == "challenge2"){
                Destroy(popupTutorial);
                
                inTutorial = false;
                inAnimation = false;
                allDisable = false;
                
                tutoOneShot = "no";
                
                // The challenge popup opens only after the flags and tutoOneShot have been reset.
                setPopup("challenge");
            
            }else if(tutoOneShot == "diamond1"){
                // The diamond steps chain in order: diamond1 opens the coin shop, diamond2 starts
                // tutorialDiamond3, and diamond3 (below) ends the sequence.
                StartCoroutine( openShopCoin() );
            }else if(tutoOneShot == "diamond2"){
                StartCoroutine( tutorialDiamond3() );

                
            }else if(tutoOneShot == "diamond3"){
                Destroy(popupTutorial);
                
                inTutorial = false;
                inAnimation = false;
                allDisable = false;
                
                tutoOneShot = "no";
                
                // The two bars pulsed by tutorialDiamond3 are tweened back to 0.5 gray over 0.2 s.
                GameObject obToHighlight = GameObject.Find("plusD");
                GameObject obToHighlight2 = GameObject.Find("diamondbarFond");
        
                iTween.ColorTo(obToHighlight, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
                iTween.ColorTo(obToHighlight2, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
            }
        }
    }
    
    /// <summary>
    /// Resumes the shop tutorial at step 2 when the slide step reports that it is done.
    /// </summary>
    public virtual void tutoSlideDone(){
        StartCoroutine( tutorialShop(2) );
    }
}
