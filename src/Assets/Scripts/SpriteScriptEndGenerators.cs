/*
 * Runs the SpriteScript coroutines for in-game UI button presses, revive popups, trigger hits on
 * ramps, pickups and creatures, the death sequence and the destruction ending. Each generator
 * keeps its SpriteScript and gives it to a new enumerator whose MoveNext switches on _state: the
 * first call runs the default case, a yielded WaitForSeconds parks the machine on a numbered case
 * that the next call resumes, and state 1 ends it. The coroutines share state only through
 * SpriteScript fields and PlayerPrefs. The death sequence sets dead and shows the heart, the
 * button handler reads the revival and diamond counts to pick a popup, the jump button sets
 * bonusLaunch for the ramp exit to use, and the destruction ending sets deathType to "end", which
 * stops the death sequence from offering a revive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class SpriteScript : MonoBehaviour
{
   internal sealed partial class al : GenericGenerator<WaitForSeconds>
   {
      internal sealed partial class am : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
      {
         /// <summary>
         /// Handles one press on the button vj, with vk holding the game state. A press is dropped
         /// when vk.inAnimation is already set. Buttons other than the five named ones first pulse
         /// to 110% of their scale and back, and 0.2 s later case 2 restores the scale saved in uo
         /// before the press is dispatched by name. The five named buttons skip the pulse and
         /// dispatch at once. A name that matches no branch leaves everything unchanged and ends
         /// the coroutine.
         /// </summary>
         public override bool MoveNext()
         {
            switch (_state)
            {
               case 1:
                  // State 1 means finished, so any later call does nothing.
                  return false;
               case 2:
                  // The ping-pong tween is stopped before the scale is restored, because a tween
                  // that is still running would overwrite the restored scale on its next update.
                  iTween.Stop(vj);
                  vj.transform.localScale = uo;
                  break;
               case 3:
                  // Reached 1.5 s after bt_jump: this hides the jump effect and clears inAnimation
                  // so the next press is accepted.
                  vk.FXJump.GetComponent<GUITexture>().enabled = false;
                  vk.inAnimation = false;
                  YieldDefault(1);
                  return false;
               default:
                  // A press that arrives while inAnimation is set is ignored: the coroutine ends
                  // here and nothing below runs.
                  if (vk.inAnimation)
                  {
                     return false;
                  }
                  // uo is filled only for pulsed buttons; the other buttons leave it at zero and
                  // case 2 never reads it for them.
                  uo = default(Vector3);
                  if (vj.name != "heartRevive" &&
                      vj.name != "bt_jump" &&
                      vj.name != "btPlus" &&
                      vj.name != "btPlusDiamond" &&
                      vj.name != "bt_pause")
                  {
                     uo = vj.transform.localScale;
                     vk.inAnimation = true;
                     // Scales x and y by 1.1 with a 0.1 s ping-pong, so a 2×2 scale swings to
                     // 2.2×2.2 and back, and the 0.2 s wait below covers one full out-and-back
                     // cycle.
                     iTween.ScaleTo(vj, iTween.Hash("x", (vj.transform.localScale.x * 1.1f), "y",
                        (vj.transform.localScale.y * 1.1f), "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
                     return Yield(2, new WaitForSeconds(0.2f));
                  }
                  break;
            }

            up = vj.name;
            if (up == "bt_pause")
            {
               // Spawns the PAUSE prefab and sets Time.timeScale to 0, which freezes physics and
               // scaled-time waits until something sets the scale again.
               vk.pauseScreen =
                  UnityEngine.Object.Instantiate((GameObject) Resources.Load("Prefabs/UI/PAUSE", typeof(GameObject)),
                     Vector3.zero, Quaternion.identity);
               vk.inPause = true;
               vk.onPause = false;
               vk.inAnimation = false;
               Time.timeScale = 0f;
            }
            else if (up == "btYesRevive")
            {
               // Revive with a stored heart. The popup moves to x = -10, away from the x = 0.5 it
               // is shown at. reviveUsed is set so the death sequence offers no second revive, one
               // stored revive is used up, and reDecollage starts.
               vk.playSound(15);
               vk.reviveAnimation = true;
               vk.popupReviveHere = false;
               // The position is copied, changed and written back because Transform.position
               // returns a struct copy, so setting x on it directly would not move the object.
               ut = -10;
               uu = vk.popupRevive.transform.position;
               uu.x = ut;
               vk.popupRevive.transform.position = uu;
               vk.reviveUsed = true;
               // Lowers the stored revive count by one, so 3 becomes 2. The analytics event is
               // sent before the new value is saved.
               uq = PlayerPrefs.GetInt("revival");
               uq--;
               GameObject.Find("unityAnalytics").SendMessage("customEvent",
                  (object) "revive_used");
               PlayerPrefs.SetInt("revival", uq);
               vk.StartCoroutine(vk.reDecollage());
            }
            else if (up == "btNoRevive")
            {
               // Declining hides the popup and goes to the spin screen when nbSpinCard is above
               // zero (albatross and card hits raise it), otherwise to the scoreboard.
               vk.popupReviveHere = false;
               vk.inAnimation = false;
               uv = -10;
               uw = vk.popupRevive.transform.position;
               uw.x = uv;
               vk.popupRevive.transform.position = uw;
               if (vk.nbSpinCard > 0)
                  vk.goToSpin();
               else
                  vk.StartCoroutine(vk.gotoScoreBoard());
            }
            else if (up == "btYesReviveNoHeart")
            {
               // Revive paid with diamonds. The flow is the same as btYesRevive, but setDiamond is
               // given minus priceReviveInGame instead of using a stored revive.
               vk.playSound(15);
               vk.reviveUsed = true;
               vk.reviveAnimation = true;
               vk.popupReviveHere = false;
               ux = -10;
               uy = vk.popupReviveNoHeart.transform.position;
               uy.x = ux;
               vk.popupReviveNoHeart.transform.position = uy;
               GameObject.Find("unityAnalytics").SendMessage("customEvent",
                  (object) "revive_quick_buy");
               vk.setDiamond(-vk.paramManager.priceReviveInGame);
               vk.StartCoroutine(vk.reDecollage());
            }
            else if (up == "btNoReviveNoHeart")
            {
               // Declines popupReviveNoHeart by the same spin-or-scoreboard route as btNoRevive.
               vk.popupReviveHere = false;
               vk.inAnimation = false;
               uz = -10;
               va = vk.popupReviveNoHeart.transform.position;
               va.x = uz;
               vk.popupReviveNoHeart.transform.position = va;
               if (vk.nbSpinCard > 0)
                  vk.goToSpin();
               else
                  vk.StartCoroutine(vk.gotoScoreBoard());
            }
            else if (up == "btYesReviveIAP")
            {
               // Sends the diamond_pack_5 purchase to the IAPmanager object. The popup stays where
               // it is, so the player can decline after the request.
               GameObject.Find("IAPmanager").SendMessage("buyItem",
                  (object) "diamond_pack_5");
               vk.inAnimation = false;
            }
            else if (up == "btNoReviveIAP")
            {
               // Declines the purchase popup by the same spin-or-scoreboard route.
               vk.popupReviveHere = false;
               vk.inAnimation = false;
               vb = -10;
               vc = vk.popupReviveIAP.transform.position;
               vc.x = vb;
               vk.popupReviveIAP.transform.position = vc;
               if (vk.nbSpinCard > 0)
                  vk.goToSpin();
               else
                  vk.StartCoroutine(vk.gotoScoreBoard());
            }
            else if (up == "heartRevive")
            {
               // Tapping the heart hides it and shows one of three popups: popupRevive when
               // revives are stored, popupReviveNoHeart when none are stored but the diamonds
               // cover the price, and popupReviveIAP when none are stored and the diamonds fall
               // short.
               vk.HEART.GetComponent<GUITexture>().enabled = false;
               if (PlayerPrefs.GetInt("revival") > 0)
               {
                  // op_Addition concatenates here, so "x" and 2 give the label "x2".
                  vk.reviveNb.text =
                     RuntimeServices.op_Addition("x", PlayerPrefs.GetInt("revival"));
                  vd = 0.5f;
                  ve = vk.popupRevive.transform.position;
                  ve.x = vd;
                  vk.popupRevive.transform.position = ve;
               }
               else
               {
                  if (PlayerPrefs.GetInt("revival") == 0 &&
                      PlayerPrefs.GetInt("diamond") >= vk.paramManager.priceReviveInGame)
                  {
                     // The label is the price followed by "x", so a price of 5 shows "5x".
                     vk.priceRevive.text =
                        RuntimeServices.op_Addition(vk.paramManager.priceReviveInGame, "x");
                     vf = 0.5f;
                     vg = vk.popupReviveNoHeart.transform.position;
                     vg.x = vf;
                     vk.popupReviveNoHeart.transform.position = vg;
                  }
                  else
                  {
                     if (PlayerPrefs.GetInt("revival") == 0 &&
                         PlayerPrefs.GetInt("diamond") < vk.paramManager.priceReviveInGame)
                     {
                        vh = 0.5f;
                        vi = vk.popupReviveIAP.transform.position;
                        vi.x = vh;
                        vk.popupReviveIAP.transform.position = vi;
                     }
                  }
               }

               // heartRevive skips the pulse, so this press never set inAnimation. Clearing it
               // here releases input that an earlier handler left blocked.
               vk.inAnimation = false;
            }
            else if (up == "btPlus")
            {
               // Opens the in-game coins popup by sending setPopup to popupManager by message
               // name.
               ur = GameObject.Find("popupManager");
               ur.SendMessage("setPopup", (object) "moremoney_game");
               vk.inAnimation = false;
            }
            else if (up == "btPlusDiamond")
            {
               us = GameObject.Find("popupManager");
               us.SendMessage("setPopup", (object) "morediamant_game");
               vk.inAnimation = false;
            }
            else if (up == "bt_jump")
            {
               // Shows the jump effect, hides the button and sets bonusLaunch. The endRampe branch
               // of the trigger handler reads bonusLaunch for a stronger launch and then clears
               // it. The coroutine resumes at case 3 after 1.5 s.
               vk.FXJump.GetComponent<GUITexture>().enabled = true;
               vk.btJump.GetComponent<GUITexture>().enabled = false;
               vk.bonusLaunch = true;
               return Yield(3, new WaitForSeconds(1.5f));
            }

            // Every branch except bt_jump ends here, and state 1 makes later MoveNext calls return
            // false.
            YieldDefault(1);
            return false;
         }
      }
   }

   /// <summary>
   /// Generator for the destruction ending. Each GetEnumerator call builds a new ao, so each
   /// started coroutine runs its own sequence from the beginning.
   /// </summary>
   [Serializable]
   internal sealed class an : GenericGenerator<WaitForSeconds>
   {
      internal SpriteScript owner;

      public an(SpriteScript self_)
      {
         owner = self_;
      }

      public override IEnumerator<WaitForSeconds> GetEnumerator()
      {
         return new an.ao(owner);
      }

      [Serializable]
      internal sealed class ao : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
      {
         internal Transform child;
         internal System.Collections.IEnumerator childEnumerator;
         internal SpriteScript owner;

         public ao(SpriteScript self_)
         {
            owner = self_;
         }

         /// <summary>
         /// When the endDestruction pref is 0, this waits 1.5 s and then plays the destruction
         /// ending. For any other value the coroutine ends without doing anything.
         /// </summary>
         public override bool MoveNext()
         {
            switch (_state)
            {
               case 1:
                  return false;
               case 2:
                  break;
               default:
                  if (PlayerPrefs.GetInt("endDestruction") == 0)
                  {
                     return Yield(2, new WaitForSeconds(1.5f));
                  }

                  YieldDefault(1);
                  return false;
            }

            // The death sequence checks for deathType "end" and then goes straight to the spin
            // screen or scoreboard without offering the revive heart.
            owner.deathType = "end";
            // Walks the direct children of owner's transform and deactivates each one named
            // SpritePivot, together with its descendants.
            childEnumerator = UnityRuntimeServices.GetEnumerator(owner.transform);
            while (childEnumerator.MoveNext())
            {
               child = (Transform) RuntimeServices.Coerce(childEnumerator.Current, typeof(Transform));
               if (child.name == "SpritePivot")
               {
                  child.gameObject.SetActiveRecursively(false);
                  UnityRuntimeServices.Update(childEnumerator, child);
               }
            }

            // Reports the ending to the unityAnalytics object, then shows the destruction end
            // screen and starts die().
            GameObject.Find("unityAnalytics").SendMessage("customEvent",
               (object) "ending_3_unlocked");
            owner.showEndGame("destruction");
            owner.StartCoroutine(owner.die());
            YieldDefault(1);
            return false;
         }
      }
   }

   /// <summary>
   /// Generator for one trigger contact. It stores the Collider that was hit along with owner and
   /// passes both to each new au.
   /// </summary>
   [Serializable]
   internal sealed class at : GenericGenerator<WaitForSeconds>
   {
      internal Collider collider;

      internal SpriteScript owner;

      public at(Collider col, SpriteScript self_)
      {
         collider = col;
         owner = self_;
      }

      public override IEnumerator<WaitForSeconds> GetEnumerator()
      {
         return new at.au(collider, owner);
      }

      [Serializable]
      internal sealed class au : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
      {
         /// <summary>
         /// These are fields and not locals so their values survive from one MoveNext call to the
         /// next across yields.
         /// </summary>
         internal float costumeBonus;
         internal float launchForce;

         internal float aspectRatio;

         internal int coinIndex;

         internal GameObject balloonObject;

         internal GameObject mammothObject;

         internal GameObject diamondAlbatrossObject;

         internal GameObject albatrossObject;

         internal float boostAlpha;

         internal Color boostColor;

         internal Collider collider;

         internal SpriteScript owner;

         public au(Collider col, SpriteScript self_)
         {
            collider = col;
            owner = self_;
         }

         /// <summary>
         /// Reacts to a trigger according to collider.name. endRampe launches the sprite and
         /// continues in cases 2 and 3. The two albatross hits continue in cases 4 and 5, half a
         /// second later. The other names act at once, and a name that matches no branch changes
         /// nothing.
         /// </summary>
         public override bool MoveNext()
         {
            switch (_state)
            {
               case 1:
                  return false;
               case 2:
                  // Case 2 runs 0.2 s after the launch impulse. It switches to flight, sends
                  // isFlying to the camera and decor, and moves blocUI in with a bounce.
                  if (owner.withSlider)
                     owner.StartCoroutine(owner.dropSlider(owner.speed / 2));
                  owner.slidingFX.slidingRampe(false);
                  owner.fly = true;
                  Camera.main.BroadcastMessage("isFlying", true);
                  owner.decor.BroadcastMessage("isFlying", true);
                  // The blocUI target x depends on the camera aspect: above 1.6 (16:9 is 1.78)
                  // gives -4.64, 1.5 to 1.6 (3:2) gives -3.64, and below 1.5 (4:3 is 1.33) gives
                  // -3.
                  aspectRatio = Camera.main.aspect;
                  if (aspectRatio >= 1.5f)
                  {
                     if (aspectRatio > 1.6f)
                     {
                        iTween.MoveTo(owner.blocUI, iTween.Hash("x", -4.64f, "time", 0.5f, "islocal", true,
                           "EaseType", "easeOutBounce"));
                     }
                     else
                     {
                        iTween.MoveTo(owner.blocUI, iTween.Hash("x", -3.64f, "time", 0.5f, "islocal", true,
                           "EaseType", "easeOutBounce"));
                     }
                  }
                  else
                  {
                     iTween.MoveTo(owner.blocUI,
                        iTween.Hash("x", -3, "time", 0.5f, "islocal", true, "EaseType", "easeOutBounce"));
                  }

                  owner.btJump.GetComponent<GUITexture>().enabled = false;
                  // Without accelerometer control, the pause button's parent moves to y 0.506, and
                  // case 3 turns the joystick on one second later.
                  if (!owner.accelerometre)
                  {
                     iTween.MoveTo(owner.btPause.transform.parent.gameObject, iTween.Hash("y",
                        0.506f, "easeType", "linear", "time", 0.2f));
                  }

                  return Yield(3, new WaitForSeconds(1f));
               case 3:
                  if (!owner.accelerometre)
                     owner.obJoystick.SetActive(true);
                  // With a booster, the boost button gets its unpressed texture, and its position
                  // is cached in btBoostPos before noMalusOnLaunch starts.
                  if (owner.withBooster)
                     owner.btBoost.GetComponent<GUITexture>().texture = owner.btBoostUnpressed;
                  owner.btBoostPos = owner.btBoost.transform.position;
                  owner.StartCoroutine(owner.noMalusOnLaunch());
                  break;
               case 4:
                  // Cases 4 and 5 play the sound half a second after an albatross hit. Case 5 also
                  // pays killAlbatros on top of the 10 diamonds from the diamond albatross.
                  owner.playSound(9);
                  break;
               case 5:
                  owner.StartCoroutine(owner.MoneyIncrementationPack(
                     owner.paramManager.killAlbatros, owner.transform.position, true));
                  owner.playSound(9);
                  break;
               default:
                  // After death any further trigger is ignored. This returns without setting a
                  // state.
                  if (owner.dead)
                  {
                     return false;
                  }

                  if (collider.name == "endRampe")
                  {
                     // A troll or super costume adds 0.1 to the launch multiplier.
                     costumeBonus = 0f;
                     if (owner.costumeTroll ||
                         owner.costumeSuper)
                     {
                        costumeBonus = 0.1f;
                     }

                     owner.onRampe = false;
                     owner.startTimeInFly = Time.time;
                     launchForce = default(float);
                     // A jump pressed on the ramp (bonusLaunch) scales speed by statRebond and
                     // multiplies it by launchPower, and the bonus is then spent. Without it,
                     // sliderPower drives both factors.
                     if (owner.bonusLaunch)
                     {
                        owner.playSound(6);
                        owner.slideVirtualSpeed =
                           owner.slideVirtualSpeed * (1 + ((owner.statRebond / 10 / 3) + costumeBonus));
                        launchForce = owner.slideVirtualSpeed * owner.launchPower;
                        owner.bonusLaunch = false;
                     }
                     else
                     {
                        if (owner.statRebond >= 1)
                        {
                           // With sliderPower 3, a costume bonus of 0.1 and slideVirtualSpeed 20,
                           // the new speed is 20 × (1 + 0.1 + 0.1) = 24 and the force is 24 × 3 =
                           // 72.
                           owner.slideVirtualSpeed =
                              owner.slideVirtualSpeed * (1f + ((owner.sliderPower / 10f / 3f) + costumeBonus));
                        }
                        else
                        {
                           // With statRebond below 1 the slider term is sliderPower / 4, so
                           // sliderPower 2 gives a factor of 1.5 before the costume bonus.
                           owner.slideVirtualSpeed =
                              owner.slideVirtualSpeed * (1f + ((owner.sliderPower / 4f) + costumeBonus));
                        }

                        launchForce = owner.slideVirtualSpeed * owner.sliderPower;
                     }

                     // The boosted speed becomes owner.speed and is applied as a single impulse
                     // along the body's local right axis.
                     owner.speed = owner.slideVirtualSpeed;
                     owner.GetComponent<Rigidbody>().AddRelativeForce(
                        Vector3.right * launchForce, ForceMode.Impulse);
                     return Yield(2, new WaitForSeconds(0.2f));
                  }

                  // A jumper shows the jump button only when statRebond is above 0 and no bonus
                  // jump is pending. When bonusLaunch is already set, a jumper hit matches none of
                  // the later names and does nothing.
                  if (collider.name == "jumper"
                      && !owner.bonusLaunch)
                  {
                     if (owner.statRebond > 0)
                        owner.btJump.GetComponent<GUITexture>().enabled = true;
                  }
                  else if (collider.name == "bidon")
                  {
                     // Adds fuelAddedPerBidon to the fuel with a cap of 100, so 80 + 30 is set to
                     // 100 and 50 + 30 becomes 80. Nothing is added when the tank is full or a
                     // one-shot booster is in use. The sound, missions, challenge and the removal
                     // of the canister happen in every case.
                     if (owner.fuelQuantity < 100 && !owner.isOneshotBooster)
                     {
                        if (owner.fuelAddedPerBidon + owner.fuelQuantity > 100 &&
                            !owner.isOneshotBooster)
                        {
                           owner.fuelQuantity = 100;
                        }
                        else if (owner.fuelAddedPerBidon + owner.fuelQuantity < 100 &&
                                 !owner.isOneshotBooster)
                        {
                           owner.fuelQuantity = owner.fuelQuantity + owner.fuelAddedPerBidon;
                        }
                        else if (owner.fuelQuantity <= 0 && !owner.isOneshotBooster)
                        {
                           owner.fuelQuantity = owner.fuelQuantity + owner.fuelAddedPerBidon;
                           owner.btBoost.GetComponent<GUITexture>().texture =
                              owner.btBoostUnpressed;
                           // After the tank was empty, the boost button gets its unpressed texture
                           // back at half alpha.
                           boostAlpha = 0.5f;
                           boostColor = owner.btBoost.GetComponent<GUITexture>().color;
                           boostColor.a = boostAlpha;
                           owner.btBoost.GetComponent<GUITexture>().color = boostColor;
                        }
                     }

                     if (!owner.isOneshotBooster)
                        owner.setFuel();
                     owner.playSound(8);
                     owner.achievManager.setMissionProgress("mission_bidon_1");
                     owner.achievManager.setMissionProgress("mission_bidon_2");
                     owner.achievManager.setMissionProgress("mission_bidon_3");
                     owner.missionSystemScript.updateChallenge((UnityScript.Lang.Array) new object[] { "fuel", 0 });
                     UnityEngine.Object.Destroy(collider.gameObject);
                  }
                  else if (collider.name == "coin")
                  {
                     // With doubleGold, one coin pays twice and also counts the coin missions and
                     // the challenge twice.
                     if (owner.doubleGold)
                     {
                        coinIndex = 0;
                        while (coinIndex < 2)
                        {
                           owner.MoneyIncrementation(1, owner.transform.position, true);
                           owner.achievManager.setMissionProgress("mission_piece_1");
                           owner.achievManager.setMissionProgress("mission_piece_2");
                           owner.achievManager.setMissionProgress("mission_piece_3");
                           owner.missionSystemScript.updateChallenge((UnityScript.Lang.Array) new object[] { "coins", 0 });
                           coinIndex++;
                        }
                     }
                     else
                     {
                        owner.MoneyIncrementation(1, owner.transform.position, true);
                        owner.achievManager.setMissionProgress("mission_piece_1");
                        owner.achievManager.setMissionProgress("mission_piece_2");
                        owner.achievManager.setMissionProgress("mission_piece_3");
                        owner.missionSystemScript.updateChallenge((UnityScript.Lang.Array) new object[] { "coins", 0 });
                     }

                     UnityEngine.Object.Destroy(collider.gameObject);
                  }
                  else if (collider.name == "snowman")
                  {
                     // Rotation is frozen on Z in either case. Above speed 15 the snowman is
                     // destroyed and speed drops by a third, so 30 becomes 20. At 15 or below the
                     // sprite stops.
                     owner.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ;
                     if (owner.speed > 15)
                     {
                        collider.gameObject.transform.parent.gameObject.name = "deadSnowman";
                        collider.gameObject.transform.parent.gameObject.SendMessage("die");
                        owner.speed = owner.speed - (owner.speed / 3);
                        owner.setArDestruction(owner.groundElement.idObstacle);
                        owner.groundElement.setDestruct();
                        owner.missionSystemScript.updateChallenge((UnityScript.Lang.Array) new object[] { "destruction1", 0 });
                        owner.StartCoroutine(owner.achievManager.setAchievement("destruction1"));
                     }
                     else
                     {
                        owner.speed = 0;
                     }
                  }
                  else if (collider.name == "colliderMammouth")
                  {
                     // Destroying this collider and the colliderBallon collider keeps either of
                     // them from triggering again.
                     owner.fxExplode(new Vector3(0, 0, -0.1f), owner.transform, 1);
                     owner.chocAerien();
                     UnityEngine.Object.Destroy(collider);
                     balloonObject = GameObject.Find("colliderBallon");
                     if (balloonObject)
                        UnityEngine.Object.Destroy(balloonObject.GetComponent<Collider>());
                  }
                  else if (collider.name == "colliderBallon")
                  {
                     // A balloon hit sends changeAnimation and fallDown to the parent and removes
                     // both colliders. It pays killMammouthWithBonus when mammouthCash is set,
                     // otherwise killMammouth.
                     owner.fxExplodePaf(new Vector3(0, 0, -0.1f), owner.transform);
                     owner.missionSystemScript.updateChallenge((UnityScript.Lang.Array) new object[] { "mammuth", 0 });
                     owner.achievManager.setMissionProgress("mission_mammouth_1");
                     owner.achievManager.setMissionProgress("mission_mammouth_2");
                     owner.achievManager.setMissionProgress("mission_mammouth_3");
                     collider.gameObject.transform.parent.gameObject.BroadcastMessage("changeAnimation");
                     collider.gameObject.transform.parent.gameObject.BroadcastMessage("fallDown");
                     UnityEngine.Object.Destroy(collider);
                     mammothObject = GameObject.Find("colliderMammouth");
                     if (mammothObject)
                        UnityEngine.Object.Destroy(mammothObject.GetComponent<Collider>());
                     if (owner.mammouthCash)
                     {
                        owner.StartCoroutine(owner.MoneyIncrementationPack(
                           owner.paramManager.killMammouthWithBonus, owner.transform.position, true));
                     }
                     else
                     {
                        owner.StartCoroutine(owner.MoneyIncrementationPack(
                           owner.paramManager.killMammouth, owner.transform.position, true));
                     }
                  }
                  else if (collider.name == "colliderAlbatross")
                  {
                     // An albatross pays killAlbatros, adds one spin card and counts both the card
                     // and albatross missions. The sound follows 0.5 s later in case 4.
                     owner.fxExplodePaf(new Vector3(0, 0, -0.1f), owner.transform);
                     collider.gameObject.transform.parent.gameObject.SendMessage("fallDown");
                     owner.missionSystemScript.updateChallenge((UnityScript.Lang.Array) new object[] { "spincards", 0 });
                     owner.achievManager.setMissionProgress("mission_carte_1");
                     owner.achievManager.setMissionProgress("mission_carte_2");
                     owner.achievManager.setMissionProgress("mission_carte_3");
                     owner.achievManager.setMissionProgress("mission_albatros_1");
                     owner.achievManager.setMissionProgress("mission_albatros_2");
                     owner.achievManager.setMissionProgress("mission_albatros_3");
                     owner.StartCoroutine(owner.MoneyIncrementationPack(
                        owner.paramManager.killAlbatros, owner.transform.position, true));
                     owner.nbSpinCard = owner.nbSpinCard + 1;
                     return Yield(4, new WaitForSeconds(0.5f));
                  }
                  else if (collider.name == "colliderAlbatrossDiamant")
                  {
                     // A diamond albatross pays 10 diamonds now and adds no spin card. Money and a
                     // sound follow 0.5 s later in case 5.
                     owner.fxExplodePaf(new Vector3(0, 0, -0.1f), owner.transform);
                     collider.gameObject.transform.parent.gameObject.SendMessage("fallDown");
                     owner.achievManager.setMissionProgress("mission_albatros_1");
                     owner.achievManager.setMissionProgress("mission_albatros_2");
                     owner.achievManager.setMissionProgress("mission_albatros_3");
                     owner.StartCoroutine(owner.diamantIncrementationPack(
                        10, owner.transform.position, true));
                     return Yield(5, new WaitForSeconds(0.5f));
                  }
                  else if (collider.name == "colliderDiamant")
                  {
                     // A diamond pickup pays 10 diamonds and removes the colliderAlbatrossDiamant
                     // collider, so that one stops triggering as well.
                     owner.StartCoroutine(owner.diamantIncrementationPack(10, owner.transform.position, true));
                     collider.gameObject.transform.parent.gameObject.BroadcastMessage("changeAnimation");
                     UnityEngine.Object.Destroy(collider);
                     diamondAlbatrossObject = GameObject.Find("colliderAlbatrossDiamant");
                     if (diamondAlbatrossObject)
                        UnityEngine.Object.Destroy(diamondAlbatrossObject.GetComponent<Collider>());
                     owner.playSound(9);
                  }
                  else if (collider.name == "colliderCarte")
                  {
                     // A card adds one spin card without the albatross payout and removes the
                     // colliderAlbatross collider.
                     collider.gameObject.transform.parent.gameObject.BroadcastMessage("changeAnimation");
                     UnityEngine.Object.Destroy(collider);
                     albatrossObject = GameObject.Find("colliderAlbatross");
                     if (albatrossObject)
                        UnityEngine.Object.Destroy(albatrossObject.GetComponent<Collider>());
                     owner.playSound(9);
                     owner.missionSystemScript.updateChallenge((UnityScript.Lang.Array) new object[] { "spincards", 0 });
                     owner.achievManager.setMissionProgress("mission_carte_1");
                     owner.achievManager.setMissionProgress("mission_carte_2");
                     owner.achievManager.setMissionProgress("mission_carte_3");
                     owner.nbSpinCard = owner.nbSpinCard + 1;
                  }

                  break;
            }

            YieldDefault(1);
            return false;
         }
      }
   }

   /// <summary>
   /// Generator for the death sequence. Each GetEnumerator call gives a new aw for owner.
   /// </summary>
   [Serializable]
   internal sealed class av : GenericGenerator<WaitForSeconds>
   {
      internal SpriteScript owner;

      public av(SpriteScript self_)
      {
         owner = self_;
      }

      public override IEnumerator<WaitForSeconds> GetEnumerator()
      {
         return new av.aw(owner);
      }

      [Serializable]
      internal sealed class aw : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
      {
         internal int needleAngle;

         internal Vector3 needleEuler;

         internal SpriteScript owner;

         public aw(SpriteScript self_)
         {
            owner = self_;
         }

         /// <summary>
         /// Stops the run on death. After 0.4 s it either shows the revive heart or leaves for the
         /// spin screen or scoreboard.
         /// </summary>
         public override bool MoveNext()
         {
            switch (_state)
            {
               case 1:
                  return false;
               case 2:
                  break;
               default:
                  // These three steps run before the dead check, so a repeated call repeats them
                  // but nothing after them.
                  owner.setMoneyClikable(false);
                  owner.pauseTimeInFly = Time.time;
                  Camera.main.SendMessage("enabled", false);
                  if (owner.dead)
                  {
                     return false;
                  }

                  // Setting dead here also makes the trigger handler ignore any later hits.
                  owner.dead = true;
                  if (owner.warningAltitude.active)
                     owner.warningAltitude.SendMessage("stop");
                  needleAngle = 0;
                  // The needle's z rotation is reset to 0 through a copy, the same way positions
                  // are changed.
                  needleEuler = owner.UIaiguille.transform.eulerAngles;
                  needleEuler.z = needleAngle;
                  owner.UIaiguille.transform.eulerAngles = needleEuler;
                  owner.groundElement.stopAll();
                  owner.speed = 0;
                  // Making the body kinematic with X/Y position and all rotation frozen keeps it
                  // still during the wait.
                  owner.GetComponent<Rigidbody>().isKinematic = true;
                  owner.GetComponent<Rigidbody>().constraints =
                     RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY |
                     RigidbodyConstraints.FreezeRotation;
                  return Yield(2, new WaitForSeconds(0.4f));
            }

            // The heart is offered only when no revive has been used, playFirstTime is above 0 and
            // deathType is not "end". The three branches match the three popups heartRevive
            // chooses from. initTimerRevive records when the offer started.
            owner.hideInterface();
            if (PlayerPrefs.GetInt("revival") > 0 && !owner.reviveUsed &&
                PlayerPrefs.GetInt("playFirstTime") > 0 && owner.deathType != "end")
            {
               owner.HEART.GetComponent<GUITexture>().enabled = true;
               owner.initTimerRevive = Time.time;
            }
            else if (PlayerPrefs.GetInt("revival") == 0 &&
                     PlayerPrefs.GetInt("diamond") >= owner.paramManager.priceReviveInGame &&
                     !owner.reviveUsed && PlayerPrefs.GetInt("playFirstTime") > 0 && owner.deathType != "end")
            {
               owner.HEART.GetComponent<GUITexture>().enabled = true;
               owner.initTimerRevive = Time.time;
            }
            else if (PlayerPrefs.GetInt("revival") == 0 &&
                     PlayerPrefs.GetInt("diamond") < owner.paramManager.priceReviveInGame &&
                     !owner.reviveUsed && PlayerPrefs.GetInt("playFirstTime") > 0 && owner.deathType != "end")
            {
               owner.HEART.GetComponent<GUITexture>().enabled = true;
               owner.initTimerRevive = Time.time;
            }
            else
            {
               // When no revive is offered, the run goes to the spin screen if nbSpinCard is above
               // zero, otherwise to the scoreboard.
               if (owner.nbSpinCard > 0)
                  owner.goToSpin();
               else
                  owner.StartCoroutine(owner.gotoScoreBoard());
               YieldDefault(1);
            }

            return false;
         }
      }
   }

   [Serializable]
   internal sealed partial class ax : GenericGenerator<WaitForSeconds>
   {
      /// <summary>
      /// GetEnumerator passes wj to each new ay.
      /// </summary>
      internal SpriteScript wj;

      public ax(SpriteScript self_)
      {
         wj = self_;
      }

      public override IEnumerator<WaitForSeconds> GetEnumerator()
      {
         return new ax.ay(wj);
      }

      [Serializable]
      internal sealed partial class ay : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
      {
         internal GameObject wk;

         internal bool wl;

         internal int wm;

         internal Vector3 wn;

         internal int wo;

         internal Vector3 wp;

         internal SpriteScript wq;

         /// <summary>
         /// Each ay starts with the SpriteScript given to it, stored in wq.
         /// </summary>
         public ay(SpriteScript self_)
         {
            wq = self_;
         }
      }
   }
}
