/*
 * Plays a flipbook animation at fps frames per second, counted from startTime, by swapping the
 * texture on this object's renderer material, or on its GUITexture when is3D is false. Start shows
 * the first frame of listImage. changeAnimation switches to listImage2 and restarts the clock.
 * playAnimation toggles visibility and the looping sound. A non-looping animation destroys its
 * object once the frames wrap back to the first one.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using Boo.Lang;
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
[System.Serializable]
public class animator : MonoBehaviour {
	public Texture2D[] listImage;
	public Texture2D[] listImage2;
	private Texture2D[] currentAnimation;
	public int fps = 10;
	public int totalCells;
	public bool play;
	public bool invisibleWhenStop = true;
	public bool loop = true;
	private bool firstPlay;
	public bool is3D = true;
	private float startTime;
	public AudioClip mySound;
	private AudioSource obSound;
	public virtual void  Start (){
		startTime = Time.time;
		currentAnimation = listImage;
		Texture2D texture = (Texture2D)currentAnimation[0];
		if (is3D) GetComponent<Renderer>().material.mainTexture = texture; else GetComponent<GUITexture>().texture = texture;
		// Only an object named fxMissile gets a looping AudioSource, so playAnimation checks the
		// same name before it touches obSound.
		if (gameObject.name == "fxMissile" && mySound != null) {
			obSound = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
			obSound.volume = 1;
			obSound.loop = true;
			obSound.clip = mySound;
		}
	}

	public virtual void  playAnimation ( bool b  ){
		play = b;
		if (play) {
			GetComponent<Renderer>().enabled = true;
			if (gameObject.name == "fxMissile" && mySound != null) obSound.Play();
		} else if (!play && invisibleWhenStop) {
			if (gameObject.name == "fxMissile" && mySound != null) obSound.Stop();
			GetComponent<Renderer>().enabled = false;
		}
	}

	public virtual void  changeAnimation (  ){
		startTime = Time.time;
		currentAnimation = listImage2 as Texture2D[];
		totalCells = currentAnimation.Length;
	}

	public virtual void  Update (  ){
		// Frames advance while play is set, or for any object other than fxMissile while its
		// renderer is visible.
		if ((play && fps>0) || (GetComponent<Renderer>() && GetComponent<Renderer>().enabled && fps>0 && gameObject.name != "fxMissile")) {
			// totalCells comes from the inspector or from changeAnimation. Example: with fps 10,
			// 0.37 s elapsed gives index 3; with totalCells 4, 0.45 s gives 4 % 4 = 0.
			int index =(int) ((Time.time - startTime) * fps);
			index %= totalCells;

			// firstPlay is set only after a later frame has shown, so index 0 here means the
			// sequence has wrapped, not that it has just begun.
			if (index == 0 && !loop && firstPlay && invisibleWhenStop) Destroy(gameObject);

			Texture2D texture = (Texture2D)currentAnimation[index];
			if (is3D) GetComponent<Renderer>().material.mainTexture = texture; else GetComponent<GUITexture>().texture = texture;
			if (index>0) firstPlay = true;
		}
	}

	public virtual void Main (){
	}

}
