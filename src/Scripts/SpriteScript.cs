/*
 * Handles in-game button presses, booster input and the speed changes that follow from the
 * sprite's rotation. buttonAnimation is a coroutine: for most buttons it plays a short scale
 * pulse, then acts on the button by its GameObject name, and the shared inAnimation flag blocks a
 * second press until a branch clears it. boosterControl reads mouse input when accelerometre is
 * true and touch input otherwise, then adds boost to speed or speedXpropulseur, burns fuel and
 * builds heat; on overheat it breaks the plane and booster off as free physics bodies. speedInc
 * and angleMalus change speed and addMore from the z angle, and both do nothing until
 * waitingLaunchTime is true. Popups are shown by setting their x position to 0.5 and hidden by
 * setting it to -10.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class SpriteScript : MonoBehaviour
{
    public virtual IEnumerator buttonAnimation(GameObject ob)
    {
        // A press that arrives while inAnimation is set is dropped completely and never reaches
        // the switch below.
        if (inAnimation) yield break;

        var obScale = new Vector3();
        // These five buttons skip the pulse and act at once, and this block does not set
        // inAnimation for them.
        if (ob.name != ("heartRevive") && ob.name != ("bt_jump") && ob.name != ("btPlus") && ob.name != ("btPlusDiamond") && ob.name != ("bt_pause"))
        {
            // The starting scale is saved because iTween.Stop leaves the object at whatever scale
            // the tween had reached, so it is put back by hand afterwards.
            obScale = ob.transform.localScale;
            inAnimation = true;
            // Pulses to 1.1 times the size and back over 0.1 seconds each way, so scale 2 goes to
            // 2.2 and returns to 2 in the 0.2 seconds waited below.
            iTween.ScaleTo(ob, iTween.Hash((object)"x", ((float)(((float)ob.transform.localScale.x) * 1.1)), (object)"y", ((float)(((float)ob.transform.localScale.y) * 1.1)), (object)"easeType", "linear", (object)"loopType", "pingPong", (object)"time", ((float)0.1f)));
            yield return new WaitForSeconds(((float)0.2f));
            iTween.Stop(ob);
            ob.transform.localScale = obScale;
        }

        switch (ob.name)
        {
            case "bt_pause":
                pauseScreen = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/PAUSE", typeof(GameObject)), Vector3.zero, Quaternion.identity);
                inPause = true;
                onPause = false;
                inAnimation = false;

                // A time scale of zero freezes time-scaled motion, and WaitForSeconds in any
                // running coroutine also stalls until the scale is raised again.
                Time.timeScale = ((float)0);
                break;

            // Revive IN GAME
            case "btYesRevive":
                // Accepting the revive uses up one revive card, and this branch leaves inAnimation
                // set.
                playSound(15);
                reviveAnimation = true;
                popupReviveHere = false;

                Vector3 posRevive;
                posRevive = popupRevive.transform.position;
                // An x of -10 moves the popup out of view, and heartRevive sets it back to 0.5 to
                // show it.
                posRevive.x = ((float)-10);
                popupRevive.transform.position = posRevive;

                reviveUsed = true;
                var nbReviveCard = PlayerPrefs.GetInt("revival");
                // The count is only lowered by one here. heartRevive shows this popup only when
                // the stored count is above zero.
                nbReviveCard--;
                GameObject.Find("unityAnalytics").SendMessage("customEvent", "revive_used");
                PlayerPrefs.SetInt("revival", nbReviveCard);
                StartCoroutine(reDecollage());
                break;

            case "btNoRevive":
                popupReviveHere = false;
                inAnimation = false;

                Vector3 nReviveHide;
                nReviveHide = popupRevive.transform.position;
                nReviveHide.x = ((float)-10);
                popupRevive.transform.position = nReviveHide;

                // After a refusal the player goes to the spin screen if they have spin cards,
                // otherwise to the score board. The two other refusal branches repeat this choice.
                if (nbSpinCard > 0)
                {
                    goToSpin();
                }
                else
                {
                    StartCoroutine(gotoScoreBoard());
                }

                break;

            // Revive OUT GAME
            case "btYesReviveNoHeart":
                playSound(15);
                reviveUsed = true;
                reviveAnimation = true;
                popupReviveHere = false;

                Vector3 posReviveNoHeart;
                posReviveNoHeart = popupReviveNoHeart.transform.position;
                posReviveNoHeart.x = ((float)-10);
                popupReviveNoHeart.transform.position = posReviveNoHeart;
                GameObject.Find("unityAnalytics").SendMessage("customEvent", "revive_quick_buy");
                // The price is passed as a negative amount to setDiamond. heartRevive offers this
                // popup only when the stored diamonds are at least that price.
                setDiamond(-(paramManager.priceReviveInGame));
                StartCoroutine(reDecollage());




                break;

            case "btNoReviveNoHeart":
                popupReviveHere = false;
                inAnimation = false;

                Vector3 nReviveHideNoHeart;
                nReviveHideNoHeart = popupReviveNoHeart.transform.position;
                nReviveHideNoHeart.x = ((float)-10);
                popupReviveNoHeart.transform.position = nReviveHideNoHeart;

                if (nbSpinCard > 0)
                {
                    goToSpin();
                }
                else
                {
                    StartCoroutine(gotoScoreBoard());
                }

                break;


            // Revive IAP
            case "btYesReviveIAP":
                // Only sends the purchase request. The IAP popup stays in view and popupReviveHere
                // is not changed.
                GameObject.Find("IAPmanager").SendMessage("buyItem", "diamond_pack_5");
                inAnimation = false;

                break;

            case "btNoReviveIAP":
                popupReviveHere = false;
                inAnimation = false;

                Vector3 nReviveHideIAP;
                nReviveHideIAP = popupReviveIAP.transform.position;
                nReviveHideIAP.x = ((float)-10);
                popupReviveIAP.transform.position = nReviveHideIAP;

                if (nbSpinCard > 0)
                {
                    goToSpin();
                }
                else
                {
                    StartCoroutine(gotoScoreBoard());
                }


                break;


            // Other stuff...
            case "heartRevive":
                // The heart button is hidden and exactly one of three popups is chosen from the
                // stored revive and diamond counts.
                HEART.GetComponent<GUITexture>().enabled = false;

                // With 3 cards this shows "x3" on the card popup. With 0 cards and diamonds at or
                // above the price it shows the diamond popup, and with fewer diamonds it shows the
                // purchase popup. A negative count matches no branch, so no popup appears.
                if (PlayerPrefs.GetInt("revival") > 0)
                {


                    reviveNb.text = (((string)"x") + ((int)PlayerPrefs.GetInt("revival")));
                    Vector3 posPopupRevive;
                    posPopupRevive = popupRevive.transform.position;
                    posPopupRevive.x = ((float)0.5);
                    popupRevive.transform.position = posPopupRevive;
                }
                else if (PlayerPrefs.GetInt("revival") == 0 && PlayerPrefs.GetInt("diamond") >= paramManager.priceReviveInGame)
                {
                    // The price text puts the number first, so a price of 5 shows "5x".
                    priceRevive.text = (((int)paramManager.priceReviveInGame) + ((string)"x"));
                    Vector3 posPopupReviveNoHeart;
                    posPopupReviveNoHeart = popupReviveNoHeart.transform.position;
                    posPopupReviveNoHeart.x = ((float)0.5);
                    popupReviveNoHeart.transform.position = posPopupReviveNoHeart;
                }
                else if (PlayerPrefs.GetInt("revival") == 0 && PlayerPrefs.GetInt("diamond") < paramManager.priceReviveInGame)
                {
                    Vector3 posPopupReviveIAP;
                    posPopupReviveIAP = popupReviveIAP.transform.position;
                    posPopupReviveIAP.x = ((float)0.5);
                    popupReviveIAP.transform.position = posPopupReviveIAP;
                }

                inAnimation = false;
                break;

            case "btPlus":
                var manager = GameObject.Find("popupManager");
                manager.SendMessage("setPopup", "moremoney_game");
                inAnimation = false;
                break;

            case "btPlusDiamond":
                var managerDiamond = GameObject.Find("popupManager");
                managerDiamond.SendMessage("setPopup", "morediamant_game");
                inAnimation = false;
                break;

            case "bt_jump":
                // The jump effect stays visible for 1.5 seconds of scaled time while bonusLaunch
                // is raised. inAnimation stays set for that whole time.
                FXJump.GetComponent<GUITexture>().enabled = true;

                btJump.GetComponent<GUITexture>().enabled = false;
                bonusLaunch = true;
                yield return new WaitForSeconds(((float)1.5f));
                FXJump.GetComponent<GUITexture>().enabled = false;
                inAnimation = false;
                break;

            default:
                break;
        }
    }

    public virtual void boosterControl()
    {
        // In mouse mode a press counts only if it hits the boost button. Releasing the button
        // anywhere ends the boost.
        if (accelerometre)
        {
            // BOUTON BOOSTER
            if (Input.GetMouseButtonDown(((int)0)) && withBooster && !(fuelQuantity <= ((float)0)) && !useBooster && ((GUIElement)btBoost.GetComponent<GUITexture>()).HitTest(Input.mousePosition))
            {
                // A one-shot booster with no shots left returns from the whole method, so the
                // speed, heat and gauge updates below are also skipped for this call.
                if (isOneshotBooster && statOneshot <= ((int)0)) return;

                if (isOneshotBooster)
                {
                    statOneshot--;
                    // When the last shot is used, the button is dimmed to alpha 0.3 to show it is
                    // spent.
                    if (statOneshot <= ((int)0))
                    {
                        btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
                        var cBtBoost = btBoost.GetComponent<GUITexture>().color;
                        cBtBoost.a = ((float)0.3f);
                        btBoost.GetComponent<GUITexture>().color = cBtBoost;
                    }
                }

                activeMissileFX(true);
                useBooster = true;
                btBoost.GetComponent<GUITexture>().texture = btBoostPressed;
            }

            if (Input.GetMouseButtonUp(((int)0)) && withBooster)
            {
                // A one-shot booster's effect is not turned off here, because the one-shot branch
                // further down turns it off itself after one boost step.
                if (!isOneshotBooster) activeMissileFX(false);
                useBooster = false;
                btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
            }
        }
        else
        {
            if (Input.touchCount > ((int)0))
            {
                var i = ((int)0);
                // Every touch is checked. A new touch only counts if it lands on the button, but
                // any touch that ends releases the boost, even one elsewhere on screen.
                while (i < Input.touchCount)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {

                        if (((GUIElement)btBoost.GetComponent<GUITexture>()).HitTest(Input.GetTouch(i).position) && withBooster && !(fuelQuantity <= ((float)0)) && !useBooster)
                        {
                            if (isOneshotBooster && statOneshot <= ((int)0)) return;

                            if (isOneshotBooster)
                            {
                                statOneshot--;
                                if (statOneshot <= ((int)0))
                                {
                                    btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
                                    var cBtBoost = btBoost.GetComponent<GUITexture>().color;
                                    cBtBoost.a = ((float)0.3f);
                                    btBoost.GetComponent<GUITexture>().color = cBtBoost;
                                }
                            }

                            activeMissileFX(true);
                            useBooster = true;
                            btBoost.GetComponent<GUITexture>().texture = btBoostPressed;
                        }
                    }
                    else if (Input.GetTouch(i).phase == TouchPhase.Ended && withBooster)
                    {
                        if (!isOneshotBooster) activeMissileFX(false);
                        useBooster = false;
                        btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
                    }
                    i++;
                }
            }
        }


        if (!isOneshotBooster)
        {
            // ACTIVATION BOOSTER
            if (useBooster)
            {
                // The propulseur fly type builds up speedXpropulseur instead of speed. Each is
                // capped separately at maxSpeed.
                if (flyType != ("propulseur"))
                {

                    speed += boosterPower;
                    if (onPreGround)
                    {
                        // Near the ground the nose tilts by speed/40 degrees and the constant
                        // force's y is set to speed/20. At speed 40 that is one degree more and a
                        // force of 2.
                        var zRot = transform.eulerAngles.z + speed / ((int)40);
                        var val = transform.eulerAngles;
                        val.z = zRot;
                        transform.eulerAngles = val;

                        var propulseurInc = speed / ((int)20);
                        var val2 = GetComponent<ConstantForce>().relativeForce;
                        val2.y = propulseurInc;
                        GetComponent<ConstantForce>().relativeForce = val2;
                    }
                    if (!(speed <= maxSpeed)) speed = maxSpeed;
                    fuelQuantity -= fuelComsuption;

                    // When fuel drops below zero it is clamped to 0 and boosting stops. The heat
                    // below is still added on this step.
                    if (!(fuelQuantity >= ((float)0)))
                    {
                        fuelQuantity = ((float)0);
                        activeMissileFX(false);
                        useBooster = false;
                    }
                }
                else
                {
                    speedXpropulseur += boosterPower;
                    if (onPreGround)
                    {
                        var zRot = transform.eulerAngles.z + speedXpropulseur / ((int)40);
                        var val = transform.eulerAngles;
                        val.z = zRot;
                        transform.eulerAngles = val;

                        var propulseurInc = speedXpropulseur / ((int)20);
                        var val2 = GetComponent<ConstantForce>().relativeForce;
                        val2.y = propulseurInc;
                        GetComponent<ConstantForce>().relativeForce = val2;
                    }
                    if (!(speedXpropulseur <= maxSpeed)) speedXpropulseur = maxSpeed;
                    fuelQuantity -= fuelComsuption;

                    if (!(fuelQuantity >= ((float)0)))
                    {
                        fuelQuantity = ((float)0);
                        activeMissileFX(false);
                        useBooster = false;
                    }
                }
                setFuel();
                boosterHeat += heatPower;
                // Overheat happens once heat reaches maxHeat + 45. With a maxHeat of 55, a heat of
                // 100 triggers it.
                if (!(boosterHeat < maxHeat + 45))
                {
                    // Speed is halved before it is used for the spin torques below, so both bodies
                    // spin at four times the halved speed.
                    speed = speed / ((int)2);
                    chocAerien();

                    fxExplode(new Vector3(((float)-0.78f), ((float)-0.78f), ((float)-0.45f)), blocUI.transform, ((int)1));
                    fxExplode(new Vector3(((float)0), ((float)0), ((float)-0.1f)), transform, ((int)1));

                    // Destroying blocHeat makes the heat gauge update at the end of this method
                    // skip from now on.
                    Destroy(blocHeat);
                    // With withBooster false, later button presses and releases are ignored for
                    // good.
                    withBooster = false;
                    flyType = ("nothing");
                    oldFlyType = ("nothing");
                    plane.transform.parent = null;
                    plane.AddComponent(typeof(Rigidbody));
                    plane.GetComponent<Rigidbody>().isKinematic = false;
                    // The plane is pushed sideways by a random force between -1000 and 1000.
                    plane.GetComponent<Rigidbody>().AddForce(Vector3.right * UnityEngine.Random.Range(((int)-1000), ((int)1000)));
                    plane.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * (speed * ((int)4)), ForceMode.Impulse);

                    boosterObject.transform.parent = null;
                    boosterObject.AddComponent(typeof(Rigidbody));

                    fuelQuantity = ((int)0);
                    var valTitre1 = ((int)0);
                    var val = jaugeBooster.transform.localScale;
                    val.x = valTitre1;
                    jaugeBooster.transform.localScale = val;

                    boosterObject.GetComponent<Rigidbody>().isKinematic = false;
                    boosterObject.GetComponent<Rigidbody>().AddForce(-Vector3.right * ((int)20), ForceMode.Impulse);
                    boosterObject.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * (speed * ((int)4)), ForceMode.Impulse);

                    // Moving the boost button to y 100 takes it off the screen.
                    var btPos = ((int)100);
                    var val3 = btBoost.transform.position;
                    val3.y = btPos;
                    btBoost.transform.position = val3;


                    useBooster = false;

                }
            }
            else
            {
                // While the booster is not in use, heat drops by half of heatPower each call. It
                // can dip just below zero once and is then reset to 0 on the next call.
                if (!(boosterHeat <= ((int)0))) boosterHeat -= heatPower / ((int)2);
                else boosterHeat = ((int)0);
            }
        }
        else
        {
            // A one-shot press adds a single boost step and then releases at once, so each shot is
            // one burst with no fuel or heat cost.
            if (useBooster)
            {
                if (flyType != ("propulseur"))
                {
                    speed += boosterPower;
                    if (!(speed <= maxSpeed)) speed = maxSpeed;
                }
                else
                {
                    speedXpropulseur += boosterPower;
                    if (!(speedXpropulseur <= maxSpeed)) speedXpropulseur = maxSpeed;
                }
                activeMissileFX(false);
                useBooster = false;
            }
        }

        // Above maxSpeed, once waitingLaunchTime is set, speed is braked at three times the
        // constant rate.
        if (!(speed <= maxSpeed) && waitingLaunchTime)
        {
            speed -= freinageConstant * ((int)3);
        }

        if ((blocHeat != null))
        {
            // Blue falls as 1 - heat/100 and green is 0.3 lower. At heat 50 blue is 0.5 and green
            // is 0.2.
            var heatGreen = ((float)((float)1) - boosterHeat / ((int)100));
            var val = materialFondHeat.GetComponent<Renderer>().material.color;
            val.b = heatGreen;
            materialFondHeat.GetComponent<Renderer>().material.color = val;

            heatGreen = ((float)(heatGreen - 0.3f));
            var val2 = materialFondHeat.GetComponent<Renderer>().material.color;
            val2.g = heatGreen;
            materialFondHeat.GetComponent<Renderer>().material.color = val2;

            // The needle angle is -(heat × 2.2 - 45), so heat 0 points it at 45 degrees and heat
            // 50 at -65 degrees.
            var heatAntenna = -(boosterHeat * ((float)2.2f) - ((int)45));
            var val3 = aiguilleHeat.transform.eulerAngles;
            val3.z = heatAntenna;
            aiguilleHeat.transform.eulerAngles = val3;


        }
    }

    /// <summary>
    /// Only runs in the air and away from the ground. Angles above 180 raise speed while it is
    /// below maxSpeed, and angles at or below 180 lower it while it is above 2. Neither happens
    /// while boosting.
    /// </summary>
    public virtual void speedInc()
    {
        var speedInc = new float();
        if (!waitingLaunchTime) return;

        // BOUGER VERTICALEMENT

        if (!(transform.eulerAngles.z <= ((int)180)) && !onGround && !onPreGround)
        {
            if (!(speed >= maxSpeed) && !useBooster)
            {
                // Above 180 the gain grows with the distance from the nearer of 180 or 360. At 200
                // the raw gain is 20 × 0.01 = 0.2, and at 300 it is 60 × 0.01 = 0.6, before
                // dividing by accelerationVertical.
                if (!(transform.eulerAngles.z >= ((int)270))) speedInc = Mathf.Abs(transform.eulerAngles.z - ((int)180)) * ((float)0.01f);
                else if (!(transform.eulerAngles.z < ((int)270))) speedInc = Mathf.Abs(((int)360) - transform.eulerAngles.z) * ((float)0.01f);
                speed += speedInc / accelerationVertical;
            }
        }
        else if (!(transform.eulerAngles.z > ((int)180)) && !onGround && !onPreGround)
        {
            if (!(speed <= ((int)2)) && !useBooster)
            {
                // Below 90 the loss is z × 0.015, so 45 gives 0.675. From 90 to 180 it is (180 -
                // z) × 0.03, so 135 gives 1.35. Both are divided by freinageVertical.
                if (!(transform.eulerAngles.z >= ((int)90))) speedInc = transform.eulerAngles.z * ((float)0.015f);
                else if (!(transform.eulerAngles.z < ((int)90))) speedInc = (((int)180) - transform.eulerAngles.z) * ((float)0.03f);
                speed -= speedInc / freinageVertical;
            }
        }
    }

    public virtual void angleMalus()
    {
        if (!waitingLaunchTime) return;
        // A constant drag is taken off on every call, whatever the angle.
        speed -= freinageConstant;
        // By C# precedence the condition reads: (speed below 8 and z above 0) or (z between 50 and
        // 170) or (z between 220 and 270), with all bounds exclusive.
        if (!(speed >= ((int)8)) && transform.eulerAngles.z > ((int)0) || (!(transform.eulerAngles.z <= ((int)50)) && transform.eulerAngles.z < ((int)170) || !(transform.eulerAngles.z <= ((int)220)) && !(transform.eulerAngles.z >= ((int)270))))
        {
            // Each matching call lowers addMore by 0.2 × (z/800 + 1). At z 100 that is 0.225.
            // addMore never goes below -20.
            addMore += -(((float)0.2f) * (transform.eulerAngles.z / ((int)800) + ((int)1)));
            if (!(addMore >= ((int)-20))) addMore = ((int)-20);
        }
        else if (!(addMore >= ((int)0))) addMore += ((float)0.2f);
        else addMore = ((int)0);

        // Above speed 8, angles strictly between 90 and 180 add a small extra drag of 0.01 ×
        // (z/1000 + 1), which is about 0.0112 at z 120.
        if (!(speed <= ((int)8)))
        {
            if (!(transform.eulerAngles.z <= ((int)90)))
            {
                if (!(transform.eulerAngles.z >= ((int)180))) speed -= ((float)0.01f) * (transform.eulerAngles.z / ((int)1000) + ((int)1));
            }
        }
    }

    /// <summary>
    /// Opens the same money popup as the btPlus button, but does not touch inAnimation.
    /// </summary>
    public virtual void goToRealMoney()
    {
        var manager = GameObject.Find("popupManager");
        manager.SendMessage("setPopup", "moremoney_game");
    }
}
