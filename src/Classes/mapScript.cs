/*
 * Drives the map screen's camera moves and its one-off tutorial popups. Each tutorial coroutine
 * records which step is showing in tutoOneShot and raises inTutorial, allDisable and inAnimation.
 * It then replaces any object named popupTutorial with a fresh copy of the same prefab, waits a
 * frame, and fills the text (and sometimes the bubble texture) under the prefab's "pop" child.
 * inAnimation drops once the popup is filled, but inTutorial and allDisable stay raised until
 * closeTutoMap destroys the popup and resets all four. Some steps first slide the previous pop
 * away, animate the new pop in through popupTutoAnimation, or highlight and move other scene
 * objects.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class mapScript : MonoBehaviour
{
    /// <summary>
    /// Coroutine that glides this object's local position to v and then pins it there exactly;
    /// allDisable is held true for the whole move, about half a second.
    /// </summary>
    public virtual IEnumerator moveCamTo(Vector2 v)
    {
        allDisable = true;
        
        // The tween lasts 0.45 s with "islocal" set, so x and y are local coordinates and z is
        // left as it is, matching the localPosition writes below.
        iTween.MoveTo(base.gameObject, iTween.Hash("x", v.x, "y", v.y, "easeType", "EaseOutSine", "islocal", true, "time", 0.45f));
        // Waiting 0.5 s, longer than the 0.45 s tween, lets the tween end before the position is
        // overwritten, so the two do not fight over the transform.
        yield return new WaitForSeconds(0.5f);

        // Snaps x and then y to the exact target, so the final position is exactly v whatever the
        // tween left. For example, a tween ending at 3.9999 still ends as x = 4 when v.x = 4.
        Vector3 camPos = base.transform.localPosition;
        camPos.x = v.x;
        base.transform.localPosition = camPos;

        camPos = base.transform.localPosition;
        camPos.y = v.y;
        base.transform.localPosition = camPos;
        // lissageMap receives the settled local position, not the requested v, so its z is
        // whatever z the camera already had.
        lissageMap = base.transform.localPosition;
        allDisable = false;
    }
    
    /// <summary>
    /// Pops a tutorial panel in. The panel is placed at v, starts at double size and shrinks to its
    /// saved scale over 0.2 s. Then its "bulle" child, which starts flattened to zero height,
    /// springs back to its saved height over 0.4 s.
    /// </summary>
    public virtual IEnumerator popupTutoAnimation(GameObject o, Vector2 v)
    {
        // The scale is saved before doubling, so the shrink returns exactly to it. For example,
        // (1,1,1) becomes (2,2,2) and tweens back to (1,1,1).
        Vector3 initScale = o.transform.localScale;
        o.transform.localScale = o.transform.localScale * 2;

        Vector3 scaleBubble;
        scaleBubble = default(Vector3);
        GameObject bubble = null;

        // Walks only the direct children of o; grandchildren are not visited.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(o.transform);

        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            // Anything the enumerator yields that is not already a Transform is converted by the
            // Boo runtime before the cast.
            if (!(current is Transform))
                current = RuntimeServices.Coerce(current, typeof(Transform));
            Transform tr = (Transform)current;
            if (((UnityEngine.Object)tr).name == "bulle")
            {
                // The bubble's height is recorded before y is set to 0; the final spring tween
                // uses this recorded y as its target.
                scaleBubble = tr.localScale;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (UnityEngine.Object)tr);
                Vector3 flatScale = tr.localScale;
                flatScale.y = 0;
                tr.localScale = flatScale;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (UnityEngine.Object)tr);
                bubble = tr.gameObject;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (UnityEngine.Object)tr);
            }
        }


        // x and y are written to the world position separately through a copy, because a Vector3
        // read from a Transform is a copy and its fields cannot be set in place. z keeps its prior
        // value.
        Vector3 popPos = o.transform.position;
        popPos.x = v.x;
        o.transform.position = popPos;
        popPos = o.transform.position;
        popPos.y = v.y;
        o.transform.position = popPos;

        // Only x and y are scaled back; z stays doubled, which is harmless for flat GUI objects.
        iTween.ScaleTo(o, iTween.Hash("x", initScale.x, "y", initScale.y, "easeType", "EaseOutSine", "time", 0.2f));
        // The bubble's spring starts only after this 0.2 s wait, so it unfolds once the panel has
        // finished shrinking.
        yield return new WaitForSeconds(0.2f);

        iTween.ScaleTo(bubble, iTween.Hash("y", scaleBubble.y, "easeType", "spring", "time", 0.4f));
    }

    /// <summary>
    /// Ramp tutorial step: shows a centred popup whose pop child animates in at (0.5, 0.6). Its
    /// text comes from paramManager.textTutoRampe and its bubble gets a specific texture.
    /// </summary>
    public virtual IEnumerator tutorialRampe()
    {
        // tutoOneShot names the active step; closeTutoMap sets it back to "no".
        tutoOneShot = "rampe";

        // These flags stay raised after this coroutine ends except inAnimation, which drops once
        // the popup is filled; closeTutoMap clears the others.
        inTutorial = true;
        allDisable = true;
        inAnimation = true;
        Transform tr = null;
        Transform ctr = null;
        GameObject obToHighlight = null;

        popupTutorial = GameObject.Find("popupTutorial");
        // A popup left over from an earlier step is destroyed, and btNextTuto is cleared so it no
        // longer points at that popup's button.
        if ((bool)popupTutorial)
        {
            UnityEngine.Object.Destroy(popupTutorial);
            btNextTuto = null;
        }


        // Loaded from Resources and placed at (0.5, 0.5, 0); GUIText and GUITexture children read
        // positions as screen fractions, so this is mid-screen. Renaming drops the "(Clone)"
        // suffix so later GameObject.Find("popupTutorial") calls locate it.
        popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
        popupTutorial.name = "popupTutorial";

        // Object.Destroy takes effect only at the end of the current frame. Waiting until then
        // means the Find below cannot return the btTuto of the popup destroyed above.
        yield return new WaitForEndOfFrame();

 

        btNextTuto = GameObject.Find("btTuto");

        //Gestion des popups
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(popupTutorial.transform);

        while (enumerator.MoveNext())
        {
            object o = enumerator.Current;
            if (!(o is Transform))
                o = RuntimeServices.Coerce(o, typeof(Transform));
            tr = (Transform)o;
            if (((UnityEngine.Object)tr).name == "pop")
            {
                // StartCoroutine runs popupTutoAnimation up to its first yield at once. The bubble
                // is therefore already flattened and the pop placed when the texture below is
                // swapped.
                StartCoroutine(this.popupTutoAnimation(tr.gameObject, new Vector2(0.5f, 0.6f)));
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (UnityEngine.Object)tr);

                IEnumerator enumerator1 = UnityRuntimeServices.GetEnumerator(tr);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (UnityEngine.Object)tr);

                // Inside pop, the child named texte_tuto gets the step's text and the child named
                // bulle gets a bubble image. Other children are left alone.
                while (enumerator1.MoveNext())
                {
                    object o1 = enumerator1.Current;
                    if (!(o1 is Transform))
                        o1 = RuntimeServices.Coerce(o1, typeof(Transform));
                    ctr = (Transform)o1;
                    if (((UnityEngine.Object)ctr).name == "texte_tuto")
                    {
                        // The value is cast to string, so paramManager.textTutoRampe must hold a
                        // string or null.
                        ctr.GetComponent<GUIText>().text = (string)paramManager.textTutoRampe;
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator1, (UnityEngine.Object)ctr);
                    }
                    else if (((UnityEngine.Object)ctr).name == "bulle")
                    {
                        ctr.GetComponent<GUITexture>().texture = (Texture)(UnityEngine.Texture2D)UnityEngine.Resources.Load("Images/UI/tuto_bubble/tuto_menu_05", typeof(UnityEngine.Texture2D));
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator1, (UnityEngine.Object)ctr);
                    }
                }
            }
        }

        // Only inAnimation is lowered here; input stays blocked through allDisable until
        // closeTutoMap runs.
        inAnimation = false;


    }
		
		
    /// <summary>
    /// Puppet tutorial step, built like the ramp step. The pop animates to (0.5, 0.55), the text is
    /// paramManager.textTutoPuppet, and the bubble uses a different texture.
    /// </summary>
    public virtual IEnumerator tutorialPuppet()
    {

        tutoOneShot = "puppet";

        inTutorial = true;
        allDisable = true;
        inAnimation = true;
        Transform tr = null;
        Transform ctr = null;
        GameObject obToHighlight = null;

        popupTutorial = GameObject.Find("popupTutorial");
        if ((bool)popupTutorial)
        {
            UnityEngine.Object.Destroy(popupTutorial);
            btNextTuto = null;
        }

      
        // Same prefab and the same mid-screen placement as the ramp step; only the text, bubble
        // image and pop target differ.
        popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)),  new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
        popupTutorial.name = "popupTutorial";

        // Waits out the deferred Destroy above before searching for btTuto by name.
        yield return new WaitForEndOfFrame();

       
        btNextTuto = GameObject.Find("btTuto");

        //Gestion des popups
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(popupTutorial.transform);

        while (enumerator.MoveNext())
        {
            object o = enumerator.Current;
            if (!(o is Transform))
                o = RuntimeServices.Coerce(o, typeof(Transform));
            tr = (Transform)o;
            if (((UnityEngine.Object)tr).name == "pop")
            {
                // Lands slightly lower than the ramp step's 0.6.
                StartCoroutine(this.popupTutoAnimation(tr.gameObject, new Vector2(0.5f, 0.55f)));
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (UnityEngine.Object)tr);

                IEnumerator enumerator1 = UnityRuntimeServices.GetEnumerator(tr);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (UnityEngine.Object)tr);

                while (enumerator1.MoveNext())
                {
                    object o1 = enumerator1.Current;
                    if (!(o1 is Transform))
                        o1 = RuntimeServices.Coerce(o1, typeof(Transform));
                    ctr = (Transform)o1;
                    if (((UnityEngine.Object)ctr).name == "texte_tuto")
                    {
                        ctr.GetComponent<GUIText>().text = (string)paramManager.textTutoPuppet;
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator1, (UnityEngine.Object)ctr);
                    }
                    else if (((UnityEngine.Object)ctr).name == "bulle")
                    {
                        ctr.GetComponent<GUITexture>().texture = (Texture)(UnityEngine.Texture2D)UnityEngine.Resources.Load("Images/UI/tuto_bubble/tuto_menu_03a", typeof(UnityEngine.Texture2D));
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator1, (UnityEngine.Object)ctr);
                    }
                }
            }
        }

        // allDisable and inTutorial remain set for closeTutoMap to clear.
        inAnimation = false;
    }
		
		
    /// <summary>
    /// Ends whichever tutorial step is showing: destroys the popup and resets every flag the
    /// tutorial coroutines raise. tutoOneShot becomes "no", so no step is marked active.
    /// </summary>
    public virtual void  closeTutoMap()
    {
        // btNextTuto is not cleared here; a tutorial coroutine clears it only when it finds a
        // popup to replace.
        UnityEngine.Object.Destroy(popupTutorial);
        inTutorial = false;
        inAnimation = false;
        allDisable = false;
        tutoOneShot = "no";
    }
		
		
    /// <summary>
    /// Map tutorial step. The popup sits low at (0.5, 0.2) with no pop-in animation, and its text
    /// is the localized entry localization_402 passed through textSplitter.
    /// </summary>
    public virtual IEnumerator tutorialMap()
    {
        // Unlike the other steps, this one also sets SCROLLOFF to false when it starts.
        SCROLLOFF = false;
        tutoOneShot = "map";

        inTutorial = true;
        allDisable = true;
        inAnimation = true;
        Transform tr = null;
        Transform ctr = null;

        popupTutorial = GameObject.Find("popupTutorial");
        if ((bool)popupTutorial)
        {
            UnityEngine.Object.Destroy(popupTutorial);
            btNextTuto = null;
        }
      
        // Placed at y 0.2 instead of 0.5, so in screen fractions the panel sits in the lower part
        // of the screen.
        popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0), Quaternion.identity);
        popupTutorial.name = "popupTutorial";

        // Waits for the deferred Destroy to finish, so the Find below cannot pick up the old
        // popup's button.
        yield return new WaitForEndOfFrame();

       
        btNextTuto = GameObject.Find("btTuto");
		
		
        // Moves btTuto to world y 10 through a copied Vector3; x and z keep their values.
        // btNextTuto still references the moved button.
        Vector3 btPos = btNextTuto.transform.position;
        btPos.y = 10;
        btNextTuto.transform.position = btPos;

        //Gestion des popups
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(popupTutorial.transform);

        while (enumerator.MoveNext())
        {
            object o = enumerator.Current;
            if (!(o is Transform))
                o = RuntimeServices.Coerce(o, typeof(Transform));
            tr = (Transform)o;
            if (((UnityEngine.Object)tr).name == "pop")
            {
                // Only the text child is filled; the bubble image keeps whatever the prefab has.
                IEnumerator enumerator1 = UnityRuntimeServices.GetEnumerator(tr);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (UnityEngine.Object)tr);

                while (enumerator1.MoveNext())
                {
                    object o1 = enumerator1.Current;
                    if (!(o1 is Transform))
                        o1 = RuntimeServices.Coerce(o1, typeof(Transform));
                    ctr = (Transform)o1;
                    if (((UnityEngine.Object)ctr).name == "texte_tuto")
                    {
                        // textSplitter receives the localized string and its result becomes the
                        // displayed text.
                        ctr.GetComponent<GUIText>().text = textSplitter((string)locaManager.getTextLocalized("localization_402"));
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator1, (UnityEngine.Object)ctr);

                    }
                }
            }
        }

        inAnimation = false;


    }
		
		
    /// <summary>
    /// Minigame tutorial step: a low popup at (0.5, 0.2) showing localization_404 through
    /// textSplitter, with no animation.
    /// </summary>
    public virtual IEnumerator tutorialMinigame()
    {
        tutoOneShot = "minigame";

        inTutorial = true;
        allDisable = true;
        inAnimation = true;
        Transform tr = null;
        Transform ctr = null;
        popupTutorial = GameObject.Find("popupTutorial");
        if ((bool)popupTutorial)
        {
            UnityEngine.Object.Destroy(popupTutorial);
            btNextTuto = null;
        }
      
        popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0), Quaternion.identity);
        popupTutorial.name = "popupTutorial";

        // The frame wait lets the old popup's Destroy complete before btTuto is looked up.
        yield return new WaitForEndOfFrame();

       
        btNextTuto = GameObject.Find("btTuto");
		
        //Gestion des popups
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(popupTutorial.transform);

        while (enumerator.MoveNext())
        {
            object o = enumerator.Current;
            if (!(o is Transform))
                o = RuntimeServices.Coerce(o, typeof(Transform));
            tr = (Transform)o;
            if (((UnityEngine.Object)tr).name == "pop")
            {
                IEnumerator enumerator1 = UnityRuntimeServices.GetEnumerator(tr);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (UnityEngine.Object)tr);

                while (enumerator1.MoveNext())
                {
                    object o1 = enumerator1.Current;
                    if (!(o1 is Transform))
                        o1 = RuntimeServices.Coerce(o1, typeof(Transform));
                    ctr = (Transform)o1;
                    if (((UnityEngine.Object)ctr).name == "texte_tuto")
                    {
                        // The localized value is cast to string before textSplitter formats it.
                        ctr.GetComponent<GUIText>().text = textSplitter((string)locaManager.getTextLocalized("localization_404"));
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator1, (UnityEngine.Object)ctr);

                    }
                }
            }
        }

        // Input stays blocked by allDisable until closeTutoMap.
        inAnimation = false;


    }
		
		
    /// <summary>
    /// Social tutorial step, the same low text-only popup as the minigame step, showing
    /// localization_408.
    /// </summary>
    public virtual IEnumerator tutorialSocial()
    {
        tutoOneShot = "social";
        inTutorial = true;
        allDisable = true;
        inAnimation = true;
        Transform tr = null;
        Transform ctr = null;
        popupTutorial = GameObject.Find("popupTutorial");
        if ((bool)popupTutorial)
        {
            UnityEngine.Object.Destroy(popupTutorial);
            btNextTuto = null;
        }
      
        popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0), Quaternion.identity);
        popupTutorial.name = "popupTutorial";

        // Deferred Destroy completes by the end of this frame, so only the new popup's btTuto can
        // be found.
        yield return new WaitForEndOfFrame();

       
        btNextTuto = GameObject.Find("btTuto");
		
        //Gestion des popups
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(popupTutorial.transform);

        while (enumerator.MoveNext())
        {
            object o = enumerator.Current;
            if (!(o is Transform))
                o = RuntimeServices.Coerce(o, typeof(Transform));
            tr = (Transform)o;
            if (((UnityEngine.Object)tr).name == "pop")
            {
                IEnumerator enumerator1 = UnityRuntimeServices.GetEnumerator(tr);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (UnityEngine.Object)tr);

                while (enumerator1.MoveNext())
                {
                    object o1 = enumerator1.Current;
                    if (!(o1 is Transform))
                        o1 = RuntimeServices.Coerce(o1, typeof(Transform));
                    ctr = (Transform)o1;
                    if (((UnityEngine.Object)ctr).name == "texte_tuto")
                    {
                        // Only the texte_tuto child inside pop is written; other children keep
                        // their prefab content.
                        ctr.GetComponent<GUIText>().text = textSplitter((string)locaManager.getTextLocalized("localization_408"));
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator1, (UnityEngine.Object)ctr);

                    }
                }
            }
        }

        inAnimation = false;
	
    }

    /// <summary>
    /// First challenge tutorial step: a low text-only popup with localization_405. It replaces the
    /// previous popup at once, without a slide-out.
    /// </summary>
    public virtual IEnumerator tutorialChallenge1()
    {
        tutoOneShot = "challenge1";

        inTutorial = true;
        allDisable = true;
        inAnimation = true;
        Transform tr = null;
        Transform ctr = null;

        popupTutorial = GameObject.Find("popupTutorial");
        if ((bool)popupTutorial)
        {
            UnityEngine.Object.Destroy(popupTutorial);
            btNextTuto = null;
        }
      
        popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0), Quaternion.identity);
        popupTutorial.name = "popupTutorial";

        // Ensures the Find below sees only the new popup's btTuto.
        yield return new WaitForEndOfFrame();

       
        btNextTuto = GameObject.Find("btTuto");
		
        //Gestion des popups
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(popupTutorial.transform);

        while (enumerator.MoveNext())
        {
            object o = enumerator.Current;
            if (!(o is Transform))
                o = RuntimeServices.Coerce(o, typeof(Transform));
            tr = (Transform)o;
            if (((UnityEngine.Object)tr).name == "pop")
            {
                IEnumerator enumerator1 = UnityRuntimeServices.GetEnumerator(tr);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (UnityEngine.Object)tr);

                while (enumerator1.MoveNext())
                {
                    object o1 = enumerator1.Current;
                    if (!(o1 is Transform))
                        o1 = RuntimeServices.Coerce(o1, typeof(Transform));
                    ctr = (Transform)o1;
                    if (((UnityEngine.Object)ctr).name == "texte_tuto")
                    {
                        // textSplitter formats the localized text before it is shown.
                        ctr.GetComponent<GUIText>().text = textSplitter((string)locaManager.getTextLocalized("localization_405"));
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator1, (UnityEngine.Object)ctr);

                    }
                }
            }
        }

        inAnimation = false;


    }
		
		
    /// <summary>
    /// Second challenge tutorial step. If a popup is already showing, its pop slides down out of
    /// view before the popup is replaced; then the new popup shows localization_406.
    /// </summary>
    public virtual IEnumerator tutorialChallenge2()
    {
        tutoOneShot = "challenge2";

        inTutorial = true;
        allDisable = true;
        inAnimation = true;
        Transform tr = null;
        Transform ctr = null;
        
        popupTutorial = GameObject.Find("popupTutorial");
        if ((bool)popupTutorial)
        {
            // Each "pop" child found is tweened to y -0.4 over 0.3 s, and the coroutine waits 0.3
            // s per child. One pop means about a 0.3 s slide before the Destroy; two would take
            // about 0.6 s.
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(popupTutorial.transform);
            while (enumerator.MoveNext())
            {
                object o = enumerator.Current;
                if (!(o is Transform))
                    o = RuntimeServices.Coerce(o, typeof(Transform));
                tr = (Transform)o;
                if (((UnityEngine.Object)tr).name == "pop")
                {
                    // y -0.4 is below the 0 to 1 screen-fraction range that GUI elements use, so
                    // the pop leaves the screen; x is not specified in the tween.
                    iTween.MoveTo(tr.gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));

                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (UnityEngine.Object)tr);

                    // The coroutine resumes here after the wait and keeps iterating the same
                    // popup's children.
                    yield return new WaitForSeconds(0.3f);
                }
            }

            // The Destroy comes after the slide-out so the pop is seen leaving; it takes effect at
            // the end of the frame.
            UnityEngine.Object.Destroy(popupTutorial);
            btNextTuto = null;
        }
      
        popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0), Quaternion.identity);
        popupTutorial.name = "popupTutorial";

        // Waiting to the end of the frame lets the old popup's deferred Destroy finish before
        // btTuto is searched for.
        yield return new WaitForEndOfFrame();

       
        btNextTuto = GameObject.Find("btTuto");
		
        //Gestion des popups
        IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(popupTutorial.transform);

        while (enumerator2.MoveNext())
        {
            object o2 = enumerator2.Current;
            if (!(o2 is Transform))
                o2 = RuntimeServices.Coerce(o2, typeof(Transform));
            tr = (Transform)o2;
            if (((UnityEngine.Object)tr).name == "pop")
            {
                IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(tr);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (UnityEngine.Object)tr);

                while (enumerator3.MoveNext())
                {
                    object o1 = enumerator3.Current;
                    if (!(o1 is Transform))
                        o1 = RuntimeServices.Coerce(o1, typeof(Transform));
                    ctr = (Transform)o1;
                    if (((UnityEngine.Object)ctr).name == "texte_tuto")
                    {
                        // Text child filled with the processed localized string; the bubble keeps
                        // its prefab image.
                        ctr.GetComponent<GUIText>().text = textSplitter((string)locaManager.getTextLocalized("localization_406"));
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator3, (UnityEngine.Object)ctr);
                    }
                }
            }
        }

        inAnimation = false;
    }

    /// <summary>
    /// First diamond tutorial step. It shows a low popup with localization_418, hides the popup's
    /// own btTuto and makes "plus" and "moneybarFond" pulse. It then points btNextTuto at btPlus
    /// instead of btTuto.
    /// </summary>
    public virtual IEnumerator tutorialDiamond1()
    {
        tutoOneShot = "diamond1";
        
        inTutorial = true;
        allDisable = true;
        inAnimation = true;
        Transform tr = null;
        Transform ctr = null;
        GameObject obToHighlight = null;

        popupTutorial = GameObject.Find("popupTutorial");
        if ((bool)popupTutorial)
        {
            UnityEngine.Object.Destroy(popupTutorial);
            btNextTuto = null;
        }

      
        popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0), Quaternion.identity);
        popupTutorial.name = "popupTutorial";

        // After this wait the old popup's Destroy has finished, so the Find for btTuto below
        // returns the new popup's button.
        yield return new WaitForEndOfFrame();

        obToHighlight = GameObject.Find("plus");
        GameObject obToHighlight2 = GameObject.Find("moneybarFond");
        GameObject obClose = GameObject.Find("btTuto");

        // Moves btTuto to world y 100 through a copied Vector3; x and z keep their values.
        Vector3 closePos = obClose.transform.position;
        closePos.y = 100;
        obClose.transform.position = closePos;


        // Both highlights tween toward white over 0.8 s with pingPong looping, so they keep
        // pulsing until stopped. tutorialDiamond2 stops and greys them.
        iTween.ColorTo(obToHighlight, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.8f));
        iTween.ColorTo(obToHighlight2, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.8f));

        // btNextTuto is set to btPlus rather than btTuto, so in this step btNextTuto refers to the
        // plus button.
        btNextTuto = GameObject.Find("btPlus");
		
        //Gestion des popups
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(popupTutorial.transform);

        while (enumerator.MoveNext())
        {
            object o = enumerator.Current;
            if (!(o is Transform))
                o = RuntimeServices.Coerce(o, typeof(Transform));
            tr = (Transform)o;
            if (((UnityEngine.Object)tr).name == "pop")
            {

                IEnumerator enumerator1 = UnityRuntimeServices.GetEnumerator(tr);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (UnityEngine.Object)tr);

                while (enumerator1.MoveNext())
                {
                    object o1 = enumerator1.Current;
                    if (!(o1 is Transform))
                        o1 = RuntimeServices.Coerce(o1, typeof(Transform));
                    ctr = (Transform)o1;
                    if (((UnityEngine.Object)ctr).name == "texte_tuto")
                    {
                        // localization_418 is processed by textSplitter before display.
                        ctr.GetComponent<GUIText>().text = textSplitter((string)locaManager.getTextLocalized("localization_418"));
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator1, (UnityEngine.Object)ctr);
                    }
                }
            }
        }

        inAnimation = false;
    }
		
    /// <summary>
    /// Second diamond tutorial step. It slides out the diamond1 popup if present, then stops the
    /// pulse on "plus" and greys both highlighted objects. A new popup is then placed at (0.436,
    /// 0.131) with localization_419.
    /// </summary>
    public virtual IEnumerator tutorialDiamond2()
    {
        tutoOneShot = "diamond2";

        Transform tr = null;
        Transform ctr = null;
        GameObject obToHighlight = null;

        inTutorial = true;
        allDisable = true;
        inAnimation = true;

        popupTutorial = GameObject.Find("popupTutorial");
        if ((bool)popupTutorial)
        {
            // Each "pop" child is tweened to y -0.4 over 0.3 s, with a 0.3 s wait per child before
            // the next.
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(popupTutorial.transform);
            while (enumerator.MoveNext())
            {
                object o = enumerator.Current;
                if (!(o is Transform))
                    o = RuntimeServices.Coerce(o, typeof(Transform));
                tr = (Transform)o;
                if (((UnityEngine.Object)tr).name == "pop")
                {
                    iTween.MoveTo(tr.gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));

                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (UnityEngine.Object)tr);

                    yield return new WaitForSeconds(0.3f);
                }
            }

            // Destroyed only after the slide-out; the removal itself happens at the end of the
            // frame.
            UnityEngine.Object.Destroy(popupTutorial);
            btNextTuto = null;
        }

        obToHighlight = GameObject.Find("plus");
        GameObject obToHighlight2 = GameObject.Find("moneybarFond");

        // iTween.Stop is called on "plus" before the grey tween; the ColorTo calls then bring both
        // objects to colour (0.5, 0.5, 0.5) over 0.2 s.
        iTween.Stop(obToHighlight);
        iTween.ColorTo(obToHighlight, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
        iTween.ColorTo(obToHighlight2, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));

      
        // This popup sits at (0.436, 0.131), left of and below the (0.5, 0.2) used by the other
        // low popups.
        popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.436f, 0.131f, 0), Quaternion.identity);
        popupTutorial.name = "popupTutorial";

        // Waits out the deferred Destroy so GameObject.Find("btTuto") returns the new popup's
        // button; btNextTuto goes back to btTuto from diamond1's btPlus.
        yield return new WaitForEndOfFrame();

        btNextTuto = GameObject.Find("btTuto");
		
        //Gestion des popups
        IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(popupTutorial.transform);

        while (enumerator2.MoveNext())
        {
            object o2 = enumerator2.Current;
            if (!(o2 is Transform))
                o2 = RuntimeServices.Coerce(o2, typeof(Transform));
            tr = (Transform)o2;
            if (((UnityEngine.Object)tr).name == "pop")
            {

                IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(tr);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (UnityEngine.Object)tr);

                while (enumerator3.MoveNext())
                {
                    object o1 = enumerator3.Current;
                    if (!(o1 is Transform))
                        o1 = RuntimeServices.Coerce(o1, typeof(Transform));
                    ctr = (Transform)o1;
                    if (((UnityEngine.Object)ctr).name == "texte_tuto")
                    {
                        // localization_419 is processed by textSplitter and shown in texte_tuto.
                        ctr.GetComponent<GUIText>().text = textSplitter((string)locaManager.getTextLocalized("localization_419"));
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator3, (UnityEngine.Object)ctr);

                    }
                }
            }
        }
        // Only inAnimation is cleared; closeTutoMap ends the step.
        inAnimation = false;
    }
}
