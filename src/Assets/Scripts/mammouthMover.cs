/*
 * Moves a mammoth left at a speed tied to the player's horizontal velocity while easing its height
 * toward the player's. Calling fallDown makes it fall. It destroys itself past x -30, or after
 * falling once it is more than 20 below the player.
 */
using System;
using UnityEngine;

[Serializable]
public class mammouthMover : MonoBehaviour
{
	private GameObject sprite;
	private float speedBase;
	private bool dead;
	private float posY;
	public AudioClip soundMammuth;
	public virtual void Awake()
	{
		sprite = GameObject.Find("Sprite");
		speedBase = UnityEngine.Random.Range(0.1f, 0.2f);
		posY = sprite.transform.position.y;
	}

	public virtual void fallDown()
	{
		// This guard keeps repeated calls from adding another Rigidbody or replaying the sound.
		if (dead)
		{
			return;
		}

		GetComponent<AudioSource>().PlayOneShot(soundMammuth);
		dead = true;
		gameObject.AddComponent(typeof(Rigidbody));
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().AddForce(Vector3.up * -200);
		GetComponent<Rigidbody>().AddTorque(Vector3.forward * -160, ForceMode.Impulse);
	}

	public virtual void Update()
	{
		if (!(Time.timeScale <= 0) && !dead)
		{
			// There is no deltaTime, so this is a per-frame step: player x velocity 30 and base
			// 0.15 give 30/150 + 0.15 = 0.35 units left each frame.
			gameObject.transform.Translate(-Vector3.right * (sprite.GetComponent<Rigidbody>().velocity.x / 150 + speedBase))
			;
			if (!(sprite.transform.position.y <= 10))
			{
				posY = Mathf.Lerp(posY, sprite.transform.position.y, 0.8f * Time.deltaTime);
			}
			else
			{
				// When the player is at or below height 10, the mammoth eases toward 10 instead of
				// following them down.
				posY = Mathf.Lerp(posY, 10, 0.8f * Time.deltaTime);
			}

			var tempPos = gameObject.transform.position;
			float newY;
			tempPos.y = newY = posY;
			Vector3 newPos;
			gameObject.transform.position = newPos = tempPos;
			if (!(gameObject.transform.position.x >= -30))
			{
				Destroy(gameObject);
			}
		}

		if (dead)
		{
			if (!(sprite.transform.position.y - gameObject.transform.position.y <= 20))
			{
				Destroy(gameObject);
			}
		}
	}

	public virtual void Main()
	{
	}
}
