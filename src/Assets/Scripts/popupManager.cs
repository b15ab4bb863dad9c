/*
 * Builds and shows one popup as a step-by-step generator: MoveNext dispatches on _state, and state
 * 0 starts in OpenPopup, which removes any earlier popup, while state 2 waits until that popup is
 * gone. WaitForPreviousPopup then branches on the type string in coh, instantiates that type's
 * prefab from Resources, looks up its buttons and text fields by name, and writes texts kept in
 * ckk and related fields. Some types finish in that same step; others yield a found GameObject
 * together with a resume state, so a later MoveNext fills in the rest. State is shared through
 * fields on coi (the popup object, buttons, text field, flags, challenge amounts) and through ckk,
 * ckl and clq. Most paths end by marking the popup active and setting Time.timeScale to 0.
 */
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class popupManager : MonoBehaviour
{
    internal sealed partial class ov : GenericGenerator<GameObject>
    {
        internal sealed partial class ow : GenericGeneratorEnumerator<GameObject>
        {
            /// <summary>
            /// Resumes the build at the step stored in _state. The default branch (including the
            /// starting 0) runs OpenPopup, 1 means finished, 2 is the wait for the old popup, and 3
            /// to 40 are resume points passed to Yield by earlier steps. The caller has already
            /// received the yielded GameObject as Current before each of those cases runs. The
            /// result is true while a value has just been yielded, and false once the build has
            /// ended.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    // Finish stores state 1, so once the build has ended every further call lands
                    // here and reports no more items.
                    case 1:
                        return false;
                    case 2:
                        // Re-entered on each step while the popup destroyed in OpenPopup is still
                        // present.
                        return WaitForPreviousPopup();
                    case 3:
                        return ShowVideoBooster();
                    // Resume points reached after PreparePopup yielded texte_popup_T: the text
                    // already in ckk is written into it and the popup is activated.
                    case 4:
                    case 5:
                    case 28:
                    case 29:
                    case 30:
                    case 31:
                    case 32:
                    case 33:
                    case 34:
                    case 35:
                        return ShowPopupText(ckk);
                    case 6:
                        // Diamond variant of a new challenge: coin1 was yielded with state 6, and
                        // now coin2 is found and yielded before state 7 retextures both.
                        clv = GameObject.Find("coin2");
                        return Yield(7, clv);
                    case 7:
                        // Both coin icons switch to the diamond image, then the label lookups
                        // shared with the coin variant continue through FindNewChallengeFields.
                        clu.GetComponent<GUITexture>().texture = LoadTexture("images/diamond_seul-1");
                        clv.GetComponent<GUITexture>().texture = LoadTexture("images/diamond_seul-1");
                        return FindNewChallengeFields();
                    case 8:
                        // Each label is found in its own step and yielded. The chain 8, 9, 10, 11
                        // writes the texts only after all four objects have been found.
                        clx = GameObject.Find("challenge2");
                        return Yield(9, clx);
                    case 9:
                        cly = GameObject.Find("prixChallenge");
                        return Yield(10, cly);
                    case 10:
                        clz = GameObject.Find("gainChallenge");
                        return Yield(11, clz);
                    case 11:
                        // texte1 and texte2 from the challenge table go to the two title labels.
                        // Price and gain come from coi, which ShowChallenge filled from the
                        // table's price and credit entries.
                        cma = AsString(clq["texte1"]);
                        cmb = AsString(clq["texte2"]);
                        clw.GetComponent<GUIText>().text = cma;
                        clx.GetComponent<GUIText>().text = cmb;
                        // Concatenating with string.Empty turns the integer into its text, so a
                        // price of 150 shows as "150".
                        cly.GetComponent<GUIText>().text = coi.priceChallenge + string.Empty;
                        clz.GetComponent<GUIText>().text = coi.gainChallenge + string.Empty;
                        return PauseOnChallenge();
                    case 12:
                        // The same diamond-coin step for the popup of an already running
                        // challenge; state 13 retextures both icons and resumes in
                        // ReadActiveChallenge.
                        cmg = GameObject.Find("coin2");
                        return Yield(13, cmg);
                    case 13:
                        cmf.GetComponent<GUITexture>().texture = LoadTexture("images/diamond_seul-1");
                        cmg.GetComponent<GUITexture>().texture = LoadTexture("images/diamond_seul-1");
                        return ReadActiveChallenge();
                    case 14:
                        cmm = GameObject.Find("challenge2");
                        return Yield(15, cmm);
                    case 15:
                        cmn = GameObject.Find("prixChallenge");
                        return Yield(16, cmn);
                    case 16:
                        cmo = GameObject.Find("gainChallenge");
                        return Yield(17, cmo);
                    case 17:
                        // Repeats the state 11 label filling for the running-challenge prefab,
                        // using the objects found in states 14 to 16.
                        cmp = AsString(clq["texte1"]);
                        cmq = AsString(clq["texte2"]);
                        cml.GetComponent<GUIText>().text = cmp;
                        cmm.GetComponent<GUIText>().text = cmq;
                        cmn.GetComponent<GUIText>().text = coi.priceChallenge + string.Empty;
                        cmo.GetComponent<GUIText>().text = coi.gainChallenge + string.Empty;
                        return PauseOnChallenge();
                    case 18:
                        // The completed-challenge popup retextures only coin2, which was found
                        // before the state 18 yield.
                        cms.GetComponent<GUITexture>().texture = LoadTexture("images/diamond_seul-1");
                        return ReadCompletedChallenge();
                    case 19:
                        cmw = GameObject.Find("challenge2");
                        return Yield(20, cmw);
                    case 20:
                        cmx = GameObject.Find("gainChallenge");
                        return Yield(21, cmx);
                    case 21:
                        cmy = AsString(clq["texte1"]);
                        cmz = AsString(clq["texte2"]);
                        // gainChallenge is read again from credit, the same entry ShowChallenge
                        // stored, and that value is what the gain label shows.
                        coi.gainChallenge = RuntimeServices.UnboxInt32(clq["credit"]);
                        cmv.GetComponent<GUIText>().text = cmy;
                        cmw.GetComponent<GUIText>().text = cmz;
                        cmx.GetComponent<GUIText>().text = coi.gainChallenge + string.Empty;
                        return PauseOnChallenge();
                    case 22:
                        // Mini-game popups (states 22, 24 and 26) share one sequence. The text
                        // goes in first, then priceMiniGame is found and yielded, and the next
                        // step writes the replay price from paramManager.
                        coi.popupTextField.GetComponent<GUIText>().text = ckk;
                        cna = GameObject.Find("priceMiniGame");
                        return Yield(23, cna);
                    case 23:
                        cna.GetComponent<GUIText>().text = string.Empty + coi.paramManager.priceReplayMiniGame;
                        return ActivatePopup();
                    case 24:
                        coi.popupTextField.GetComponent<GUIText>().text = ckk;
                        cnb = GameObject.Find("priceMiniGame");
                        return Yield(25, cnb);
                    case 25:
                        cnb.GetComponent<GUIText>().text = string.Empty + coi.paramManager.priceReplayMiniGame;
                        return ActivatePopup();
                    case 26:
                        coi.popupTextField.GetComponent<GUIText>().text = ckk;
                        cnc = GameObject.Find("priceMiniGame");
                        return Yield(27, cnc);
                    case 27:
                        cnc.GetComponent<GUIText>().text = string.Empty + coi.paramManager.priceReplayMiniGame;
                        return ActivatePopup();
                    case 36:
                        // Info popups take their text from paramManager's textIAP1 to textIAP5
                        // according to the resume state, not from ckk.
                        return ShowPopupText(coi.paramManager.textIAP1);
                    case 37:
                        return ShowPopupText(coi.paramManager.textIAP2);
                    case 38:
                        return ShowPopupText(coi.paramManager.textIAP3);
                    case 39:
                        return ShowPopupText(coi.paramManager.textIAP4);
                    case 40:
                        return ShowPopupText(coi.paramManager.textIAP5);
                    default:
                        // Any state not listed, including the starting 0, begins a fresh build.
                        return OpenPopup();
                }
            }

            /// <summary>
            /// First step: stores coh as coi.popupType, clears ckk and parses shopData into ckl,
            /// which SplitPopupText reads later. An object named popup (CreatePopup gives that name
            /// to every instance) is destroyed, and the active flag and close-button reference are
            /// reset before the new popup is built.
            /// </summary>
            private bool OpenPopup()
            {
                coi.popupType = coh;
                ckk = null;
                // ckl has to be parsed before any branch calls SplitPopupText, which reads popup
                // texts from this tree.
                ckl = coi.parser.Parse(coi.paramManager.shopData);
                ckm = GameObject.Find("popup");
                if (ckm)
                {
                    Object.Destroy(ckm);
                    coi.popupIsActive = false;
                    coi.btPopupClose = null;
                }
                // Unity destroys objects at the end of the frame, so ckm usually still compares as
                // non-null on this first check and the build waits at least one step.
                return WaitForPreviousPopup();
            }

            /// <summary>
            /// Stays in state 2, yielding null on each step, until ckm compares equal to null; then
            /// it dispatches on the popup type. Each branch loads its own prefab and either
            /// finishes in this step or yields a found object together with the state that
            /// continues the work. A type that matches no branch finishes without creating a popup.
            /// </summary>
            private bool WaitForPreviousPopup()
            {
                // For a Unity object, comparing with null gives true once Destroy has run, and
                // that ends this wait.
                if (ckm != null)
                {
                    return YieldDefault(2);
                }
                // ckn holds a copy of coh, so the whole chain below tests one fixed value.
                ckn = coh;
                if (ckn == "videoBooster")
                {
                    // The video-booster popup needs the shopIG component and the blocBuy group
                    // before decorPopup is yielded, because ShowVideoBooster in state 3 uses all
                    // three.
                    ckk = SplitLocalized("localization_422");
                    CreatePopup("Prefabs/UI/popupVideoBooster");
                    cko = (shopIG)GameObject.Find("shopIG").GetComponent(typeof(shopIG));
                    ckp = GameObject.Find("blocBuy");
                    FindPopupButtons();
                    ckq = GameObject.Find("decorPopup");
                    return Yield(3, ckq);
                }
                if (ckn == "rent")
                {
                    ckk = SplitLocalized("localization_430");
                    CreatePopup("Prefabs/UI/popupRent");
                    FindPopupButtons();
                    // Sets the No button's y to 100, far outside the 0 to 1 viewport range that
                    // CreatePopup also uses for placement, so the button sits outside the visible
                    // area.
                    cnd = 100;
                    // transform.position returns a copy of the Vector3, so the code takes the
                    // value, changes it and writes it back; changing only the copy would not move
                    // the button.
                    cne = coi.btPopupNo.transform.position;
                    cne.y = cnd;
                    coi.btPopupNo.transform.position = cne;
                    coi.popupTextField = GameObject.Find("texte_popup_T");
                    return ShowPopupText(ckk);
                }
                if (ckn == "rent2")
                {
                    // Same layout as rent, with a different localized text.
                    ckk = SplitLocalized("localization_431");
                    CreatePopup("Prefabs/UI/popupRent");
                    FindPopupButtons();
                    cnf = 100;
                    cng = coi.btPopupNo.transform.position;
                    cng.y = cnf;
                    coi.btPopupNo.transform.position = cng;
                    coi.popupTextField = GameObject.Find("texte_popup_T");
                    return ShowPopupText(ckk);
                }
                if (ckn == "videoDoubleCoin")
                {
                    ckk = SplitLocalized("localization_421");
                    CreatePopup("Prefabs/UI/popupVideoDoubleCoin");
                    FindPopupButtons();
                    // The Yes button gets the bt_right image; the text is then written and the
                    // popup activated in this same step.
                    coi.btPopupYes.GetComponent<GUITexture>().texture = LoadTexture("images/UI/popups/bt_right");
                    coi.popupTextField = GameObject.Find("texte_popup_T");
                    return ShowPopupText(ckk);
                }
                if (ckn == "voucherOK")
                {
                    // PlayerPrefs.GetInt returns 0 for a missing key, so the first successful
                    // voucher shows one text and sets bonus.super to 1. Later vouchers show the
                    // other text while the flag stays at 1 or more.
                    if (PlayerPrefs.GetInt("bonus.super") < 1)
                    {
                        ckk = SplitLocalized("localization_416");
                        PlayerPrefs.SetInt("bonus.super", 1);
                    }
                    else
                    {
                        ckk = SplitLocalized("localization_441");
                    }
                    CreatePopup("Prefabs/UI/popup");
                    FindPopupButtons();
                    coi.btPopupYes.GetComponent<GUITexture>().texture = LoadTexture("images/UI/popups/bt_right");
                    coi.popupTextField = GameObject.Find("texte_popup_T");
                    coi.popupTextField.GetComponent<GUIText>().text = ckk;
                    // Here the No button's x, not its y, moves to 100, outside the viewport range.
                    cnh = 100;
                    cni = coi.btPopupNo.transform.position;
                    cni.x = cnh;
                    coi.btPopupNo.transform.position = cni;
                    return ActivatePopup();
                }
                if (ckn == "voucherOKDiamond")
                {
                    // Same first-time pattern as voucherOK, keyed on voucherDiamond.
                    if (PlayerPrefs.GetInt("voucherDiamond") < 1)
                    {
                        ckk = SplitLocalized("localization_456");
                        PlayerPrefs.SetInt("voucherDiamond", 1);
                    }
                    else
                    {
                        ckk = SplitLocalized("localization_457");
                    }
                    CreatePopup("Prefabs/UI/popup");
                    FindPopupButtons();
                    coi.btPopupYes.GetComponent<GUITexture>().texture = LoadTexture("images/UI/popups/bt_right");
                    coi.popupTextField = GameObject.Find("texte_popup_T");
                    coi.popupTextField.GetComponent<GUIText>().text = ckk;
                    cnj = 100;
                    cnk = coi.btPopupNo.transform.position;
                    cnk.x = cnj;
                    coi.btPopupNo.transform.position = cnk;
                    return ActivatePopup();
                }
                if (ckn == "voucherOKDodo")
                {
                    // Same first-time pattern again, keyed on bonus.dodo.
                    if (PlayerPrefs.GetInt("bonus.dodo") < 1)
                    {
                        ckk = SplitLocalized("localization_458");
                        PlayerPrefs.SetInt("bonus.dodo", 1);
                    }
                    else
                    {
                        ckk = SplitLocalized("localization_459");
                    }
                    CreatePopup("Prefabs/UI/popup");
                    FindPopupButtons();
                    coi.btPopupYes.GetComponent<GUITexture>().texture = LoadTexture("images/UI/popups/bt_right");
                    coi.popupTextField = GameObject.Find("texte_popup_T");
                    coi.popupTextField.GetComponent<GUIText>().text = ckk;
                    cnl = 100;
                    cnm = coi.btPopupNo.transform.position;
                    cnm.x = cnl;
                    coi.btPopupNo.transform.position = cnm;
                    return ActivatePopup();
                }
                if (ckn == "voucherERROR")
                {
                    ckk = SplitLocalized("localization_417");
                    CreatePopup("Prefabs/UI/popup");
                    FindPopupButtons();
                    coi.btPopupYes.GetComponent<GUITexture>().texture = LoadTexture("images/UI/popups/bt_right");
                    coi.popupTextField = GameObject.Find("texte_popup_T");
                    coi.popupTextField.GetComponent<GUIText>().text = ckk;
                    cnn = 100;
                    // The error popup moves the Yes button off screen instead of No.
                    cno = coi.btPopupYes.transform.position;
                    cno.x = cnn;
                    coi.btPopupYes.transform.position = cno;
                    return ActivatePopup();
                }
                if (ckn == "voucherCode")
                {
                    ckk = SplitLocalized("localization_415");
                    CreatePopup("Prefabs/UI/popupVoucher");
                    FindPopupButtons();
                    // The voucher popup records its code block and the code text on coi, so code
                    // outside this generator can reach them.
                    coi.blocVoucher = GameObject.Find("encartCode");
                    coi.textVoucher = GameObject.Find("texte_code").GetComponent<GUIText>();
                    coi.btPopupYes.GetComponent<GUITexture>().texture = LoadTexture("images/UI/popups/bt_right");
                    coi.popupTextField = GameObject.Find("texte_popup_T");
                    // The Yes button starts with its GUITexture disabled, and nothing in this
                    // generator enables it again.
                    coi.btPopupYes.GetComponent<GUITexture>().enabled = false;
                    return ShowPopupText(ckk);
                }
                if (ckn == "tilt")
                {
                    ckk = SplitLocalized("localization_470");
                    // The two button labels are used without textSplitter: ckw goes on texte_bt1
                    // and ckv on texte_bt2, the reverse of the order they are looked up in.
                    ckv = Localized("localization_471");
                    ckw = Localized("localization_472");
                    CreatePopup("Prefabs/UI/popupTilt");
                    FindPopupButtons();
                    ckx = GameObject.Find("texte_bt1").GetComponent<GUIText>();
                    cky = GameObject.Find("texte_bt2").GetComponent<GUIText>();
                    coi.popupTextField = GameObject.Find("texte_popup_T");
                    coi.popupTextField.GetComponent<GUIText>().text = ckk;
                    ckx.text = ckw;
                    cky.text = ckv;
                    return ActivatePopup();
                }
                if (ckn == "loterie")
                {
                    // loterieDone becomes 1 when the lottery popup is shown and 2 when loterieOK
                    // is shown.
                    PlayerPrefs.SetInt("loterieDone", 1);
                    ckk = SplitLocalized("localization_449");
                    ckz = SplitLocalized("localization_448");
                    CreatePopup("Prefabs/UI/popupLoterie");
                    FindPopupButtons();
                    coi.btPopupYes.GetComponent<GUITexture>().texture = LoadTexture("images/UI/popups/bt_right");
                    coi.popupTextField = GameObject.Find("texte_popup_T");
                    cla = GameObject.Find("texte_popup_Titre");
                    cla.GetComponent<GUIText>().text = ckz;
                    return ShowPopupText(ckk);
                }
                if (ckn == "loterieOK")
                {
                    PlayerPrefs.SetInt("loterieDone", 2);
                    CreatePopup("Prefabs/UI/popupLoterieOK");
                    ckk = SplitLocalized("localization_452");
                    clb = SplitLocalized("localization_451");
                    FindPopupButtons();
                    clc = GameObject.Find("texte_popup_Titre");
                    coi.btPopupYes.GetComponent<GUITexture>().texture = LoadTexture("images/UI/popups/bt_right");
                    coi.popupTextField = GameObject.Find("texte_popup_T");
                    coi.popupTextField.GetComponent<GUIText>().text = ckk;
                    clc.GetComponent<GUIText>().text = clb;
                    return ActivatePopup();
                }
                if (ckn == "goodies")
                {
                    // goodies reads its text from the shopData tree through SplitPopupText, keyed
                    // by coh.
                    ckk = SplitPopupText();
                    CreatePopup("Prefabs/UI/popup2");
                    FindPopupButtons();
                    coi.btPopupYes.GetComponent<GUITexture>().texture = LoadTexture("images/UI/popups/bt_next_booster");
                    coi.popupTextField = GameObject.Find("texte_popup_T");
                    return ShowPopupText(ckk);
                }
                if (ckn == "WIP")
                {
                    ckk = SplitPopupText();
                    // PreparePopup instantiates the prefab, finds the buttons and the text field,
                    // and yields that field with state 4; the text is written when MoveNext
                    // resumes there.
                    return PreparePopup("Prefabs/UI/popup2", "images/UI/popups/bt_right", 4);
                }
                if (ckn == "noChallenge")
                {
                    ckk = SplitLocalized("localization_407");
                    // noChallenge is also the type that ShowChallenge asks for when no challenge
                    // table is returned.
                    return PreparePopup("Prefabs/UI/popup2", "images/UI/popups/bt_right", 5);
                }
                if (ckn == "igloo")
                {
                    return ShowIgloo();
                }
                if (ckn == "challenge")
                {
                    return ShowChallenge();
                }
                if (ckn == "playMemory")
                {
                    ckk = SplitPopupText();
                    // The mini-game popups pass no Yes texture, so the prefab's own image stays.
                    return PreparePopup("Prefabs/UI/popup3", null, 22);
                }
                if (ckn == "playCasino")
                {
                    ckk = SplitPopupText();
                    return PreparePopup("Prefabs/UI/popup3", null, 24);
                }
                if (ckn == "playPickaxe")
                {
                    ckk = SplitPopupText();
                    return PreparePopup("Prefabs/UI/popup3", null, 26);
                }
                if (ckn == "news")
                {
                    ckk = SplitPopupText();
                    return PreparePopup("Prefabs/UI/popup2", "images/UI/popups/bt_next_booster", 28);
                }
                if (ckn == "moremoney")
                {
                    ckk = SplitPopupText();
                    return PreparePopup("Prefabs/UI/popup", "images/UI/menuUI/bt_realgold-1", 29);
                }
                if (ckn == "morediamant")
                {
                    ckk = SplitPopupText();
                    return PreparePopup("Prefabs/UI/popup", "images/UI/menuUI/bt_shopdiamond", 30);
                }
                if (ckn == "morediamant_game")
                {
                    ckk = SplitPopupText();
                    return PreparePopup("Prefabs/UI/popup", "images/UI/menuUI/bt_shopdiamond", 31);
                }
                if (ckn == "moremoney_game")
                {
                    ckk = SplitPopupText();
                    MonoBehaviour.print("LA " + ckk);
                    return PreparePopup("Prefabs/UI/popup", "images/UI/menuUI/bt_realgold-1", 32);
                }
                if (ckn == "noaction")
                {
                    ckk = SplitPopupText();
                    return PreparePopup("Prefabs/UI/popup", "images/UI/menuUI/bt_realgold-1", 33);
                }
                if (ckn == "rateGame")
                {
                    ckk = SplitPopupText();
                    return PreparePopup("Prefabs/UI/popup", "images/UI/images_intro/bt_likevote", 34);
                }
                if (ckn == "connectFacebook")
                {
                    ckk = SplitPopupText();
                    return PreparePopup("Prefabs/UI/popup", "images/UI/images_intro/bt_facebook", 35);
                }
                if (ckn == "infoIAP1")
                {
                    CreatePopup("Prefabs/UI/popupInfo");
                    coi.btPopupClose = GameObject.Find("btCloseInfo");
                    // infoIAP1 differs from the other info popups only in moving the close button
                    // to x = 1000 before the yield.
                    cof = 1000;
                    cog = coi.btPopupClose.transform.position;
                    cog.x = cof;
                    coi.btPopupClose.transform.position = cog;
                    coi.popupTextField = GameObject.Find("texte_popup_T");
                    return Yield(36, coi.popupTextField);
                }
                if (ckn == "infoIAP2")
                {
                    return PrepareInfoPopup(37);
                }
                if (ckn == "infoIAP3")
                {
                    return PrepareInfoPopup(38);
                }
                if (ckn == "infoIAP4")
                {
                    return PrepareInfoPopup(39);
                }
                if (ckn == "infoIAP5")
                {
                    return PrepareInfoPopup(40);
                }
                // A type that matches no branch ends the build with no popup created, although
                // OpenPopup may already have destroyed the earlier one.
                return Finish();
            }

            /// <summary>
            /// State 3, after decorPopup was yielded. An idFreeItem of 0, 1 or 2 picks tabBooster1,
            /// tabBooster2 or tabBooster3, and multiplicateur selects the entry counting from 1, so
            /// a multiplicateur of 2 reads index 1. Any other id leaves the prefab's decor texture
            /// in place.
            /// </summary>
            private bool ShowVideoBooster()
            {
                coi.idFreeItem = cko.randFreeItem;
                if (coi.idFreeItem == 0)
                {
                    ckq.GetComponent<GUITexture>().texture = (Texture)cko.tabBooster1[cko.multiplicateur - 1];
                }
                else if (coi.idFreeItem == 1)
                {
                    ckq.GetComponent<GUITexture>().texture = (Texture)cko.tabBooster2[cko.multiplicateur - 1];
                }
                else if (coi.idFreeItem == 2)
                {
                    ckq.GetComponent<GUITexture>().texture = (Texture)cko.tabBooster3[cko.multiplicateur - 1];
                }
                coi.btPopupYes.GetComponent<GUITexture>().texture = LoadTexture("images/UI/popups/bt_right");
                coi.popupTextField = GameObject.Find("texte_popup_T");
                coi.popupTextField.GetComponent<GUIText>().text = ckk;
                // tabPriceRectified is indexed by idFreeItem directly, counting from 0, unlike the
                // booster tables.
                ckr = RuntimeServices.UnboxInt32(cko.tabPriceRectified[coi.idFreeItem]);
                // With a price of 50 and 80 money, the price and the buy text are shown; with 30
                // money, 50 <= 30 fails and the buy block is hidden instead.
                if (ckr <= PlayerPrefs.GetInt("money"))
                {
                    cks = GameObject.Find("pricePopup0");
                    cks.GetComponent<GUIText>().text = string.Empty + ckr;
                    ckt = GameObject.Find("texte_popup_2");
                    cku = SplitLocalized("localization_423");
                    ckt.GetComponent<GUIText>().text = cku;
                    // btBuyInPopup is stored only when the item is affordable; otherwise coi keeps
                    // whatever it held before.
                    coi.btBuyInPopup = GameObject.Find("btBuyInPopup");
                }
                else
                {
                    // SetActiveRecursively(false) deactivates blocBuy together with all of its
                    // children.
                    ckp.SetActiveRecursively(false);
                }
                return ActivatePopup();
            }

            /// <summary>
            /// Builds the vote popup from the stored voted value. A 1 or 2 marks that button as
            /// voted and greys the other to alpha 0.3. Any other value, including the 0 of a
            /// missing key, shows the vote prompt, and both buttons fade to alpha 0.3 only when
            /// Application.internetReachability reports no network.
            /// </summary>
            private bool ShowIgloo()
            {
                CreatePopup("Prefabs/UI/popupIgloo");
                coi.btPopupNo = GameObject.Find("btNo");
                coi.btVote1 = GameObject.Find("btVote1");
                coi.btVote2 = GameObject.Find("btVote2");
                cld = GameObject.Find("texte_inf_vote");
                cle = PlayerPrefs.GetInt("voted");
                // For the voted button, the diamond icon is hidden and the price label is replaced
                // by a localized text at font size 50.
                if (cle == 1)
                {
                    coi.btVote1.GetComponent<GUITexture>().texture = LoadTexture("Images/UI/igloo/bt_updatevoted");
                    coi.btVote2.GetComponent<GUITexture>().texture = LoadTexture("Images/UI/igloo/greyedButton");
                    // Color is a struct, so alpha is changed on a copy and assigned back; 0.3
                    // leaves the button at 30 percent opacity.
                    cnp = 0.3f;
                    cnq = coi.btVote2.GetComponent<GUITexture>().color;
                    cnq.a = cnp;
                    coi.btVote2.GetComponent<GUITexture>().color = cnq;
                    cld.GetComponent<GUIText>().text = SplitLocalized("localization_469");
                    // Walks the direct children of the button's transform and changes each one by
                    // its name.
                    clg = UnityRuntimeServices.GetEnumerator(coi.btVote1.transform);
                    while (clg.MoveNext())
                    {
                        clf = AsTransform(clg.Current);
                        if (clf.name == "diams")
                        {
                            clf.GetComponent<GUITexture>().enabled = false;
                            UnityRuntimeServices.Update(clg, clf);
                        }
                        else if (clf.name == "price1")
                        {
                            clf.GetComponent<GUIText>().text = Localized("localization_465");
                            UnityRuntimeServices.Update(clg, clf);
                            clf.GetComponent<GUIText>().fontSize = 50;
                            UnityRuntimeServices.Update(clg, clf);
                        }
                        else if (clf.name == "texte1")
                        {
                            clf.GetComponent<GUIText>().color = new Color(0.39f, 0.53f, 0.33f, 1f);
                            UnityRuntimeServices.Update(clg, clf);
                        }
                    }
                    // On the other button, the diamond icon and the price stay but drop to alpha
                    // 0.3, and texte2 is set to opaque white.
                    cli = UnityRuntimeServices.GetEnumerator(coi.btVote2.transform);
                    while (cli.MoveNext())
                    {
                        clh = AsTransform(cli.Current);
                        if (clh.name == "diams")
                        {
                            cnr = 0.3f;
                            cns = clh.GetComponent<GUITexture>().color;
                            cns.a = cnr;
                            clh.GetComponent<GUITexture>().color = cns;
                            UnityRuntimeServices.Update(cli, clh);
                        }
                        else if (clh.name == "price2")
                        {
                            cnt = 0.3f;
                            cnu = clh.GetComponent<GUIText>().color;
                            cnu.a = cnt;
                            clh.GetComponent<GUIText>().color = cnu;
                            UnityRuntimeServices.Update(cli, clh);
                        }
                        else if (clh.name == "texte2")
                        {
                            clh.GetComponent<GUIText>().color = new Color(1f, 1f, 1f, 1f);
                            UnityRuntimeServices.Update(cli, clh);
                        }
                    }
                }
                else if (cle == 2)
                {
                    // Second choice voted: btVote2 gets the voted texture and btVote1 gets the
                    // greyed texture at alpha 0.3.
                    coi.btVote2.GetComponent<GUITexture>().texture = LoadTexture("Images/UI/igloo/bt_updatevoted");
                    coi.btVote1.GetComponent<GUITexture>().texture = LoadTexture("Images/UI/igloo/greyedButton");
                    cnv = 0.3f;
                    cnw = coi.btVote1.GetComponent<GUITexture>().color;
                    cnw.a = cnv;
                    coi.btVote1.GetComponent<GUITexture>().color = cnw;
                    cld.GetComponent<GUIText>().text = SplitLocalized("localization_469");
                    clk = UnityRuntimeServices.GetEnumerator(coi.btVote2.transform);
                    while (clk.MoveNext())
                    {
                        clj = AsTransform(clk.Current);
                        if (clj.name == "diams")
                        {
                            clj.GetComponent<GUITexture>().enabled = false;
                            UnityRuntimeServices.Update(clk, clj);
                        }
                        else if (clj.name == "price2")
                        {
                            clj.GetComponent<GUIText>().text = Localized("localization_465");
                            UnityRuntimeServices.Update(clk, clj);
                            clj.GetComponent<GUIText>().fontSize = 50;
                            UnityRuntimeServices.Update(clk, clj);
                        }
                        else if (clj.name == "texte1")
                        {
                            clj.GetComponent<GUIText>().color = new Color(0.39f, 0.53f, 0.33f, 1f);
                            UnityRuntimeServices.Update(clk, clj);
                        }
                    }
                    clm = UnityRuntimeServices.GetEnumerator(coi.btVote2.transform);
                    while (clm.MoveNext())
                    {
                        cll = AsTransform(clm.Current);
                        if (cll.name == "diams")
                        {
                            cnx = 0.3f;
                            cny = cll.GetComponent<GUITexture>().color;
                            cny.a = cnx;
                            cll.GetComponent<GUITexture>().color = cny;
                            UnityRuntimeServices.Update(clm, cll);
                        }
                        else if (cll.name == "price2")
                        {
                            cnz = 0.3f;
                            coa = cll.GetComponent<GUIText>().color;
                            coa.a = cnz;
                            cll.GetComponent<GUIText>().color = coa;
                            UnityRuntimeServices.Update(clm, cll);
                        }
                        else if (cll.name == "texte2")
                        {
                            cll.GetComponent<GUIText>().color = new Color(1f, 1f, 1f, 1f);
                            UnityRuntimeServices.Update(clm, cll);
                        }
                    }
                }
                else
                {
                    cld.GetComponent<GUIText>().text = SplitLocalized("localization_462");
                    // Without a network connection both vote buttons fade to alpha 0.3; with one,
                    // they keep the prefab's look.
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        cob = 0.3f;
                        coc = coi.btVote1.GetComponent<GUITexture>().color;
                        coc.a = cob;
                        coi.btVote1.GetComponent<GUITexture>().color = coc;
                        cod = 0.3f;
                        coe = coi.btVote2.GetComponent<GUITexture>().color;
                        coe.a = cod;
                        coi.btVote2.GetComponent<GUITexture>().color = coe;
                    }
                }
                return ActivatePopup();
            }

            /// <summary>
            /// Picks a challenge tier from the stored cumuleDistance: below 20000 is tier 1, 20000
            /// to 99999 is tier 2, and 100000 or more is tier 3, so 45000 gives tier 2. The table
            /// from getChallenge feeds every challenge popup through clq. challengeActif and the
            /// challenge's own PlayerPrefs entry then choose between the new (1), running (2) and
            /// done (3) popup types.
            /// </summary>
            private bool ShowChallenge()
            {
                cln = PlayerPrefs.GetInt("cumuleDistance");
                clo = 0;
                if (cln < 20000)
                {
                    clo = 1;
                }
                else if (cln >= 20000 && cln < 100000)
                {
                    clo = 2;
                }
                else if (cln >= 100000)
                {
                    clo = 3;
                }
                clp = (achievementManager)GameObject.Find("achievementManager").GetComponent(typeof(achievementManager));
                object challenge = clp.getChallenge(clo);
                if (!(challenge is Hashtable))
                {
                    // A result that is not already a Hashtable is converted through the Boo
                    // runtime's Coerce before the cast.
                    challenge = RuntimeServices.Coerce(challenge, typeof(Hashtable));
                }
                clq = (Hashtable)challenge;
                // With no table, the noChallenge popup is requested through resetAndSetPopup and
                // this build ends by returning false.
                if (RuntimeServices.EqualityOperator(clq, null))
                {
                    coi.resetAndSetPopup("noChallenge");
                    return false;
                }
                // price and credit are unboxed before any prefab is created, so all three
                // challenge variants can use the amounts.
                coi.priceChallenge = RuntimeServices.UnboxInt32(clq["price"]);
                coi.gainChallenge = RuntimeServices.UnboxInt32(clq["credit"]);
                // A challengeActif of 1 or more means a challenge is running, which leads to the
                // running or done popup.
                if (PlayerPrefs.GetInt("challengeActif") >= 1)
                {
                    return ShowActiveChallenge();
                }
                coi.popupChallengeType = 1;
                CreatePopup("Prefabs/UI/popupChallenge");
                FindPopupButtons();
                coi.popupIsActive = true;
                // codeName is kept on coi; ShowActiveChallenge reads the PlayerPrefs entry stored
                // under that same name.
                coi.codeChallenge = AsString(clq["codeName"]);
                clr = AsString(clq["mission1"]);
                cls = AsString(clq["mission2"]);
                clt = AsString(clq["isDiamond"]);
                // isDiamond is compared to the exact string "true"; any other value, including a
                // differently cased one, leaves the coin icons.
                if (clt == "true")
                {
                    coi.moneyInDiamond = true;
                    clu = GameObject.Find("coin1");
                    return Yield(6, clu);
                }
                coi.moneyInDiamond = false;
                return FindNewChallengeFields();
            }

            private bool FindNewChallengeFields()
            {
                clw = GameObject.Find("challenge1");
                return Yield(8, clw);
            }

            /// <summary>
            /// A value of 1 or more stored under the challenge's codeName counts as done and
            /// switches to the completed popup.
            /// </summary>
            private bool ShowActiveChallenge()
            {
                cmc = AsString(clq["codeName"]);
                cmd = PlayerPrefs.GetInt(cmc);
                if (cmd >= 1)
                {
                    return ShowCompletedChallenge();
                }
                coi.popupChallengeType = 2;
                CreatePopup("Prefabs/UI/popupChallengeAllready");
                FindPopupButtons();
                cme = AsString(clq["isDiamond"]);
                if (cme == "true")
                {
                    coi.moneyInDiamond = true;
                    cmf = GameObject.Find("coin1");
                    return Yield(12, cmf);
                }
                coi.moneyInDiamond = false;
                return ReadActiveChallenge();
            }

            /// <summary>
            /// Reads the mission texts and the amounts, prints cost and credit to the log, and
            /// yields challenge1 so that states 14 to 17 can fill the labels.
            /// </summary>
            private bool ReadActiveChallenge()
            {
                cmh = AsString(clq["mission1"]);
                cmi = AsString(clq["mission2"]);
                cmj = RuntimeServices.UnboxInt32(clq["price"]);
                cmk = RuntimeServices.UnboxInt32(clq["credit"]);
                MonoBehaviour.print("Bcost = " + cmj + " Bcredit = " + cmk);
                cml = GameObject.Find("challenge1");
                return Yield(14, cml);
            }

            private bool ShowCompletedChallenge()
            {
                coi.popupChallengeType = 3;
                CreatePopup("Prefabs/UI/popupChallengeDone");
                FindPopupButtons();
                cmr = AsString(clq["isDiamond"]);
                if (cmr == "true")
                {
                    coi.moneyInDiamond = true;
                    cms = GameObject.Find("coin2");
                    return Yield(18, cms);
                }
                coi.moneyInDiamond = false;
                return ReadCompletedChallenge();
            }

            /// <summary>
            /// Reads the mission texts and yields challenge1 so that states 19 to 21 can fill the
            /// done-popup labels.
            /// </summary>
            private bool ReadCompletedChallenge()
            {
                cmt = AsString(clq["mission1"]);
                cmu = AsString(clq["mission2"]);
                cmv = GameObject.Find("challenge1");
                return Yield(19, cmv);
            }

            /// <summary>
            /// Ends each of the three challenge sequences by setting Time.timeScale to 0, which
            /// halts time-scaled updates while the popup is shown.
            /// </summary>
            private bool PauseOnChallenge()
            {
                Time.timeScale = 0f;
                return Finish();
            }

            /// <summary>
            /// Shared setup for simple popups: instantiate the prefab, find btNo and btYes,
            /// optionally swap the Yes image, then find texte_popup_T and yield it with the given
            /// resume state. News, for example, passes 28, and that case writes ckk and activates.
            /// A null texture path keeps the prefab's Yes image.
            /// </summary>
            private bool PreparePopup(string prefabPath, string yesTexturePath, int state)
            {
                CreatePopup(prefabPath);
                FindPopupButtons();
                if (yesTexturePath != null)
                {
                    coi.btPopupYes.GetComponent<GUITexture>().texture = LoadTexture(yesTexturePath);
                }
                coi.popupTextField = GameObject.Find("texte_popup_T");
                return Yield(state, coi.popupTextField);
            }

            /// <summary>
            /// Info popups use a close button named btCloseInfo instead of the Yes and No pair; the
            /// resume state from 37 to 40 picks which textIAP text is shown.
            /// </summary>
            private bool PrepareInfoPopup(int state)
            {
                CreatePopup("Prefabs/UI/popupInfo");
                coi.btPopupClose = GameObject.Find("btCloseInfo");
                coi.popupTextField = GameObject.Find("texte_popup_T");
                return Yield(state, coi.popupTextField);
            }

            /// <summary>
            /// Loads the prefab by its Resources path and places it at (0.5, 0.5, 10). Renaming the
            /// clone to popup is what lets OpenPopup find and destroy it on the next build. This
            /// must run before any GameObject.Find for the popup's children, because those lookups
            /// only see objects already in the scene.
            /// </summary>
            private void CreatePopup(string prefabPath)
            {
                coi.popup = Object.Instantiate<GameObject>((GameObject)Resources.Load(prefabPath, typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
                coi.popup.name = "popup";
            }

            /// <summary>
            /// Finds the buttons by name in the scene, so it has to follow CreatePopup for the same
            /// prefab.
            /// </summary>
            private void FindPopupButtons()
            {
                coi.btPopupNo = GameObject.Find("btNo");
                coi.btPopupYes = GameObject.Find("btYes");
            }

            /// <summary>
            /// Writes the text into coi.popupTextField, which must already point at the prefab's
            /// text field, then activates the popup.
            /// </summary>
            private bool ShowPopupText(string text)
            {
                coi.popupTextField.GetComponent<GUIText>().text = text;
                return ActivatePopup();
            }

            /// <summary>
            /// Marks the popup active, sets Time.timeScale to 0 and ends the build.
            /// </summary>
            private bool ActivatePopup()
            {
                coi.popupIsActive = true;
                Time.timeScale = 0f;
                return Finish();
            }

            /// <summary>
            /// YieldDefault(1) stores state 1, so any later MoveNext lands in case 1. Its own true
            /// result is dropped, and false is returned so the iteration stops now.
            /// </summary>
            private bool Finish()
            {
                YieldDefault(1);
                return false;
            }

            /// <summary>
            /// Looks up the current type's text in the tree parsed from shopData: type news reads
            /// gameParameter&gt;0&gt;popup&gt;0&gt;popup_news&gt;0&gt;_text. The value found there
            /// is localized and passed through textSplitter, which is why OpenPopup must have
            /// filled ckl first.
            /// </summary>
            private string SplitPopupText()
            {
                return coi.textSplitter(AsString(coi.locaManager.getTextLocalized(ckl.GetValue("gameParameter>0>popup>0>popup_" + coh + ">0>_text"))));
            }

            /// <summary>
            /// Localizes the key and runs the result through coi.textSplitter; Localized alone
            /// skips that step.
            /// </summary>
            private string SplitLocalized(string key)
            {
                return coi.textSplitter(Localized(key));
            }

            private string Localized(string key)
            {
                return AsString(coi.locaManager.getTextLocalized(key));
            }

            /// <summary>
            /// Loads a Texture2D from Resources and returns it as a Texture; Resources.Load gives
            /// null when nothing exists at the path.
            /// </summary>
            private static Texture LoadTexture(string path)
            {
                return (Texture)Resources.Load(path, typeof(Texture2D));
            }

            /// <summary>
            /// Returns a string value unchanged; any other value goes through the Boo runtime's
            /// conversion to string.
            /// </summary>
            private static string AsString(object value)
            {
                if (!(value is string))
                {
                    value = RuntimeServices.Coerce(value, typeof(string));
                }
                return (string)value;
            }

            /// <summary>
            /// Same conversion for Transform, used on the items returned by the child enumerators
            /// in ShowIgloo.
            /// </summary>
            private static Transform AsTransform(object value)
            {
                if (!(value is Transform))
                {
                    value = RuntimeServices.Coerce(value, typeof(Transform));
                }
                return (Transform)value;
            }
        }
    }
}
