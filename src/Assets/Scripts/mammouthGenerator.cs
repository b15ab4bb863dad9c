/*
 * Spawns one mammoth at a time beyond the right side of the view, near the player's height. It
 * also fades in a target marker whose height follows the mammoth's viewport height until the
 * mammoth comes on screen. isFlying starts the cycle after a random delay. generateMammouth then
 * waits until the mammoth is destroyed, pauses, and starts itself again through relaunch and
 * replay.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

[Serializable]
public class mammouthGenerator : MonoBehaviour
{
	public GameObject obMammouth;
	public GameObject cibleur;
	private GameObject sprite;
	private SpriteScript main;
	private GameObject mammouth;
	private bool cibleurVisible;
	private bool lessMammouth;
	public virtual void Awake()
	{
		// The marker starts fully transparent, so it only shows once a mammoth is spawned.
		iTween.FadeTo(cibleur, iTween.Hash(new object[] {"alpha", 0f, "easeType", "linear", "time", 0.05f}));
	}

	public virtual void Start()
	{
		sprite = GameObject.Find("Sprite");
		main = ((SpriteScript)sprite.GetComponent(typeof(SpriteScript)));
	}

	public virtual IEnumerator isFlying(bool b)
	{
		// The int overload of Random.Range excludes the max, so the delay is 10 to 19 whole
		// seconds; the argument b is not read.
		yield return new WaitForSeconds(UnityEngine.Random.Range(10, 20));
		lessMammouth = main.lessMammouth;
		StartCoroutine(generateMammouth());
	}

	public virtual void FixedUpdate()
	{
		Vector3 pos = default(Vector3);
		if (mammouth != null && cibleur.active)
		{
			// The marker's y is set to the mammoth's viewport y (0 to 1), not to its world height.
			pos = Camera.main.WorldToViewportPoint(mammouth.transform.position);
			var moove = pos.y;
			Vector3 cibleurPos = cibleur.transform.position;
			float newY;
			cibleurPos.y = newY = moove;
			Vector3 newPos;
			cibleur.transform.position = newPos = cibleurPos;
		}

		// pos stays zero while no mammoth exists, so this fades the marker then too; with a
		// mammoth it fades once the viewport x drops below 1, as the mammoth enters the view.
		if (cibleurVisible && !(pos.x >= 1))
		{
			iTween.FadeTo(cibleur, iTween.Hash(new object[] {"alpha", 0f, "easeType", "linear", "time", 0.2f}));
			cibleurVisible = false;
		}

		if (main.dead && cibleurVisible)
		{
			iTween.FadeTo(cibleur, iTween.Hash(new object[] {"alpha", 0f, "easeType", "linear", "time", 0.2f}));
			cibleurVisible = false;
			Destroy(mammouth);
		}
	}

	public virtual IEnumerator generateMammouth()
	{
		if (mammouth == null)
		{
			if (!(sprite.transform.position.y <= 10) && !main.dead)
			{
				mammouth = (GameObject)Instantiate(obMammouth, new Vector3(1000, 1000, 20), Quaternion.identity);
				var posy = sprite.transform.position.y;
				var posx = default(float);
				// The height is the player's y floored at 30 (12 gives 30, 45 gives 45), plus an
				// integer offset from -2 to 1.
				if (!(posy >= 30))
				{
					posy = 30;
				}

				posx = 120;
				var pos = new Vector3(posx, posy + UnityEngine.Random.Range(-2, 2), -0.5f);
				mammouth.transform.position = pos;
				mammouth.transform.parent = transform;
				foreach (Transform t in cibleur.transform)
				{
					// The fade-in only starts while a child is below 0.4 alpha, so an already
					// visible marker is not faded again.
					if (!(t.GetComponent<GUITexture>().color.a >= 0.4f))
					{
						cibleurVisible = true;
						iTween.FadeTo(cibleur, iTween.Hash(new object[] {"alpha", 0.5f, "easeType", "linear", "time", 0.3f}));
					}
				}

				cibleur.SetActiveRecursively(true);
			}
		}

		// This polls every frame until the mammoth is destroyed by its mover or by the death check
		// in FixedUpdate.
		while (mammouth != null)
		{
			yield return null;
		}

		if (lessMammouth)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(15, 25));
		}
		else
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(5, 10));
		}

		relaunch();
	}

	public virtual void relaunch()
	{
		replay();
	}

	public virtual void replay()
	{
		StartCoroutine(generateMammouth());
	}

	public virtual void Main()
	{
	}
}
