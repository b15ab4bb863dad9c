/*
 * Builds the game's modal popups. setPopup is a coroutine that first removes any object named
 * "popup" and waits until Unity has actually destroyed it. It then instantiates the prefab chosen
 * by the type string and fills that prefab's buttons and text fields. Each branch finds its
 * children globally with GameObject.Find by name, which only works because a single popup exists
 * at a time, and keeps them in fields that outlive the call (btPopupYes, btPopupNo,
 * popupTextField, btPopupClose and others). Most branches end by setting popupIsActive and
 * freezing game time. Texts come from locaManager keys that are either fixed or read from the XML
 * in paramManager.shopData, and several branches read or write PlayerPrefs flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;

public partial class popupManager : MonoBehaviour {
	/// <summary>
	/// Because the method yields, it must be run with StartCoroutine; a plain call only builds the
	/// iterator and runs nothing. type is matched by exact, case-sensitive string comparison. An
	/// unknown type still destroys the old popup and records popupType, but it creates nothing,
	/// leaves popupIsActive false and does not change Time.timeScale.
	/// </summary>
	public IEnumerator  setPopup ( string  type  )   {
		string titre = null;
		// popupType is recorded before any other work, so it holds the requested type even when no
		// branch matches or the challenge branch redirects elsewhere.
		popupType = type;
		string texte = null;
		// Parsed on every call, although only the config-driven branches (goodies, WIP,
		// playMemory, news, moremoney and similar) read node.
		XMLNode node = parser.Parse(paramManager.shopData);
		// Every popup built below is renamed "popup", so this lookup finds whichever one is
		// currently shown.
		var p = GameObject.Find("popup");
		if(p)
			{
				// Destroy takes effect at the end of the frame, so the object still exists right
				// after this call; the wait loop below handles that.
				UnityEngine.Object.Destroy(p);
				popupIsActive = false;
				// Cleared because only the infoIAP branches assign a close button, and a stale
				// reference would point at a destroyed object.
				btPopupClose = null;
			}


		// Unity's overloaded == reports a destroyed object as null, so this loop waits frame by
		// frame until the old popup is really gone. Without the wait, the Find calls for "btNo",
		// "btYes" or "texte_popup_T" could return the old popup's children. Yielding null keeps
		// working while Time.timeScale is 0, so the loop finishes even though the previous popup
		// paused the game. If no popup existed, p is null and the loop is skipped.
		while(p != null)
		{
			yield return null;
		}

		var popupKind = type;
		if (popupKind == "videoBooster")
		{
			texte = textSplitter(locaManager.getTextLocalized("localization_422") as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupVideoBooster", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			// Requires a "shopIG" object with a shopIG component in the scene; its randFreeItem
			// and arrays drive this whole branch.
			var boosterScript = GameObject.Find("shopIG").GetComponent(typeof(shopIG)) as shopIG;
			var blocBuy = GameObject.Find("blocBuy");
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			var decor = GameObject.Find("decorPopup");
			// Unity treats a yielded value it does not recognise as a one-frame wait, so this
			// pauses one frame after the prefab is instantiated.
			yield return decor;
			idFreeItem = boosterScript.randFreeItem;
			// idFreeItem 0, 1 and 2 select tabBooster1, 2 and 3. multiplicateur is 1-based, so
			// multiplicateur 2 reads element 1. Any other idFreeItem keeps the prefab's own
			// texture.
			if(idFreeItem == 0)
			{
				decor.GetComponent<GUITexture>().texture = boosterScript.tabBooster1[boosterScript.multiplicateur - 1] as Texture;
			} else {
				if(idFreeItem == 1)
				{
					decor.GetComponent<GUITexture>().texture = boosterScript.tabBooster2[boosterScript.multiplicateur - 1] as Texture;
				} else {
					if(idFreeItem == 2)
					{
						decor.GetComponent<GUITexture>().texture = boosterScript.tabBooster3[boosterScript.multiplicateur - 1] as Texture;
					}
				}
			}
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/popups/bt_right", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			popupTextField.GetComponent<GUIText>().text = texte;
			// The price uses the same idFreeItem index as the booster choice. For example, a price
			// of 300 with money at 250 fails the test below and hides the buy block, while a price
			// of 200 shows it.
			int currentPrice = System.Convert.ToInt32(boosterScript.tabPriceRectified[idFreeItem]);
			if(currentPrice <= PlayerPrefs.GetInt("money"))
			{
				var pricePopup = GameObject.Find("pricePopup0");
				pricePopup.GetComponent<GUIText>().text = "" + currentPrice;
				GameObject popupTextField2 = GameObject.Find("texte_popup_2");
				var additionalTexte = textSplitter(locaManager.getTextLocalized("localization_423") as string);
				popupTextField2.GetComponent<GUIText>().text = additionalTexte;
				// btBuyInPopup is assigned only when the player can afford the booster; otherwise
				// it keeps whatever value it had before.
				btBuyInPopup = GameObject.Find("btBuyInPopup");
			} else {
				// Deactivates the buy block together with all its children, so the price and the
				// extra text disappear with it.
				blocBuy.SetActiveRecursively(false);
			}
			popupIsActive = true;
			// timeScale 0 stops time-scaled updates such as Time.deltaTime movement and
			// FixedUpdate, while coroutines that yield null and the legacy GUI elements keep
			// running.
			Time.timeScale = 0;
		}
		else if (popupKind == "rent")
		{
			// Single-button notice that uses the popupRent prefab; rent2 below is identical except
			// for its text key.
			texte = textSplitter(locaManager.getTextLocalized("localization_430") as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupRent", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			// Transform.position returns a Vector3 struct, so it is copied, changed and assigned
			// back. Setting y to 100 moves btNo far from the popup placed around 0.5, which leaves
			// btYes as the only visible answer.
			var pos = btPopupNo.transform.position;
			pos.y = 100;
			btPopupNo.transform.position = pos;
			popupTextField = GameObject.Find("texte_popup_T");
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "rent2")
		{
			// Same layout as "rent", with key 431 instead of 430.
			texte = textSplitter(locaManager.getTextLocalized("localization_431") as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupRent", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			var pos = btPopupNo.transform.position;
			pos.y = 100;
			btPopupNo.transform.position = pos;
			popupTextField = GameObject.Find("texte_popup_T");
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "videoDoubleCoin")
		{
			// Offer that uses its own prefab and gives btYes the right-arrow texture.
			texte = textSplitter(locaManager.getTextLocalized("localization_421") as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupVideoDoubleCoin", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/popups/bt_right", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "voucherOK")
		{
			// The first time, it shows key 416 and sets bonus.super to 1; every later time it
			// shows key 441. The flag is written when the popup opens, not when the player
			// confirms.
			if(PlayerPrefs.GetInt("bonus.super") < 1)
			{
				texte = textSplitter(locaManager.getTextLocalized("localization_416") as string);
				PlayerPrefs.SetInt("bonus.super", 1);
			} else {
				texte = textSplitter(locaManager.getTextLocalized("localization_441") as string);
			}
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/popups/bt_right", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			popupTextField.GetComponent<GUIText>().text = texte;
			// Moving btNo to x = 100 leaves a single confirm button on the shared "popup" prefab.
			var pos = btPopupNo.transform.position;
			pos.x = 100;
			btPopupNo.transform.position = pos;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "voucherOKDiamond")
		{
			// Same first-time/repeat pattern as voucherOK, keyed on the voucherDiamond flag with
			// texts 456 and 457.
			if(PlayerPrefs.GetInt("voucherDiamond") < 1)
			{
				texte = textSplitter(locaManager.getTextLocalized("localization_456") as string);
				PlayerPrefs.SetInt("voucherDiamond", 1);
			} else {
				texte = textSplitter(locaManager.getTextLocalized("localization_457") as string);
			}
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/popups/bt_right", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			popupTextField.GetComponent<GUIText>().text = texte;
			var pos = btPopupNo.transform.position;
			pos.x = 100;
			btPopupNo.transform.position = pos;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "voucherOKDodo")
		{
			// Same pattern again, keyed on bonus.dodo with texts 458 and 459.
			if(PlayerPrefs.GetInt("bonus.dodo") < 1)
			{
				texte = textSplitter(locaManager.getTextLocalized("localization_458") as string);
				PlayerPrefs.SetInt("bonus.dodo", 1);
			} else {
				texte = textSplitter(locaManager.getTextLocalized("localization_459") as string);
			}
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/popups/bt_right", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			popupTextField.GetComponent<GUIText>().text = texte;
			var pos = btPopupNo.transform.position;
			pos.x = 100;
			btPopupNo.transform.position = pos;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "voucherERROR")
		{
			texte = textSplitter(locaManager.getTextLocalized("localization_417") as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/popups/bt_right", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			popupTextField.GetComponent<GUIText>().text = texte;
			// Unlike the success variants, the error popup moves btYes off instead of btNo, so
			// only btNo stays visible.
			var pos = btPopupYes.transform.position;
			pos.x = 100;
			btPopupYes.transform.position = pos;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "voucherCode")
		{
			texte = textSplitter(locaManager.getTextLocalized("localization_415") as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupVoucher", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			// The code-entry block and its text are kept in blocVoucher and textVoucher, so code
			// outside this branch can reach them after the method returns.
			blocVoucher = GameObject.Find("encartCode");
			textVoucher = GameObject.Find("texte_code").GetComponent<GUIText>();
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/popups/bt_right", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			// btYes starts hidden; this method never enables it again.
			btPopupYes.GetComponent<GUITexture>().enabled = false;
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "tilt")
		{
			texte = textSplitter(locaManager.getTextLocalized("localization_470") as string);
			var txtBtNoGyro = locaManager.getTextLocalized("localization_471") as string;
			var txtBtGyro = locaManager.getTextLocalized("localization_472") as string;
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupTilt", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			// Key 472 goes to texte_bt1 and key 471 goes to texte_bt2, in the reverse order from
			// how they are fetched above.
			GUIText txtBt1 = GameObject.Find("texte_bt1").GetComponent<GUIText>();
			GUIText txtBt2 = GameObject.Find("texte_bt2").GetComponent<GUIText>();
			popupTextField = GameObject.Find("texte_popup_T");
			popupTextField.GetComponent<GUIText>().text = texte;
			txtBt1.text = txtBtGyro;
			txtBt2.text = txtBtNoGyro;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "loterie")
		{
			// loterieDone becomes 1 as soon as this popup is shown, and loterieOK raises it to 2,
			// so the flag records how far the lottery has gone.
			PlayerPrefs.SetInt("loterieDone", 1);
			texte = textSplitter(locaManager.getTextLocalized("localization_449") as string);
			titre = textSplitter(locaManager.getTextLocalized("localization_448") as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupLoterie", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/popups/bt_right", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			var popupTitre = GameObject.Find("texte_popup_Titre");
			popupTitre.GetComponent<GUIText>().text = titre;
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "loterieOK")
		{
			// The prefab is instantiated before the texts are resolved; this order is safe because
			// no Find runs until after both strings are ready.
			PlayerPrefs.SetInt("loterieDone", 2);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupLoterieOK", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			texte = textSplitter(locaManager.getTextLocalized("localization_452") as string);
			titre = textSplitter(locaManager.getTextLocalized("localization_451") as string);
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			var popupTitre = GameObject.Find("texte_popup_Titre");
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/popups/bt_right", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			popupTextField.GetComponent<GUIText>().text = texte;
			popupTitre.GetComponent<GUIText>().text = titre;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "goodies")
		{
			// The localization key is itself read from the shop XML. For type "goodies" the path
			// is "gameParameter>0>popup>0>popup_goodies>0>_text", and the value found there is
			// passed to getTextLocalized.
			texte = textSplitter(locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")) as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup2", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			// Uses the "next" button texture and the popup2 prefab, which this branch shares with
			// WIP, noChallenge and news.
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/popups/bt_next_booster", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "WIP")
		{
			texte = textSplitter(locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")) as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup2", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/popups/bt_right", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			// Waits one frame after the lookup before writing the text, as the other config-driven
			// branches do.
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "noChallenge")
		{
			// Uses a fixed key rather than the XML. The challenge branch also reaches this branch
			// through resetAndSetPopup when no challenge is available.
			texte = textSplitter(locaManager.getTextLocalized("localization_407") as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup2", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/popups/bt_right", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "igloo")
		{
			// Voting popup: btVote1 and btVote2 replace btYes, which is not reassigned here and
			// keeps its earlier value.
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupIgloo", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btVote1 = GameObject.Find("btVote1");
			btVote2 = GameObject.Find("btVote2");
			GameObject txtVote = GameObject.Find("texte_inf_vote");
			// voted 1 or 2 records which option was chosen; any other value, including the default
			// 0 when the key is missing, shows the voting invitation instead.
			int voted = PlayerPrefs.GetInt("voted");
			if(voted == 1)
			{
				btVote1.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/igloo/bt_updatevoted", typeof(Texture2D)) as Texture2D;
				btVote2.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/igloo/greyedButton", typeof(Texture2D)) as Texture2D;
				// Color is a struct, so it is copied, its alpha is lowered to 0.3 and it is
				// written back. The same pattern dims every greyed element below.
				Color greyedColor = btVote2.GetComponent<GUITexture>().color;
				greyedColor.a = 0.3f;
				btVote2.GetComponent<GUITexture>().color = greyedColor;
				txtVote.GetComponent<GUIText>().text = textSplitter(locaManager.getTextLocalized("localization_469") as string);
				// Iterating a Transform visits direct children only. On the chosen button the
				// diamond icon is hidden, price1 is replaced by text 465 at font size 50, and
				// texte1 gets a fixed tint.
				foreach(Transform t in btVote1.transform)
				{
					if(t.name == "diams")
					{
						t.GetComponent<GUITexture>().enabled = false;
					}
					else {
						if(t.name == "price1")
						{
							t.GetComponent<GUIText>().text = locaManager.getTextLocalized("localization_465") as string;
							t.GetComponent<GUIText>().fontSize = 50;
						} else {
							if(t.name == "texte1")
							{
								t.GetComponent<GUIText>().color = new Color(0.39f, 0.53f, 0.33f, 1);
							}
						}
					}
				}
				// On the button that was not chosen, the icon and price are dimmed to alpha 0.3,
				// while its label is made fully opaque white so it stays readable.
				foreach(Transform t in btVote2.transform)
				{
					if(t.name == "diams")
					{
						Color diamsColor = t.GetComponent<GUITexture>().color;
						diamsColor.a = 0.3f;
						t.GetComponent<GUITexture>().color = diamsColor;
					}
					else {
						if(t.name == "price2")
						{
							Color priceColor = t.GetComponent<GUIText>().color;
							priceColor.a = 0.3f;
							t.GetComponent<GUIText>().color = priceColor;
						} else {
							if(t.name == "texte2")
							{
								t.GetComponent<GUIText>().color = new Color(1, 1, 1, 1);
							}
						}
					}
				}
			} else {
				// Mirror of the voted == 1 case with the two buttons swapped.
				if(voted == 2)
				{
					btVote2.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/igloo/bt_updatevoted", typeof(Texture2D)) as Texture2D;
					btVote1.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/igloo/greyedButton", typeof(Texture2D)) as Texture2D;
					Color greyedColor = btVote1.GetComponent<GUITexture>().color;
					greyedColor.a = 0.3f;
					btVote1.GetComponent<GUITexture>().color = greyedColor;
					txtVote.GetComponent<GUIText>().text = textSplitter(locaManager.getTextLocalized("localization_469") as string);
					foreach(Transform t in btVote2.transform)
					{
						if(t.name == "diams")
						{
							t.GetComponent<GUITexture>().enabled = false;
						}
						else {
							if(t.name == "price2")
							{
								t.GetComponent<GUIText>().text = locaManager.getTextLocalized("localization_465") as string;
								t.GetComponent<GUIText>().fontSize = 50;
							} else {
								if(t.name == "texte2")
								{
									t.GetComponent<GUIText>().color = new Color(0.39f, 0.53f, 0.33f, 1);
								}
							}
						}
					}
					foreach(Transform t in btVote1.transform)
					{
						if(t.name == "diams")
						{
							Color diamsColor = t.GetComponent<GUITexture>().color;
							diamsColor.a = 0.3f;
							t.GetComponent<GUITexture>().color = diamsColor;
						}
						else {
							if(t.name == "price1")
							{
								Color priceColor = t.GetComponent<GUIText>().color;
								priceColor.a = 0.3f;
								t.GetComponent<GUIText>().color = priceColor;
							} else {
								if(t.name == "texte1")
								{
									t.GetComponent<GUIText>().color = new Color(1, 1, 1, 1);
								}
							}
						}
					}
				} else {
					txtVote.GetComponent<GUIText>().text = textSplitter(locaManager.getTextLocalized("localization_462") as string);
					// Without network access both vote buttons are dimmed, but the popup still
					// opens.
					if(Application.internetReachability == NetworkReachability.NotReachable)
					{
						Color vote1Color = btVote1.GetComponent<GUITexture>().color;
						vote1Color.a = 0.3f;
						btVote1.GetComponent<GUITexture>().color = vote1Color;
						Color vote2Color = btVote2.GetComponent<GUITexture>().color;
						vote2Color.a = 0.3f;
						btVote2.GetComponent<GUITexture>().color = vote2Color;
					}
				}
			}
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "challenge")
		{
			// Maps total distance to a challenge tier. Below 20000 it gives tier 1, 20000 to 99999
			// gives tier 2, and 100000 or more gives tier 3; for example, 45000 gives tier 2. The
			// three tests cover every int, so levelChallenge never stays 0.
			int distanceCumul = PlayerPrefs.GetInt("cumuleDistance");
			int levelChallenge = 0;
			if(distanceCumul < 20000)
			{
				levelChallenge = 1;
			} else {
				if(distanceCumul >= 20000 && distanceCumul < 100000)
				{
					levelChallenge = 2;
				} else {
					if(distanceCumul >= 100000)
					{
						levelChallenge = 3;
					}
				}
			}
			// Requires a scene object named "achievementManager" carrying that component.
			achievementManager achievManager = GameObject.Find("achievementManager").GetComponent(typeof(achievementManager)) as achievementManager;
			// The "as" cast means a result that is not a Hashtable also becomes null and takes the
			// noChallenge path.
			Hashtable challenge = achievManager.getChallenge(levelChallenge) as Hashtable;
			if(challenge == null)
			{
				// By this point the old popup is already destroyed and popupIsActive is false. The
				// new type is handed to resetAndSetPopup, and yield break ends this coroutine
				// without pausing time.
				resetAndSetPopup("noChallenge");
				yield break;
			}
			// Convert.ToInt32 returns 0 for a null entry and throws FormatException for a
			// non-numeric string. Both values are stored in fields that remain after the popup is
			// built.
			priceChallenge = System.Convert.ToInt32(challenge["price"]);
			gainChallenge = System.Convert.ToInt32(challenge["credit"]);
			// popupChallengeType records which of three layouts is shown. Type 1 offers a new
			// challenge when none is active, type 2 covers an active but unfinished challenge, and
			// type 3 covers a finished one.
			if(PlayerPrefs.GetInt("challengeActif") < 1)
			{
				popupChallengeType = 1;
				popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupChallenge", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
				popup.name = "popup";
				btPopupNo = GameObject.Find("btNo");
				btPopupYes = GameObject.Find("btYes");
				popupIsActive = true;
				codeChallenge = challenge["codeName"] as string;
				// Diamond pricing is detected by the exact string "true", so "True" or a boolean
				// value counts as false.
				string isDiamond = challenge["isDiamond"] as string;
				if(isDiamond == "true")
				{
					moneyInDiamond = true;
					var coin1 = GameObject.Find("coin1");
					// The one-frame yields in this sequence spread the lookups over several frames
					// before the texts are written.
					yield return coin1;
					var coin2 = GameObject.Find("coin2");
					yield return coin2;
					coin1.GetComponent<GUITexture>().texture = Resources.Load("images/diamond_seul-1", typeof(Texture2D)) as Texture2D;
					coin2.GetComponent<GUITexture>().texture = Resources.Load("images/diamond_seul-1", typeof(Texture2D)) as Texture2D;
				}
				else {
					moneyInDiamond = false;
				}
				var challenge1Txt = GameObject.Find("challenge1");
				yield return challenge1Txt;
				var challenge2Txt = GameObject.Find("challenge2");
				yield return challenge2Txt;
				var prixChallengeTxt = GameObject.Find("prixChallenge");
				yield return prixChallengeTxt;
				var gainChallengeTxt = GameObject.Find("gainChallenge");
				yield return gainChallengeTxt;
				string loca1 = challenge["texte1"] as string;
				string loca2 = challenge["texte2"] as string;
				challenge1Txt.GetComponent<GUIText>().text = loca1;
				challenge2Txt.GetComponent<GUIText>().text = loca2;
				prixChallengeTxt.GetComponent<GUIText>().text = priceChallenge + "";
				gainChallengeTxt.GetComponent<GUIText>().text = gainChallenge + "";
			} else {
				string code = challenge["codeName"] as string;
				// Each challenge's completion flag is stored under its codeName; a missing key
				// reads as 0, so an unseen challenge counts as not done.
				int doneChallenge = PlayerPrefs.GetInt(code);
				if(doneChallenge < 1)
				{
					popupChallengeType = 2;
					popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupChallengeAllready", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
					popup.name = "popup";
					btPopupNo = GameObject.Find("btNo");
					btPopupYes = GameObject.Find("btYes");
					string BisDiamond = challenge["isDiamond"] as string;
					if(BisDiamond == "true")
					{
						moneyInDiamond = true;
						var Bcoin1 = GameObject.Find("coin1");
						yield return Bcoin1;
						var Bcoin2 = GameObject.Find("coin2");
						yield return Bcoin2;
						Bcoin1.GetComponent<GUITexture>().texture = Resources.Load("images/diamond_seul-1", typeof(Texture2D)) as Texture2D;
						Bcoin2.GetComponent<GUITexture>().texture = Resources.Load("images/diamond_seul-1", typeof(Texture2D)) as Texture2D;
					}
					else {
						moneyInDiamond = false;
					}
					// Read from the same entries as priceChallenge and gainChallenge, so the
					// printed values match the ones displayed below.
					int Bcost = System.Convert.ToInt32(challenge["price"]);
					int Bcredit = System.Convert.ToInt32(challenge["credit"]);
					print("Bcost = " + Bcost + " Bcredit = " + Bcredit);
					var Bchallenge1Txt = GameObject.Find("challenge1");
					yield return Bchallenge1Txt;
					var Bchallenge2Txt = GameObject.Find("challenge2");
					yield return Bchallenge2Txt;
					var BprixChallengeTxt = GameObject.Find("prixChallenge");
					yield return BprixChallengeTxt;
					var BgainChallengeTxt = GameObject.Find("gainChallenge");
					yield return BgainChallengeTxt;
					string Bloca1 = challenge["texte1"] as string;
					string Bloca2 = challenge["texte2"] as string;
					Bchallenge1Txt.GetComponent<GUIText>().text = Bloca1;
					Bchallenge2Txt.GetComponent<GUIText>().text = Bloca2;
					BprixChallengeTxt.GetComponent<GUIText>().text = priceChallenge + "";
					BgainChallengeTxt.GetComponent<GUIText>().text = gainChallenge + "";
				}
				else {
					popupChallengeType = 3;
					// The finished-challenge prefab has no price field; only coin2 and the gain
					// are updated.
					popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupChallengeDone", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
					popup.name = "popup";
					btPopupNo = GameObject.Find("btNo");
					btPopupYes = GameObject.Find("btYes");
					string CisDiamond = challenge["isDiamond"] as string;
					if(CisDiamond == "true")
					{
						moneyInDiamond = true;
						var Ccoin2 = GameObject.Find("coin2");
						yield return Ccoin2;
						Ccoin2.GetComponent<GUITexture>().texture = Resources.Load("images/diamond_seul-1", typeof(Texture2D)) as Texture2D;
					}
					else {
						moneyInDiamond = false;
					}
					var Cchallenge1Txt = GameObject.Find("challenge1");
					yield return Cchallenge1Txt;
					var Cchallenge2Txt = GameObject.Find("challenge2");
					yield return Cchallenge2Txt;
					var CgainChallengeTxt = GameObject.Find("gainChallenge");
					yield return CgainChallengeTxt;
					string Cloca1 = challenge["texte1"] as string;
					string Cloca2 = challenge["texte2"] as string;
					// Re-reads credit into gainChallenge, which gives the same value that was
					// stored above from the same entry.
					gainChallenge = System.Convert.ToInt32(challenge["credit"]);
					Cchallenge1Txt.GetComponent<GUIText>().text = Cloca1;
					Cchallenge2Txt.GetComponent<GUIText>().text = Cloca2;
					CgainChallengeTxt.GetComponent<GUIText>().text = gainChallenge + "";
				}
			}
			// Runs after whichever of the three challenge layouts was built.
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "playMemory")
		{
			// Mini-game replay offer that uses the popup3 prefab; playCasino and playPickaxe below
			// follow the same steps.
			texte = textSplitter(locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")) as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup3", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = texte;
			var txtPriceMemo = GameObject.Find("priceMiniGame");
			yield return txtPriceMemo;
			// The replay price comes from paramManager.priceReplayMiniGame, a value that all three
			// mini-game popups share.
			txtPriceMemo.GetComponent<GUIText>().text = "" + paramManager.priceReplayMiniGame;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "playCasino")
		{
			texte = textSplitter(locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")) as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup3", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = texte;
			var txtPriceCasino = GameObject.Find("priceMiniGame");
			yield return txtPriceCasino;
			txtPriceCasino.GetComponent<GUIText>().text = "" + paramManager.priceReplayMiniGame;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "playPickaxe")
		{
			texte = textSplitter(locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")) as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup3", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = texte;
			var txtPricePickaxe = GameObject.Find("priceMiniGame");
			yield return txtPricePickaxe;
			txtPricePickaxe.GetComponent<GUIText>().text = "" + paramManager.priceReplayMiniGame;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "news")
		{
			texte = textSplitter(locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")) as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup2", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			// News reuses the popup2 prefab with the "next" button texture, like goodies.
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/popups/bt_next_booster", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "moremoney")
		{
			texte = textSplitter(locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")) as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			// Points btYes at the gold-shop button texture; moremoney_game and noaction below use
			// the same texture.
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/menuUI/bt_realgold-1", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "morediamant")
		{
			texte = textSplitter(locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")) as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			// The diamond variants swap in the diamond-shop button texture instead.
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/menuUI/bt_shopdiamond", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "morediamant_game")
		{
			texte = textSplitter(locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")) as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/menuUI/bt_shopdiamond", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "moremoney_game")
		{
			texte = textSplitter(locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")) as string);
			// Logs the resolved text to the console before the popup is built.
			print("LA " + texte);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/menuUI/bt_realgold-1", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "noaction")
		{
			texte = textSplitter(locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")) as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/menuUI/bt_realgold-1", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "rateGame")
		{
			texte = textSplitter(locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")) as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			// Like the other config-driven popups, but btYes shows the rating button texture.
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/images_intro/bt_likevote", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "connectFacebook")
		{
			texte = textSplitter(locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")) as string);
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popup", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupNo = GameObject.Find("btNo");
			btPopupYes = GameObject.Find("btYes");
			// btYes shows the Facebook button texture; any login handling happens outside this
			// method.
			btPopupYes.GetComponent<GUITexture>().texture = Resources.Load("images/UI/images_intro/bt_facebook", typeof(Texture2D)) as Texture2D;
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = texte;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "infoIAP1")
		{
			// Info popups use a single close button, btCloseInfo, in place of the yes/no pair.
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupInfo", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupClose = GameObject.Find("btCloseInfo");
			var pos1 = btPopupClose.transform.position;
			// Only infoIAP1 moves the close button to x = 1000, far from the popup centre; the
			// other info popups leave it in place.
			pos1.x = 1000;
			btPopupClose.transform.position = pos1;
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			// The text is taken directly from paramManager, without passing through locaManager or
			// textSplitter.
			popupTextField.GetComponent<GUIText>().text = paramManager.textIAP1;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "infoIAP2")
		{
			// infoIAP2 to infoIAP5 share the popupInfo prefab and differ only in which
			// paramManager text they display.
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupInfo", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupClose = GameObject.Find("btCloseInfo");
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = paramManager.textIAP2;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "infoIAP3")
		{
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupInfo", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupClose = GameObject.Find("btCloseInfo");
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = paramManager.textIAP3;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "infoIAP4")
		{
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupInfo", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupClose = GameObject.Find("btCloseInfo");
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = paramManager.textIAP4;
			popupIsActive = true;
			Time.timeScale = 0;
		}
		else if (popupKind == "infoIAP5")
		{
			popup = GameObject.Instantiate(Resources.Load("Prefabs/UI/popupInfo", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10), Quaternion.identity) as GameObject;
			popup.name = "popup";
			btPopupClose = GameObject.Find("btCloseInfo");
			popupTextField = GameObject.Find("texte_popup_T");
			yield return popupTextField;
			popupTextField.GetComponent<GUIText>().text = paramManager.textIAP5;
			popupIsActive = true;
			Time.timeScale = 0;
		}
	}
}
