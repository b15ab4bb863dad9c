/*
 * Spawns albatrosses while the player sprite is high enough, then moves each bird. isFlying()
 * starts a looping coroutine. Each pass spawns at most one bird at x -40 and waits until that bird
 * has been destroyed. It then sleeps a random delay and starts the next pass. albatrossMover first
 * trails behind the sprite in the background, then swaps to the foreground and becomes collidable
 * until it drifts out of the 0–30 x range. The remaining classes run a scale pulse through iTween.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class albatrossGenerator : MonoBehaviour
{
	public GameObject obAlbatross;
	public GameObject obAlbatrossDiamant;
	private GameObject sprite;
	private GameObject albatross;
	private SpriteScript main;
	private bool moreAlbatros;
	
	
	// Use this for initialization
	public virtual void  Start()
	{
		sprite = GameObject.Find("Sprite");
		main = (SpriteScript) sprite.GetComponent(typeof(SpriteScript));
	}
	
	public virtual System.Collections.IEnumerator  isFlying(bool b)
	{
		// The integer Random.Range excludes its maximum, so the first spawn comes 5 to 24 seconds
		// after the call.
		yield return new WaitForSeconds(Random.Range(5, 25));
		moreAlbatros = main.moreAlbatros;
		StartCoroutine(generateAlbatross());
	}
	
	public virtual System.Collections.IEnumerator  generateAlbatross()
	{
		// A new bird is made only when none is alive and the sprite is above y 10. Otherwise the
		// pass goes straight to waiting.
		if(albatross == null)
		if(sprite.transform.position.y > 10){
			// The offset is an integer from -6 to 5, and the result is clamped to at least 10.
			float posY = sprite.transform.position.y + Random.Range(-6, 6);
			float posX;
			posX  = -40;
			if(posY < 10)
				posY = 10;
			
			int rand = Random.Range(0, 100);
			// rand runs from 0 to 99 and the test is inclusive. A drop rate of 10 gives 11 values
			// (0–10), so 11% of birds are diamond birds.
			if(rand<=main.dropRateAblatrosDiamond)
				albatross = (GameObject) Instantiate (obAlbatrossDiamant, new Vector3(posX, posY, -0.5f), Quaternion.identity);
			else
				albatross = (GameObject) Instantiate (obAlbatross, new Vector3(posX, posY, -0.5f), Quaternion.identity);
			
			
			albatross.transform.parent = transform;
		}
		
		// A destroyed Unity object compares equal to null, so this loop ends when the bird
		// destroys itself.
		while(albatross != null){
			yield return null;
		}
		
		
		// The later flag gives shorter gaps, 15–24 s instead of 20–34 s.
		if(moreAlbatros)
			yield return new WaitForSeconds(Random.Range(15, 25));
		else
			yield return new WaitForSeconds(Random.Range(20, 35));
		
		relaunch();
	}
	
	public virtual void  relaunch()
	{
		replay();
	}
	
	public virtual void  replay()
	{
		StartCoroutine(generateAlbatross());
	}
	
	public virtual void  Main()
	{	
	}
}

public class albatrossMover : MonoBehaviour
{
	private GameObject sprite;
	private SpriteScript spriteSc;
	private float speedBase;
	public GameObject albatrossMaterial;
	private bool dead;
	private float posY;
	private float posX;
	private bool behind = true;
	public Collider colliderMouette;
	public Collider colliderCarte;
	private float xx;
	private float baseSpeed;
	
	// Use this for initialization
	public virtual void  Awake()
	{
		sprite = GameObject.Find("Sprite");
		spriteSc = (SpriteScript) sprite.GetComponent(typeof(SpriteScript));
		speedBase = Random.Range(0.1f, 0.2f);
		
		// The bird starts 5 above the sprite, shrunk by 1.5, pushed back to z 1 and darkened. Its
		// colliders stay off until goBehond() runs.
		posY = sprite.transform.position.y + 5;
		posX = transform.position.x; 
		
		Vector3 scale = transform.localScale;
		scale.x = scale.x/1.5f;
		scale.y = scale.y/1.5f;
		transform.localScale = scale;
		
		Vector3 position = transform.position;
		position.z = 1;
		transform.position = position;
		
		iTween.ColorTo(albatrossMaterial, iTween.Hash("r", 0.3f, "g", 0.35f, "b", 0.38f, "easeType", "easeOutSine", "time", 0.1f));
		
		colliderMouette.enabled = false;
		colliderCarte.enabled = false;
		
		xx = 6;
	}
	
	public virtual void  fallDown()
	{
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	public virtual void  Update()
	{
		if(Time.timeScale>0 && !dead)
		{
			
			if(sprite.transform.position.y > 10)
				posY = Mathf.Lerp(posY, sprite.transform.position.y + Random.Range(0, 2), 1 * Time.deltaTime);
			else
				posY = Mathf.Lerp(posY, 10, 1 * Time.deltaTime);
			
			if(behind){
				// While the bird is behind, baseSpeed tracks the sprite's horizontal speed (120
				// gives 1) or is fixed at 0.5 after a death. The forward phase keeps the last
				// value.
				if(spriteSc.dead)
					baseSpeed = 0.5f;
				else
					baseSpeed = (Mathf.Abs(sprite.GetComponent<Rigidbody>().velocity.x)/120);
				posX =  Mathf.Lerp(posX, sprite.transform.position.x + 6, 0.5f * Time.deltaTime);
			}else{
				// In the forward phase, xx grows by baseSpeed and shrinks by about the same
				// velocity term, so at a steady speed the offset barely changes. For example, with
				// vx = 60, xx changes by 0.5 − 0.5008 ≈ −0.0008 per frame.
				xx = xx + baseSpeed;
				xx = xx - (sprite.GetComponent<Rigidbody>().velocity.x/119.8f );
				posX =  Mathf.Lerp(posX, sprite.transform.position.x + xx, 1 * Time.deltaTime);
				if(transform.position.x > 30)
					Destroy(gameObject);
				else if(transform.position.x < 0)
					Destroy(gameObject);
			}
			
			// The bird passes 4 ahead of the sprite only while the sprite is alive. Clearing
			// behind first makes goBehond() start once.
			if(posX > sprite.transform.position.x + 4 && behind && !spriteSc.dead){
				behind = false;
				StartCoroutine( goBehond());
			}
			
			Vector3 position = transform.position;
			position.y = posY ;
			transform.position = position;
			position = transform.position;
			position.x = posX ;
			transform.position = position;
		}	
	}
	public virtual System.Collections.IEnumerator  goBehond()
	{
		// Doubling after the 1/1.5 shrink leaves the bird at 4/3 of its prefab size. It moves to z
		// -0.1, lightens, and only becomes collidable after the 1.3 s tween.
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x*2, "y", transform.localScale.y*2,  "easeType", "easeOutSine", "time",  1.3f));
		Vector3 position = transform.position;
		position.z = -0.1f;
		transform.position = position;
		iTween.ColorTo(albatrossMaterial, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f,  "easeType", "easeOutSine", "time",  1.3f));
		yield return new WaitForSeconds(1.3f);
		
		colliderMouette.enabled = true;
		colliderCarte.enabled = true;
	}
	
	public virtual void  Main()
	{
	}
}

public class animationPingPongPingu : MonoBehaviour
{
	// Use this for initialization
	public virtual void  Start()
	{
		
	}
	
	public virtual void  Main()
	{
		
	}
}

public class animationYoyo : MonoBehaviour
{
	// Use this for initialization
	public virtual void  Start()
	{
		// The object scales between its size and 110% of it, back and forth every 0.1 s, with no
		// end.
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x*1.1f, "y", transform.localScale.y*1.1f,  "easeType", "linear", "loopType", "pingPong", "time",  0.1f));
	}
	
	// Update is called once per frame
	public virtual void  Update()
	{
	}
	
	public virtual void  Main()
	{
	}
}

public class animationYoyoTimed : MonoBehaviour
{
	/// <summary>
	/// Length in seconds of each half of the pulse. The default is 0, so set it in the inspector.
	/// </summary>
	public float timed = 0;
	
	// Use this for initialization
	public virtual void  Start()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x*1.1f, "y", transform.localScale.y*1.1f,  "easeType", "linear", "loopType", "pingPong", "time",  timed));		
	}
	
	public virtual void  Main()
	{
	}
}
