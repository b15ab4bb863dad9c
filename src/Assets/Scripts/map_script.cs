/*
 * Drives parts of a map screen on this partial MonoBehaviour: distance-tier pins and savers, a
 * daily gift sequence, a row of owned booster icons, friend balloons placed along paths, and an
 * achievement badge. The gift flow is three coroutines meant to run in order. dailyGift spawns the
 * envelope and sets inGift. getGift opens it, computes randMoneyGift from cumulative distance and
 * shows a popup named "popupGift". collectGift finds that popup by name, credits the money,
 * removes it and clears inAnimation and giftAnimation. addBallon rebuilds containerBallon and
 * calls placement once per eligible friend entry, which turns a distance into a path segment and
 * an offset along it.
 */
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class mapScript : global::UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Reveals one more pin per distance tier by setting alpha: below 1000 all four pins are hidden
    /// (alpha 0); 1000–9999 shows pins 0–1 at 0.5; 10000–99999 shows pins 0–2; 100000 and above
    /// shows all four. From 1000 upward it also tweens one saver per visible pin to its saverSize
    /// scale. For example, myDistNoRectified = 25000 gives pins 0, 1 and 2 at half alpha, pin3
    /// hidden, and savers 0–2 scaled. No branch scales a saver back down.
    /// </summary>
    public virtual void updatePin()
    {
        UnityEngine.MonoBehaviour.print(RuntimeServices.op_Addition("myDist = ", this.myDistNoRectified));
        if (this.myDistNoRectified < 1000)
        {
            // Color is a struct, so it is copied out, its alpha changed, and the copy assigned
            // back; changing alpha on the copy alone would not reach the GUITexture.
            UnityEngine.Color pinColor0 = this.pin0.GetComponent<UnityEngine.GUITexture>().color;
            pinColor0.a = 0f;
            this.pin0.GetComponent<UnityEngine.GUITexture>().color = pinColor0;
            UnityEngine.Color pinColor1 = this.pin1.GetComponent<UnityEngine.GUITexture>().color;
            pinColor1.a = 0f;
            this.pin1.GetComponent<UnityEngine.GUITexture>().color = pinColor1;
            UnityEngine.Color pinColor2 = this.pin2.GetComponent<UnityEngine.GUITexture>().color;
            pinColor2.a = 0f;
            this.pin2.GetComponent<UnityEngine.GUITexture>().color = pinColor2;
            UnityEngine.Color pinColor3 = this.pin3.GetComponent<UnityEngine.GUITexture>().color;
            pinColor3.a = 0f;
            this.pin3.GetComponent<UnityEngine.GUITexture>().color = pinColor3;
        }
        else
        {
            // The tiers are half-open ranges, so each distance lands in exactly one branch; the
            // lower bound here is already guaranteed by the else.
            if (this.myDistNoRectified >= 1000 && this.myDistNoRectified < 10000)
            {
                UnityEngine.Color pinColor0 = this.pin0.GetComponent<UnityEngine.GUITexture>().color;
                pinColor0.a = 0.5f;
                this.pin0.GetComponent<UnityEngine.GUITexture>().color = pinColor0;
                UnityEngine.Color pinColor1 = this.pin1.GetComponent<UnityEngine.GUITexture>().color;
                pinColor1.a = 0.5f;
                this.pin1.GetComponent<UnityEngine.GUITexture>().color = pinColor1;
                UnityEngine.Color pinColor2 = this.pin2.GetComponent<UnityEngine.GUITexture>().color;
                pinColor2.a = 0f;
                this.pin2.GetComponent<UnityEngine.GUITexture>().color = pinColor2;
                UnityEngine.Color pinColor3 = this.pin3.GetComponent<UnityEngine.GUITexture>().color;
                pinColor3.a = 0f;
                this.pin3.GetComponent<UnityEngine.GUITexture>().color = pinColor3;
                // iTween animates the scale toward saverSize0 over 0.5 s with an easeOutSine
                // curve; repeated calls restart the tween toward the same target.
                global::iTween.ScaleTo(this.saver0, global::iTween.Hash(new System.Object[]{"x", this.saverSize0.x, "y", this.saverSize0.y, "z", this.saverSize0.z, "easeType", "easeOutSine", "time", 0.5f}));
                global::iTween.ScaleTo(this.saver1, global::iTween.Hash(new System.Object[]{"x", this.saverSize1.x, "y", this.saverSize1.y, "z", this.saverSize1.z, "easeType", "easeOutSine", "time", 0.5f}));
            }
            else
            {
                if (this.myDistNoRectified >= 10000 && this.myDistNoRectified < 100000)
                {
                    UnityEngine.Color pinColor0 = this.pin0.GetComponent<UnityEngine.GUITexture>().color;
                    pinColor0.a = 0.5f;
                    this.pin0.GetComponent<UnityEngine.GUITexture>().color = pinColor0;
                    UnityEngine.Color pinColor1 = this.pin1.GetComponent<UnityEngine.GUITexture>().color;
                    pinColor1.a = 0.5f;
                    this.pin1.GetComponent<UnityEngine.GUITexture>().color = pinColor1;
                    UnityEngine.Color pinColor2 = this.pin2.GetComponent<UnityEngine.GUITexture>().color;
                    pinColor2.a = 0.5f;
                    this.pin2.GetComponent<UnityEngine.GUITexture>().color = pinColor2;
                    UnityEngine.Color pinColor3 = this.pin3.GetComponent<UnityEngine.GUITexture>().color;
                    pinColor3.a = 0f;
                    this.pin3.GetComponent<UnityEngine.GUITexture>().color = pinColor3;
                    global::iTween.ScaleTo(this.saver0, global::iTween.Hash(new System.Object[]{"x", this.saverSize0.x, "y", this.saverSize0.y, "z", this.saverSize0.z, "easeType", "easeOutSine", "time", 0.5f}));
                    global::iTween.ScaleTo(this.saver1, global::iTween.Hash(new System.Object[]{"x", this.saverSize1.x, "y", this.saverSize1.y, "z", this.saverSize1.z, "easeType", "easeOutSine", "time", 0.5f}));
                    global::iTween.ScaleTo(this.saver2, global::iTween.Hash(new System.Object[]{"x", this.saverSize2.x, "y", this.saverSize2.y, "z", this.saverSize2.z, "easeType", "easeOutSine", "time", 0.5f}));
                }
                else
                {
                    // Reaching this test already means the value is at least 100000, so this is
                    // the top tier with all four pins and savers.
                    if (this.myDistNoRectified >= 100000)
                    {
                        UnityEngine.Color pinColor0 = this.pin0.GetComponent<UnityEngine.GUITexture>().color;
                        pinColor0.a = 0.5f;
                        this.pin0.GetComponent<UnityEngine.GUITexture>().color = pinColor0;
                        UnityEngine.Color pinColor1 = this.pin1.GetComponent<UnityEngine.GUITexture>().color;
                        pinColor1.a = 0.5f;
                        this.pin1.GetComponent<UnityEngine.GUITexture>().color = pinColor1;
                        UnityEngine.Color pinColor2 = this.pin2.GetComponent<UnityEngine.GUITexture>().color;
                        pinColor2.a = 0.5f;
                        this.pin2.GetComponent<UnityEngine.GUITexture>().color = pinColor2;
                        UnityEngine.Color pinColor3 = this.pin3.GetComponent<UnityEngine.GUITexture>().color;
                        pinColor3.a = 0.5f;
                        this.pin3.GetComponent<UnityEngine.GUITexture>().color = pinColor3;
                        global::iTween.ScaleTo(this.saver0, global::iTween.Hash(new System.Object[]{"x", this.saverSize0.x, "y", this.saverSize0.y, "z", this.saverSize0.z, "easeType", "easeOutSine", "time", 0.5f}));
                        global::iTween.ScaleTo(this.saver1, global::iTween.Hash(new System.Object[]{"x", this.saverSize1.x, "y", this.saverSize1.y, "z", this.saverSize1.z, "easeType", "easeOutSine", "time", 0.5f}));
                        global::iTween.ScaleTo(this.saver2, global::iTween.Hash(new System.Object[]{"x", this.saverSize2.x, "y", this.saverSize2.y, "z", this.saverSize2.z, "easeType", "easeOutSine", "time", 0.5f}));
                        global::iTween.ScaleTo(this.saver3, global::iTween.Hash(new System.Object[]{"x", this.saverSize3.x, "y", this.saverSize3.y, "z", this.saverSize3.z, "easeType", "easeOutSine", "time", 0.5f}));
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Starts the gift: sets giftAnimation, spawns the envelope prefab, grows it from zero scale to
    /// its prefab scale, asks fadeUI to fade in, and waits 0.5 s, the tween length, before setting
    /// inGift. inGift therefore turns true only after the grow-in has finished.
    /// </summary>
    public virtual System.Collections.IEnumerator dailyGift()
    {
        this.giftAnimation = true;
        // The prefab is loaded from Resources and spawned at (100, 100, 45); x and y are
        // overwritten just below, while z keeps 45.
        this.enveloppe = ((global::UnityEngine.GameObject)(global::UnityEngine.Object.Instantiate((global::UnityEngine.GameObject)(global::UnityEngine.Resources.Load("Prefabs/UI/enveloppe", typeof(global::UnityEngine.GameObject))), new global::UnityEngine.Vector3(((float)(100)), ((float)(100)), ((float)(45))), global::UnityEngine.Quaternion.identity)));
        // The prefab scale is captured before zeroing it, so the tween has a size to grow back to.
        global::UnityEngine.Vector3 initSize = this.enveloppe.transform.localScale;
        this.enveloppe.transform.localScale = global::UnityEngine.Vector3.zero;
        // x and y are both set to 0.5, each through its own copy-modify-assign of the position
        // struct.
        float startPosition = 0.5f;
        UnityEngine.Vector3 positionY = this.enveloppe.transform.position;
        positionY.y = startPosition;
        this.enveloppe.transform.position = positionY;
        UnityEngine.Vector3 positionX = this.enveloppe.transform.position;
        positionX.x = startPosition;
        this.enveloppe.transform.position = positionX;
        // Only x and y are tweened; z stays at the zero set above.
        global::iTween.ScaleTo(this.enveloppe, global::iTween.Hash(new System.Object[]{"x", initSize.x, "y", initSize.y, "easeType", "easeOutSine", "time", 0.5f}));
        // collectGift later sends "fadeOut" to the same fadeUI object to undo this fade.
        this.fadeUI.SendMessage("fadeInMiddle");
        yield return new global::UnityEngine.WaitForSeconds(0.5f);
        this.inGift = true;
    }
    
    /// <summary>
    /// Opens the envelope and shows the reward popup. It sets inAnimation, plays sound 13, swaps
    /// every direct child's texture to enveloppeOpened, waits 0.7 s, then shrinks the envelope.
    /// Next it spawns the popup below the screen, fills in its texts, slides it up, and destroys
    /// the envelope after 1 s. randMoneyGift is computed here and consumed by collectGift.
    /// </summary>
    public virtual System.Collections.IEnumerator getGift()
    {
        this.inAnimation = true;
        this.playSound(13);
        System.Collections.IEnumerator iterator = UnityRuntimeServices.GetEnumerator(this.enveloppe.transform);
        while (iterator.MoveNext())
        {
            object item = iterator.Current;
            // Items from the transform enumerator arrive as object and are coerced to Transform
            // before the cast.
            if (!(item is global::UnityEngine.Transform))
            {
                item = RuntimeServices.Coerce(item, typeof(global::UnityEngine.Transform));
            }
            global::UnityEngine.Transform t = ((global::UnityEngine.Transform)(item));
            t.GetComponent<UnityEngine.GUITexture>().texture = this.enveloppeOpened;
            UnityRuntimeServices.Update(iterator, t);
        }
        yield return new global::UnityEngine.WaitForSeconds(0.7f);
        global::iTween.ScaleTo(this.enveloppe, global::iTween.Hash(new System.Object[]{"x", 0, "y", 0, "easeType", "easeOutSine", "time", 0.5f}));
        // Naming the popup "popupGift" is what lets collectGift find it with GameObject.Find;
        // renaming it breaks that lookup.
        global::UnityEngine.GameObject popupGift = ((global::UnityEngine.GameObject)(global::UnityEngine.Object.Instantiate((global::UnityEngine.GameObject)(global::UnityEngine.Resources.Load("Prefabs/UI/monAndDad", typeof(global::UnityEngine.GameObject))), new global::UnityEngine.Vector3(((float)(100)), ((float)(100)), ((float)(0))), global::UnityEngine.Quaternion.identity)));
        ((global::UnityEngine.Object)(popupGift)).name = "popupGift";
        // The popup starts at y = -0.5 and is tweened to 0.5 further down, so it bounces up into
        // view.
        popupGift.transform.position = new global::UnityEngine.Vector3(0.5f, -0.5f, ((float)(0)));
        // A missing "cumuleDistance" key reads as 0, which falls into the ×1 tier.
        int myDist = global::UnityEngine.PlayerPrefs.GetInt("cumuleDistance");
        int multiplicateurThune;
        multiplicateurThune = default(int);
        // Tiers: below 5000 gives ×1, 5000–49999 gives ×2, 50000 and above gives ×3.
        if (myDist < 5000)
        {
            multiplicateurThune = 1;
        }
        else
        {
            if (myDist >= 5000 && myDist < 50000)
            {
                multiplicateurThune = 2;
            }
            else
            {
                multiplicateurThune = 3;
            }
        }
        // The random base amount is multiplied by the tier; with a base of 15 and a cumulative
        // distance of 12000, the gift is 30. The value is kept in a field because collectGift
        // credits it later.
        this.randMoneyGift = global::UnityEngine.Random.Range(this.paramManager.dailygiftMin, this.paramManager.dailygiftMax) * multiplicateurThune;
        System.Collections.IEnumerator iterator1 = UnityRuntimeServices.GetEnumerator(popupGift.transform);
        while (iterator1.MoveNext())
        {
            object item1 = iterator1.Current;
            if (!(item1 is global::UnityEngine.Transform))
            {
                item1 = RuntimeServices.Coerce(item1, typeof(global::UnityEngine.Transform));
            }
            global::UnityEngine.Transform tr = ((global::UnityEngine.Transform)(item1));
            // Children are handled by name. "moneyTextGift" shows "+amount" and copies that text
            // into its own children. "title" gets textGift. The children of "vignette_collect" get
            // txtCollecter. Any other child is left untouched.
            if (tr.name == "moneyTextGift")
            {
                tr.GetComponent<UnityEngine.GUIText>().text = RuntimeServices.op_Addition("+", this.randMoneyGift);
                UnityRuntimeServices.Update(iterator1, tr);
                System.Collections.IEnumerator iterator2 = UnityRuntimeServices.GetEnumerator(tr);
                UnityRuntimeServices.Update(iterator1, tr);
                while (iterator2.MoveNext())
                {
                    object item2 = iterator2.Current;
                    if (!(item2 is global::UnityEngine.Transform))
                    {
                        item2 = RuntimeServices.Coerce(item2, typeof(global::UnityEngine.Transform));
                    }
                    global::UnityEngine.Transform tr2 = ((global::UnityEngine.Transform)(item2));
                    // Each child of moneyTextGift mirrors the parent's text, so all its layers
                    // show the same "+amount".
                    tr2.GetComponent<UnityEngine.GUIText>().text = tr.GetComponent<UnityEngine.GUIText>().text;
                    UnityRuntimeServices.Update(iterator1, tr);
                    UnityRuntimeServices.Update(iterator2, tr2);
                }
            }
            else
            {
                if (tr.name == "title")
                {
                    tr.GetComponent<UnityEngine.GUIText>().text = this.paramManager.textGift;
                    UnityRuntimeServices.Update(iterator1, tr);
                }
                else
                {
                    if (tr.name == "vignette_collect")
                    {
                        System.Collections.IEnumerator iterator3 = UnityRuntimeServices.GetEnumerator(tr);
                        UnityRuntimeServices.Update(iterator1, tr);
                        while (iterator3.MoveNext())
                        {
                            object item3 = iterator3.Current;
                            if (!(item3 is global::UnityEngine.Transform))
                            {
                                item3 = RuntimeServices.Coerce(item3, typeof(global::UnityEngine.Transform));
                            }
                            global::UnityEngine.Transform tr3 = ((global::UnityEngine.Transform)(item3));
                            tr3.GetComponent<UnityEngine.GUIText>().text = this.achievManager.txtCollecter;
                            UnityRuntimeServices.Update(iterator3, tr3);
                        }
                    }
                }
            }
        }
        // This Find runs only after the popup has been instantiated.
        this.btCollectMonDad = global::UnityEngine.GameObject.Find("btCollecteMomAndDad");
        global::iTween.MoveTo(popupGift, global::iTween.Hash(new System.Object[]{"y", 0.5f, "easeType", "easeOutBounce", "time", 0.8f}));
        // The 1 s wait outlasts both the 0.8 s bounce and the 0.5 s envelope shrink, so the
        // envelope is destroyed once it is already at zero scale.
        yield return new global::UnityEngine.WaitForSeconds(((float)(1)));
        global::UnityEngine.Object.Destroy((global::UnityEngine.Object)(this.enveloppe));
    }
    
    /// <summary>
    /// Collects the gift and closes the popup. It requires getGift to have run first: if no
    /// "popupGift" exists, Find returns null and reading its transform throws. inGift is cleared at
    /// once; inAnimation and giftAnimation are cleared only after the popup is destroyed, about 1.9
    /// s later.
    /// </summary>
    public virtual System.Collections.IEnumerator collectGift()
    {
        this.inGift = false;
        global::UnityEngine.GameObject popupGift = global::UnityEngine.GameObject.Find("popupGift");
        System.Collections.IEnumerator iterator = UnityRuntimeServices.GetEnumerator(popupGift.transform);
        while (iterator.MoveNext())
        {
            object item = iterator.Current;
            if (!(item is global::UnityEngine.Transform))
            {
                item = RuntimeServices.Coerce(item, typeof(global::UnityEngine.Transform));
            }
            global::UnityEngine.Transform tr = ((global::UnityEngine.Transform)(item));
            // Only "vignette_collect" is changed: its child texts are emptied and its own texture
            // disabled. Nothing is destroyed here, so the popup keeps its layout while it animates
            // out.
            if (tr.name == "vignette_collect")
            {
                System.Collections.IEnumerator iterator1 = UnityRuntimeServices.GetEnumerator(tr);
                UnityRuntimeServices.Update(iterator, tr);
                while (iterator1.MoveNext())
                {
                    object item1 = iterator1.Current;
                    if (!(item1 is global::UnityEngine.Transform))
                    {
                        item1 = RuntimeServices.Coerce(item1, typeof(global::UnityEngine.Transform));
                    }
                    global::UnityEngine.Transform tr3 = ((global::UnityEngine.Transform)(item1));
                    tr3.GetComponent<UnityEngine.GUIText>().text = string.Empty;
                    UnityRuntimeServices.Update(iterator1, tr3);
                }
                tr.GetComponent<UnityEngine.GUITexture>().enabled = false;
                UnityRuntimeServices.Update(iterator, tr);
            }
        }
        // moneyAnimation runs as its own coroutine and is not waited on; setMoney credits
        // randMoneyGift in the same frame.
        this.StartCoroutine(this.moneyAnimation(5, global::UnityEngine.GameObject.Find("moneyTextGift")));
        this.setMoney(this.randMoneyGift, true);
        yield return new global::UnityEngine.WaitForSeconds(1.5f);
        // Tweening to y = 1.6 moves the popup above the top of the screen over 0.4 s, and the
        // following wait matches that time.
        global::iTween.MoveTo(popupGift, global::iTween.Hash(new System.Object[]{"y", 1.6f, "easeType", "linear", "time", 0.4f}));
        yield return new global::UnityEngine.WaitForSeconds(0.4f);
        this.fadeUI.SendMessage("fadeOut");
        // The popup is destroyed after fadeOut has been sent.
        global::UnityEngine.Object.Destroy((global::UnityEngine.Object)(popupGift));
        this.inAnimation = false;
        this.giftAnimation = false;
    }
    
    /// <summary>
    /// For each of three PlayerPrefs flags equal to 1, spawns a boosterIG icon with the matching
    /// textureBoosterIG entry under bonusIG. Each icon sits at x = 0.055 × (icons placed so far),
    /// so owned boosters pack left with no gaps; owning boosters 0 and 2 gives x = 0 and 0.055.
    /// bonusIG is then shifted right by 0.055 for one icon or 0.0275 for two, and not at all for
    /// zero or three. The shift adds to bonusIG's current position, so each call moves it again and
    /// adds another set of icons.
    /// </summary>
    public virtual void addBonusEffect()
    {
        int numberBonus = 0;
        // Missing keys read as 0, which counts as not owned.
        int haveBooster0 = global::UnityEngine.PlayerPrefs.GetInt("haveBooster0");
        int haveBooster1 = global::UnityEngine.PlayerPrefs.GetInt("haveBooster1");
        int haveBooster2 = global::UnityEngine.PlayerPrefs.GetInt("haveBooster2");
        global::UnityEngine.GameObject bonusIG = global::UnityEngine.GameObject.Find("bonusIG");
        global::UnityEngine.GameObject finalyBooster = null;
        if (haveBooster0 == 1)
        {
            // Spawned at (1000, 1000, 2); the real position comes from the parent and
            // localPosition set next.
            finalyBooster = ((global::UnityEngine.GameObject)(global::UnityEngine.Object.Instantiate((global::UnityEngine.GameObject)(global::UnityEngine.Resources.Load("Prefabs/UI/boosterIG", typeof(global::UnityEngine.GameObject))), new global::UnityEngine.Vector3(((float)(1000)), ((float)(1000)), ((float)(2))), global::UnityEngine.Quaternion.identity)));
            finalyBooster.GetComponent<UnityEngine.GUITexture>().texture = this.textureBoosterIG[0];
            // The parent is assigned before localPosition, so the position is measured relative to
            // bonusIG.
            finalyBooster.transform.parent = bonusIG.transform;
            finalyBooster.transform.localPosition = new global::UnityEngine.Vector3(0.055f * numberBonus, ((float)(0)), ((float)(2)));
            numberBonus++;
        }
        if (haveBooster1 == 1)
        {
            finalyBooster = ((global::UnityEngine.GameObject)(global::UnityEngine.Object.Instantiate((global::UnityEngine.GameObject)(global::UnityEngine.Resources.Load("Prefabs/UI/boosterIG", typeof(global::UnityEngine.GameObject))), new global::UnityEngine.Vector3(((float)(1000)), ((float)(1000)), ((float)(2))), global::UnityEngine.Quaternion.identity)));
            finalyBooster.GetComponent<UnityEngine.GUITexture>().texture = this.textureBoosterIG[1];
            finalyBooster.transform.parent = bonusIG.transform;
            finalyBooster.transform.localPosition = new global::UnityEngine.Vector3(0.055f * numberBonus, ((float)(0)), ((float)(2)));
            numberBonus++;
        }
        if (haveBooster2 == 1)
        {
            finalyBooster = ((global::UnityEngine.GameObject)(global::UnityEngine.Object.Instantiate((global::UnityEngine.GameObject)(global::UnityEngine.Resources.Load("Prefabs/UI/boosterIG", typeof(global::UnityEngine.GameObject))), new global::UnityEngine.Vector3(((float)(1000)), ((float)(1000)), ((float)(2))), global::UnityEngine.Quaternion.identity)));
            finalyBooster.GetComponent<UnityEngine.GUITexture>().texture = this.textureBoosterIG[2];
            finalyBooster.transform.parent = bonusIG.transform;
            finalyBooster.transform.localPosition = new global::UnityEngine.Vector3(0.055f * numberBonus, ((float)(0)), ((float)(2)));
            numberBonus++;
        }
        if (numberBonus == 1)
        {
            float shiftedX = bonusIG.transform.localPosition.x + 0.055f;
            UnityEngine.Vector3 bonusPosition = bonusIG.transform.localPosition;
            bonusPosition.x = shiftedX;
            bonusIG.transform.localPosition = bonusPosition;
        }
        else
        {
            if (numberBonus == 2)
            {
                float shiftedX = bonusIG.transform.localPosition.x + 0.0275f;
                UnityEngine.Vector3 bonusPosition = bonusIG.transform.localPosition;
                bonusPosition.x = shiftedX;
                bonusIG.transform.localPosition = bonusPosition;
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the balloon layer. An existing container is destroyed and replaced with a fresh
    /// empty "containerBallon" at the origin. When scFacebook reports logged, one balloon is placed
    /// for each friend entry whose distance is between 2 and 1499999 and which is not the player's
    /// own, and the matching photo is put on it.
    /// </summary>
    public virtual System.Collections.IEnumerator addBallon()
    {
        if (this.ballonCreated)
        {
            global::UnityEngine.Object.Destroy((global::UnityEngine.Object)(this.containerBallon));
            // Destroy takes effect later rather than immediately, so waiting for the end of the
            // frame lets the old container go before a new one with the same name is created.
            yield return new global::UnityEngine.WaitForEndOfFrame();
            this.containerBallon = new global::UnityEngine.GameObject();
            this.containerBallon.name = "containerBallon";
            this.containerBallon.transform.position = global::UnityEngine.Vector3.zero;
        }
        else
        {
            this.containerBallon = new global::UnityEngine.GameObject();
            this.containerBallon.name = "containerBallon";
            this.containerBallon.transform.position = global::UnityEngine.Vector3.zero;
        }
        if (this.scFacebook.logged)
        {
            // Both collections are taken from scFacebook; the photo at index i is paired with the
            // user entry keyed by i.
            this.arPhotoFacebook = this.scFacebook.arrayPictureFacebook;
            this.arPublicUserFacebook = this.scFacebook.listPublicFacebook;
            if (this.arPhotoFacebook.length > 0)
            {
                int i;
                i = 0;
                while (i < this.arPhotoFacebook.length)
                {
                    // The key is i turned into a string ("0", "1", …), so the user list is read as
                    // a string-keyed lookup in step with the photo array.
                    object arrayAcces = this.arPublicUserFacebook[RuntimeServices.op_Addition(i, string.Empty)];
                    if (!(arrayAcces is UnityScript.Lang.Array))
                    {
                        arrayAcces = RuntimeServices.Coerce(arrayAcces, typeof(UnityScript.Lang.Array));
                    }
                    UnityScript.Lang.Array tempAr = ((UnityScript.Lang.Array)(arrayAcces));
                    // Entry slot 0 holds the friend's distance and slot 1 a flag marking the
                    // player's own entry.
                    int distPlayerFB = RuntimeServices.UnboxInt32(tempAr[0]);
                    bool itsMe = RuntimeServices.UnboxBoolean(tempAr[1]);
                    if (distPlayerFB > 1 && distPlayerFB < 1500000 && !itsMe)
                    {
                        // placement returns the balloon already parented under containerBallon and
                        // positioned on its path; clickOnBallon is added afterwards.
                        global::UnityEngine.GameObject ballon = this.placement(distPlayerFB);
                        ballon.AddComponent(typeof(clickOnBallon));
                        System.Collections.IEnumerator iterator = UnityRuntimeServices.GetEnumerator(ballon.transform);
                        while (iterator.MoveNext())
                        {
                            object item = iterator.Current;
                            if (!(item is global::UnityEngine.Transform))
                            {
                                item = RuntimeServices.Coerce(item, typeof(global::UnityEngine.Transform));
                            }
                            global::UnityEngine.Transform tfb = ((global::UnityEngine.Transform)(item));
                            // Only children named "contentBallon" are searched, and inside them
                            // only "photo" children get photo i as their material's main texture.
                            if (tfb.name == "contentBallon")
                            {
                                System.Collections.IEnumerator iterator1 = UnityRuntimeServices.GetEnumerator(tfb);
                                UnityRuntimeServices.Update(iterator, tfb);
                                while (iterator1.MoveNext())
                                {
                                    object item1 = iterator1.Current;
                                    if (!(item1 is global::UnityEngine.Transform))
                                    {
                                        item1 = RuntimeServices.Coerce(item1, typeof(global::UnityEngine.Transform));
                                    }
                                    global::UnityEngine.Transform tfb2 = ((global::UnityEngine.Transform)(item1));
                                    if (tfb2.name == "photo")
                                    {
                                        object arrayAcces1 = this.arPhotoFacebook[i];
                                        if (!(arrayAcces1 is global::UnityEngine.Texture))
                                        {
                                            arrayAcces1 = RuntimeServices.Coerce(arrayAcces1, typeof(global::UnityEngine.Texture));
                                        }
                                        global::UnityEngine.Texture tex = ((global::UnityEngine.Texture)(arrayAcces1));
                                        tfb2.GetComponent<UnityEngine.Renderer>().material.mainTexture = tex;
                                        UnityRuntimeServices.Update(iterator1, tfb2);
                                    }
                                }
                            }
                        }
                    }
                    i += 1;
                }
                // ballonCreated is set only when the photo array is non-empty, so only then does
                // the next call destroy the container first.
                this.ballonCreated = true;
            }
        }
    }
    
    /// <summary>
    /// Maps a distance onto the chain of paths "path0", "path1", …, where listDistance holds each
    /// segment's length. It finds the first segment whose running total reaches the distance,
    /// subtracts the lengths of the earlier segments, and puts a new balloon at that fraction of
    /// the segment's path. Example: listDistance {1000, 2000, 3000} and distance 2500 give running
    /// totals 1000 and then 3000, so countSegment = 1. The distance becomes 1500 and the offset
    /// 1500 / 2000 = 0.75 on "path1". If the distance is larger than the sum of all lengths,
    /// countSegment stays 0 and the full distance is used on "path0".
    /// </summary>
    public virtual global::UnityEngine.GameObject placement(int distance)
    {
        int currentDistance;
        currentDistance = default(int);
        int countSegment;
        countSegment = default(int);
        {
            int segmentIndex;
            for (segmentIndex = 0; segmentIndex < ((global::System.Array)(this.listDistance)).Length; segmentIndex++)
            {
                if (distance >= currentDistance)
                {
                    // The running total grows segment by segment; the loop stops at the first
                    // total that is at least the distance.
                    currentDistance = (int)(currentDistance + this.listDistance[segmentIndex]);
                    if (currentDistance >= distance)
                    {
                        countSegment = segmentIndex;
                        break;
                    }
                }
            }
        }
        // Lengths of every segment before the chosen one are removed, leaving the distance within
        // that segment.
        if (countSegment >= 1)
        {
            {
                int i;
                for (i = 0; i < countSegment; i++)
                {
                    distance = (int)(distance - this.listDistance[i]);
                }
            }
        }
        // Spawned at a distant position and moved by PutOnPath, so the spawn point never shows.
        global::UnityEngine.GameObject boulle = ((global::UnityEngine.GameObject)(global::UnityEngine.Object.Instantiate(this.ballonFB, new global::UnityEngine.Vector3(((float)(1000)), 0.3f, ((float)(1000))), global::UnityEngine.Quaternion.identity)));
        boulle.transform.parent = this.containerBallon.transform;
        // 100 / length × distance / 100 reduces to distance / length, the 0–1 fraction iTween
        // expects along a path.
        float offsetSegment = 100f / this.listDistance[countSegment] * distance / 100f;
        global::iTween.PutOnPath(boulle, global::iTweenPath.GetPath(RuntimeServices.op_Addition("path", countSegment)), offsetSegment);
        // The height is forced back to 0.3 after PutOnPath, so balloons keep one height whatever
        // the path's y.
        global::UnityEngine.Vector3 ballonPosition = boulle.transform.position;
        ballonPosition.y = 0.3f;
        boulle.transform.position = ballonPosition;
        return boulle;
    }
    
    /// <summary>
    /// Shows the number of unclaimed achievements on a "notification" object found among the
    /// children of btAchievement's parent. When the count is above zero, it activates the object if
    /// needed, writes the count into the GUIText of each child and grandchild, and sends "launch",
    /// which needs no receiver. When the count is zero, it deactivates the object and all its
    /// children. Every child and grandchild of the notification needs a GUIText, or setting its
    /// text throws.
    /// </summary>
    public virtual void updateAchievementNotification()
    {
        int number = this.achievManager.checkUnclaimAchievement();
        global::UnityEngine.Transform tr;
        global::UnityEngine.Transform tr2;
        global::UnityEngine.Transform tr3;
        System.Collections.IEnumerator iterator;
        System.Collections.IEnumerator iterator1;
        {
            // The children of btAchievement's parent include btAchievement itself; only the one
            // named "notification" is acted on.
            System.Collections.IEnumerator iterator2 = UnityRuntimeServices.GetEnumerator(this.btAchievement.transform.parent.gameObject.transform);
            while (iterator2.MoveNext())
            {
                object item = iterator2.Current;
                if (!(item is global::UnityEngine.Transform))
                {
                    item = RuntimeServices.Coerce(item, typeof(global::UnityEngine.Transform));
                }
                tr = ((global::UnityEngine.Transform)(item));
                if (tr.name == "notification")
                {
                    if (number > 0)
                    {
                        // Activation happens only when the object is inactive, but the texts and
                        // "launch" are refreshed on every call with a positive count.
                        if (!tr.gameObject.active)
                        {
                            tr.gameObject.SetActiveRecursively(true);
                            UnityRuntimeServices.Update(iterator2, tr);
                        }
                        iterator = UnityRuntimeServices.GetEnumerator(tr);
                        UnityRuntimeServices.Update(iterator2, tr);
                        while (iterator.MoveNext())
                        {
                            object item1 = iterator.Current;
                            if (!(item1 is global::UnityEngine.Transform))
                            {
                                item1 = RuntimeServices.Coerce(item1, typeof(global::UnityEngine.Transform));
                            }
                            tr2 = ((global::UnityEngine.Transform)(item1));
                            // Adding an empty string turns the count into text, so 3 becomes "3".
                            tr2.GetComponent<UnityEngine.GUIText>().text = RuntimeServices.op_Addition(number, string.Empty);
                            UnityRuntimeServices.Update(iterator, tr2);
                            iterator1 = UnityRuntimeServices.GetEnumerator(tr2);
                            UnityRuntimeServices.Update(iterator, tr2);
                            while (iterator1.MoveNext())
                            {
                                object item2 = iterator1.Current;
                                if (!(item2 is global::UnityEngine.Transform))
                                {
                                    item2 = RuntimeServices.Coerce(item2, typeof(global::UnityEngine.Transform));
                                }
                                tr3 = ((global::UnityEngine.Transform)(item2));
                                tr3.GetComponent<UnityEngine.GUIText>().text = RuntimeServices.op_Addition(number, string.Empty);
                                UnityRuntimeServices.Update(iterator1, tr3);
                            }
                        }
                        tr.gameObject.SendMessage("launch", global::UnityEngine.SendMessageOptions.DontRequireReceiver);
                        UnityRuntimeServices.Update(iterator2, tr);
                    }
                    else
                    {
                        tr.gameObject.SetActiveRecursively(false);
                        UnityRuntimeServices.Update(iterator2, tr);
                    }
                }
            }
        }
    }
}
