/*
 * Runs a memory card game: it builds a deck of texture pairs, deals the cards onto a grid with
 * iTween animations, lets the player turn two cards per turn by clicking, and counts each compared
 * pair as one attempt. Start fills the texture pool and the paired deck, then starts the dealing
 * coroutine. Clicks are accepted only after dealing ends. The flags action_distrib, action_flip,
 * card_flipped and pause, together with the tab_flip list of turned pivots, are shared by Update
 * and the coroutines, and they decide which clicks are accepted. When every pair is found, the end
 * screen is shown and time is frozen.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class memory : MonoBehaviour
{

	public GameObject modelCarte;

	public Texture[] textures_char1;

	public Texture textures_dos;

	public Texture[] textures_char2;

	public Texture[] textures_char3;

	public Texture[] textures_char4;

	public Texture[] textures_char5;

	public GUIText score_txt;

	public GameObject fireworks;

	public GameObject finishFX;

	public double nb_lines;

	public double nb_colums;

	public GameObject screenEnd;

	public GameObject prefabTuto;

	public Texture textureTuto;

	/// <summary>
	/// Number of attempts. changeScore adds to it and refreshes score_txt.
	/// </summary>
	private uint score = ((uint)0);

	/// <summary>
	/// Pool of distinct candidate textures. Start removes each texture it picks, so no texture is
	/// used for two pairs.
	/// </summary>
	private UnityScript.Lang.Array textures;

	/// <summary>
	/// Every dealt card root. Half its length is the pair count that ends the game.
	/// </summary>
	private UnityScript.Lang.Array tab_cards;

	/// <summary>
	/// True while cards are being dealt. Update ignores clicks until distribution clears it.
	/// </summary>
	private bool action_distrib = true;

	private bool action_flip;

	/// <summary>
	/// Cards turned this turn. It is raised at the start of each flip, so a third click is refused
	/// before the animation ends. animationWin and flipBackCards reset it to 0.
	/// </summary>
	private uint card_flipped = ((uint)0);

	private float timer_flip = 0.25f;

	private float timer_distrib = 0.35f;

	private float timer_see_card = 1.25f;

	/// <summary>
	/// Pivots turned face up in the current turn. They are compared once the list holds two.
	/// </summary>
	private UnityScript.Lang.Array tab_flip;

	/// <summary>
	/// Deck with each chosen texture present twice. distribution removes one entry at random for
	/// each dealt card.
	/// </summary>
	private UnityScript.Lang.Array tabTexture;

	private string txt_nbcoup = "Nombre de Coups ";

	private uint nb_pairs = ((uint)0);

	public AudioClip[] mesSons;

	/// <summary>
	/// A value of 1 silences playSoundFx. It is set through changeSound.
	/// </summary>
	private int mute_sfx;

	private bool pause;

	public virtual void changeSound(int nb)
	{
		mute_sfx = nb;
		return;
	}

	/// <summary>
	/// Plays clip nb of mesSons once. The shown calls use 0 for a flip, 1 for a match, 2 for a
	/// miss, 3 for dealing and 4 for the end.
	/// </summary>
	public virtual void playSoundFx(uint nb)
	{
		if (mute_sfx != 1)
		{
			GetComponent<AudioSource>().PlayOneShot(mesSons[(int)nb]);
		}
		return;
	}

	public virtual void unPause()
	{
		pause = false;
		return;
	}

	public virtual void putPause()
	{
		pause = true;
		return;
	}

	/// <summary>
	/// Shows the tutorial image in the middle of the screen, because a GUITexture position is read
	/// in viewport coordinates.
	/// </summary>
	public virtual void displayTuto()
	{
		GameObject gameObject = (GameObject)Instantiate(prefabTuto, new Vector3(0.5f, 0.5f, (float)10), Quaternion.identity);
		gameObject.GetComponent<GUITexture>().texture = textureTuto;
		gameObject.name = "Tuto";
		return;
	}

	/// <summary>
	/// Setting timeScale to 0 also stops the WaitForSeconds-based coroutines and the tweens. The
	/// end screen receives the score text and two messages.
	/// </summary>
	public virtual void displayEnd()
	{
		pause = true;
		Time.timeScale = 0.0f;
		GameObject gameObject = (GameObject)Instantiate(screenEnd, new Vector3(0.5f, 0.5f, (float)10), Quaternion.identity);
		gameObject.SendMessage("displayScore", score + " tentatives");
		gameObject.SendMessage("changeText1", "Bravo ! tu as réussi à finir\nce memory en :");
		gameObject.SendMessage("changeText2", "Capable de faire mieux ?");
		return;
	}

	public virtual void Start()
	{
		GameObject gameObject = GameObject.Find("camera3D");
		float fieldOfView = 2.5f;
		gameObject.GetComponent<Camera>().orthographicSize = fieldOfView;
		// Adds 0, so it only draws the initial score text.
		changeScore(((uint)0));
		GetComponent<Camera>().ResetAspect();
		nb_pairs = ((uint)0);
		action_distrib = true;
		tab_cards = new UnityScript.Lang.Array();
		tab_flip = new UnityScript.Lang.Array();
		tabTexture = new UnityScript.Lang.Array();
		textures = new UnityScript.Lang.Array();
		Texture texture = null;
		// If textures_char2 is empty, the pool is all of textures_char1. Otherwise it holds five
		// textures, one picked at random from each array.
		if (textures_char2.Length == 0)
		{
			for (uint i = 0; i < textures_char1.Length; i = i + 1)
			{
				texture = textures_char1[(int)i];
				textures.Push(texture);
			}
		}
		else
		{
			chooseCharacterTexture(textures_char1);
			chooseCharacterTexture(textures_char2);
			chooseCharacterTexture(textures_char3);
			chooseCharacterTexture(textures_char4);
			chooseCharacterTexture(textures_char5);
		}
		// Each pass takes a random pool texture, adds it twice and removes it from the pool. For 4
		// columns and 3 lines the loop runs 6 times and yields 12 entries. With an odd product
		// such as 3 x 3, it stops at 10.
		while (tabTexture.length < nb_colums * nb_lines)
		{
			// Random.Range with int bounds excludes the upper bound, so index is always a valid
			// pool position.
			uint index = (uint)Mathf.Round((float)UnityEngine.Random.Range(0, textures.length));
			texture = textures[(int)index] as Texture;
			tabTexture.Push(texture);
			tabTexture.Push(texture);
			textures.Splice((int)index, 1);
		}
		startGame();
		return;
	}

	public virtual void startGame()
	{
		StartCoroutine(distribution());
		return;
	}

	public virtual void chooseCharacterTexture(Texture[] tex)
	{
		// The int overload gives an index from 0 to Length - 1.
		uint index = (uint)Mathf.Round((float)UnityEngine.Random.Range(0, tex.Length));
		Texture texture = tex[(int)index];
		textures.Push(texture);
		return;
	}

	public virtual void changeScore(uint nb)
	{
		score = score + nb;
		score_txt.text = txt_nbcoup + score;
		return;
	}

	/// <summary>
	/// Deals the grid column by column, line by line. It places one card every half timer_distrib,
	/// then clears action_distrib.
	/// </summary>
	public virtual IEnumerator distribution()
	{
		float espacex = 0.07f;
		float espacey = 0.19f;
		float zoomX = 2;
		float zoomY = 2;
		playSoundFx(((uint)3));
		for (uint col = 0; col < nb_colums; col++)
		{
			for (uint line = 0; line < nb_lines; line++)
			{
				GameObject card = (GameObject)Instantiate(modelCarte, new Vector3((float)0, (float)0, (float)0), Quaternion.identity);
				card.name = "cards";
				// Cards shrink as lines increase. With 4 lines, 2.9 / 4 = 0.725. With 2 lines the
				// value would be 1.45, which is capped at 1.15.
				float pourc = (float)(2.9f / nb_lines);
				if (!(pourc <= 1.15f))
				{
					pourc = 1.15f;
				}
				// Uses the prefab's own scale, read before the card is enlarged for its entry
				// animation.
				float scaleX = card.transform.localScale.x * pourc;
				float scaleY = card.transform.localScale.y * pourc;
				float card_size_x = scaleX + espacex * pourc;
				float card_size_y = scaleY + espacey * pourc;
				// startx and starty center the grid on x = 0.5 and y = 0.65. Each card sits one
				// card_size step further per column or line.
				double startx = 0.5f - card_size_x * nb_colums / 2;
				double starty = 0.3f - card_size_y * nb_lines / 2 + 0.35f;
				float posx = (float)(startx + (int)col * card_size_x);
				float posy = (float)(starty + (int)line * card_size_y);
				Vector3 pos = new Vector3(posx, posy, (float)0);
				// Drawing and splicing from tabTexture puts each paired texture on two cards.
				int rand = (int)Mathf.Round((float)UnityEngine.Random.Range(0, tabTexture.length));
				Texture tex = tabTexture[rand] as Texture;
				GameObject pivot = getGameObject(card, "pivot");
				GameObject face = getGameObject(pivot, "face");
				GameObject dos = getGameObject(pivot, "dos");
				face.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
				dos.GetComponent<Renderer>().material.SetTexture("_MainTex", textures_dos);
				// The face's second material is an overlay whose alpha starts at 0. clignoteWrong
				// blinks it.
				Color color = face.GetComponent<Renderer>().materials[1].GetColor("_Color");
				color.a = 0;
				face.GetComponent<Renderer>().materials[1].SetColor("_Color", color);
				tabTexture.Splice(rand, 1);
				tab_cards.Push(card);
				// Cards fly in from (-4, -3, -7) at double size and ease to their slot, their
				// final scale and a random tilt.
				card.transform.position = new Vector3((float)(-4), (float)(-3), (float)(-7));
				card.transform.localScale = new Vector3(zoomX, zoomY, (float)0);
				iTween.MoveTo(card, iTween.Hash("y", pos.y, "x", pos.x, "z", 0, "time", timer_distrib, "easetype", "easeOutSine"));
				// The int overload gives a tilt from -7 to 6 degrees.
				float rotz = UnityEngine.Random.Range(-7, 7);
				iTween.RotateTo(card, iTween.Hash("z", rotz, "time", timer_distrib, "easetype", "easeOutSine"));
				iTween.ScaleTo(card, iTween.Hash("y", scaleY, "x", scaleX, "time", timer_distrib, "easetype", "easeOutSine"));
				// Waiting half the tween time lets consecutive cards overlap in flight.
				yield return new WaitForSeconds(timer_distrib / 2);
			}
		}
		action_distrib = false;
	}

	public virtual void Update()
	{
		if (pause)
		{
			return;
		}
		// A flip starts only when the game is not paused, fewer than two cards are turned, dealing
		// is over and no flip animation is running.
		if (Input.GetMouseButtonDown(0) && card_flipped < 2 && !action_distrib && !action_flip)
		{
			StartCoroutine(flipCard());
		}
		return;
	}

	/// <summary>
	/// Blinks the face overlay three times, 0.1 s per step. It expects a pivot, since face is a
	/// direct child of the pivot.
	/// </summary>
	public virtual IEnumerator clignoteWrong(GameObject card)
	{
		GameObject face = getGameObject(card, "face");
		Color color = face.GetComponent<Renderer>().materials[1].GetColor("_Color");
		color.a = 0.2f;
		face.GetComponent<Renderer>().materials[1].SetColor("_Color", color);
		yield return new WaitForSeconds(0.1f);
		color.a = 0;
		face.GetComponent<Renderer>().materials[1].SetColor("_Color", color);
		yield return new WaitForSeconds(0.1f);
		color.a = 0.2f;
		face.GetComponent<Renderer>().materials[1].SetColor("_Color", color);
		yield return new WaitForSeconds(0.1f);
		color.a = 0;
		face.GetComponent<Renderer>().materials[1].SetColor("_Color", color);
		yield return new WaitForSeconds(0.1f);
		color.a = 0.2f;
		face.GetComponent<Renderer>().materials[1].SetColor("_Color", color);
		yield return new WaitForSeconds(0.1f);
		color.a = 0;
		face.GetComponent<Renderer>().materials[1].SetColor("_Color", color);
	}

	/// <summary>
	/// Raycasts the click up to 100 units. Only a hit on a card root whose pivot is face down
	/// starts a flip.
	/// </summary>
	public virtual IEnumerator flipCard()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = default(RaycastHit);
		if (Physics.Raycast(ray, out hit, (float)100))
		{
			string theName = hit.collider.gameObject.name;
			GameObject theCard = getGameObject(hit.collider.gameObject, "pivot");
			if (theName == "cards")
			{
				Vector3 rot = theCard.transform.rotation.eulerAngles;
				// Face-down pivots sit at y = 180. Turned and matched ones sit at 0, so they are
				// ignored here.
				if (UnityScript.Lang.UnityBuiltins.parseInt(rot.y) == 180)
				{
					playSoundFx(((uint)0));
					action_flip = true;
					card_flipped = card_flipped + 1;
					// Pulses to 0.8 and back, then turns face up. The whole flip takes 2 x
					// timer_flip, which is 0.5 s.
					iTween.ScaleTo(theCard, iTween.Hash("y", 0.8f, "x", 0.8f, "time", timer_flip / 2, "easetype", "easeOutSine"));
					yield return new WaitForSeconds(timer_flip / 2);
					iTween.ScaleTo(theCard, iTween.Hash("y", 1, "x", 1, "time", timer_flip / 2, "easetype", "easeOutSine"));
					yield return new WaitForSeconds(timer_flip / 2);
					iTween.RotateTo(theCard, iTween.Hash("y", 0, "time", timer_flip, "easetype", "easeOutSine"));
					yield return new WaitForSeconds(timer_flip);
					// Moves the card root to z = -8 while it is face up. putZeroPlan later returns
					// it to 0.
					putFirstPlan(hit.collider.gameObject);
					action_flip = false;
					tab_flip.Push(theCard);
					// checkPair runs only on the second card. On a miss, both cards stay visible
					// for timer_see_card. card_flipped stays at 2 meanwhile, so no click is taken.
					if (tab_flip.length == 2 && !checkPair())
					{
						yield return new WaitForSeconds(timer_see_card);
						StartCoroutine(flipBackCards());
					}
				}
			}
		}
	}

	public virtual void putFirstPlan(GameObject obj)
	{
		Vector3 position = obj.transform.position;
		position.z = -8;
		obj.transform.position = position;
		return;
	}

	public virtual void putZeroPlan(GameObject obj)
	{
		Vector3 position = obj.transform.position;
		position.z = 0;
		obj.transform.position = position;
		return;
	}

	/// <summary>
	/// Compares the face texture names of the two turned pivots. Every comparison costs one
	/// attempt. It starts the match or miss animation and reports the result to flipCard.
	/// </summary>
	public virtual bool checkPair()
	{
		GameObject gameObject = getGameObject(tab_flip[0] as GameObject, "face");
		GameObject gameObject2 = getGameObject(tab_flip[1] as GameObject, "face");
		string str = gameObject.GetComponent<Renderer>().material.GetTexture("_MainTex").name;
		string str2 = gameObject2.GetComponent<Renderer>().material.GetTexture("_MainTex").name;
		changeScore(((uint)1));
		bool result;
		if (str == str2)
		{
			nb_pairs = nb_pairs + 1;
			StartCoroutine(animationWin());
			result = true;
		}
		else
		{
			StartCoroutine(animationLose());
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Bounces both pivots to 1.5 and back, returns the roots to z = 0 and clears the turn. The
	/// pivots keep y rotation 0, so the pair stays face up. The game ends when nb_pairs reaches
	/// half the card count, for example 6 of 12.
	/// </summary>
	public virtual IEnumerator animationWin()
	{
		playSoundFx(((uint)1));
		GameObject c1 = tab_flip[0] as GameObject;
		GameObject c2 = tab_flip[1] as GameObject;
		iTween.ScaleTo(c1, iTween.Hash("y", 1.5f, "x", 1.5f, "time", timer_flip, "easetype", "easeOutSine"));
		iTween.ScaleTo(c2, iTween.Hash("y", 1.5f, "x", 1.5f, "time", timer_flip, "easetype", "easeOutSine"));
		yield return new WaitForSeconds(timer_flip);
		iTween.ScaleTo(c1, iTween.Hash("y", 1, "x", 1, "time", timer_flip, "easetype", "easeOutSine"));
		iTween.ScaleTo(c2, iTween.Hash("y", 1, "x", 1, "time", timer_flip, "easetype", "easeOutSine"));
		yield return new WaitForSeconds(timer_flip);
		putZeroPlan(c1.transform.parent.gameObject);
		putZeroPlan(c2.transform.parent.gameObject);
		action_flip = false;
		card_flipped = ((uint)0);
		tab_flip = new UnityScript.Lang.Array();
		if (nb_pairs == tab_cards.length / 2)
		{
			yield return new WaitForSeconds(1.5f);
			playSoundFx(((uint)4));
			displayEnd();
		}
	}

	/// <summary>
	/// Shakes the two pivots in opposite directions around their start x, by 0.09 and then 0.05,
	/// for 0.5 s. That is shorter than timer_see_card, so it ends before flipBackCards.
	/// </summary>
	public virtual IEnumerator animationLose()
	{
		playSoundFx(((uint)2));
		GameObject c1 = tab_flip[0] as GameObject;
		GameObject c2 = tab_flip[1] as GameObject;
		float posx1 = c1.transform.position.x;
		float posx2 = c2.transform.position.x;
		iTween.MoveTo(c1, iTween.Hash("x", posx1 + 0.09f, "time", 0.1f, "easetype", "easeOutSine"));
		iTween.MoveTo(c2, iTween.Hash("x", posx2 - 0.09f, "time", 0.1f, "easetype", "easeOutSine"));
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(c1, iTween.Hash("x", posx1 - 0.09f, "time", 0.1f, "easetype", "easeOutSine"));
		iTween.MoveTo(c2, iTween.Hash("x", posx2 + 0.09f, "time", 0.1f, "easetype", "easeOutSine"));
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(c1, iTween.Hash("x", posx1 + 0.05f, "time", 0.1f, "easetype", "easeOutSine"));
		iTween.MoveTo(c2, iTween.Hash("x", posx2 - 0.05f, "time", 0.1f, "easetype", "easeOutSine"));
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(c1, iTween.Hash("x", posx1 - 0.05f, "time", 0.1f, "easetype", "easeOutSine"));
		iTween.MoveTo(c2, iTween.Hash("x", posx2 + 0.05f, "time", 0.1f, "easetype", "easeOutSine"));
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(c1, iTween.Hash("x", posx1, "time", 0.1f, "easetype", "easeOutSine"));
		iTween.MoveTo(c2, iTween.Hash("x", posx2, "time", 0.1f, "easetype", "easeOutSine"));
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Turns every pivot in tab_flip back to y 180. action_flip blocks clicks until the turn
	/// completes and the state is reset.
	/// </summary>
	public virtual IEnumerator flipBackCards()
	{
		action_flip = true;
		for (int i = 0; i < tab_flip.length; i++)
		{
			GameObject theCard = tab_flip[i] as GameObject;
			putZeroPlan(theCard.transform.parent.gameObject);
			iTween.RotateTo(theCard, iTween.Hash("y", 180, "time", timer_flip, "easetype", "easeOutSine"));
		}
		yield return new WaitForSeconds(timer_flip);
		action_flip = false;
		card_flipped = ((uint)0);
		tab_flip = new UnityScript.Lang.Array();
	}

	/// <summary>
	/// Searches only direct children and returns the first one with that name, or null if none
	/// match.
	/// </summary>
	public virtual GameObject getGameObject(GameObject go,
		string childName
	)
	{
		foreach (Transform transform in go.transform)
		{
			if (transform.name == childName)
			{
				return transform.gameObject;
			}
		}
		return null;
	}

	public virtual void Main()
	{
	}
}
