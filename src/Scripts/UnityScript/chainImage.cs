/*
 * Drives a GUITexture flipbook taken from one of eight texture arrays, advancing one frame every
 * 1/fps seconds since oldTime. setAnimation switches the sequence and restarts its clock. Once the
 * last frame is reached after a random hold of 4 to 14 seconds, the component picks its next
 * sequence on its own.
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
public class chainImage : MonoBehaviour {
	public int fps = 10;
	public int totalCells;
	private UnityScript.Lang.Array selectedAnimation;
	private float oldTime;
	private int currentIndex;
	public bool loopMode = true;
	public bool invert;
	private Vector3 scaleOrigine;
	public Texture[] animation1;
	public Texture[] animation2;
	public Texture[] animation3;
	public Texture[] animation4;
	public Texture[] animation5;
	public Texture[] animation6;
	public Texture[] animation7;
	public Texture[] animation8;
	public UnityScript.Lang.Array listAnimation = new UnityScript.Lang.Array();
	private int lastId;
	private float randTimer;
	public virtual void  Awake (){
		// The push order fixes the ids that setAnimation takes: animation1 is id 0 and animation8
		// is id 7.
		listAnimation.Push(animation1);
		listAnimation.Push(animation2);
		listAnimation.Push(animation3);
		listAnimation.Push(animation4);
		listAnimation.Push(animation5);
		listAnimation.Push(animation6);
		listAnimation.Push(animation7);
		listAnimation.Push(animation8);

		selectedAnimation = (UnityScript.Lang.Array) animation1;
		totalCells = selectedAnimation.length;
	}

	public virtual void  Update (  ){
		SetSpriteAnimation(selectedAnimation,fps);
	}

	public virtual void  setFPS ( int nb  ){
		fps = nb;
	}

	public virtual void  setAnimation ( int id  ){
		lastId = id;
		selectedAnimation = Boo.Lang.Runtime.RuntimeServices.Coerce(listAnimation[id], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array;
		totalCells = selectedAnimation.length;
		oldTime = Time.time;
		randTimer = UnityEngine.Random.Range(4,15);
	}

	public virtual void  setLoopMode ( bool  _bool  ){
		loopMode = _bool;
	}

	public virtual void  setInvert ( bool  _bool  ){
		invert = _bool;
	}

	public virtual void  SetSpriteAnimation ( UnityScript.Lang.Array selectedAnimation ,  int fps  ){
		int index =(int) ((Time.time - oldTime) * fps);
		// In loop mode the frame wraps; otherwise it holds on the last frame. With 5 cells, fps 10
		// and 0.8 s elapsed, index 8 becomes 3 when looping and 4 when not.
		if (loopMode) index %= totalCells; else if (index < totalCells) index %= totalCells; else index = totalCells - 1;
		if (index == totalCells-1 && Time.time-oldTime>randTimer) {
			// An object named boss returns to id 1 (animation2). Any other object gets id 3 or 4,
			// because Random.Range with ints excludes its upper bound.
			if (name != "boss") {
				int rand = UnityEngine.Random.Range(0,10);
				int rand2 = UnityEngine.Random.Range(0,2);
				if (rand2==0) setAnimation (3); else setAnimation (4);
			} else setAnimation(1);

		}
		Texture texture = Boo.Lang.Runtime.RuntimeServices.Coerce(selectedAnimation[index], typeof(Texture)) as Texture;
		GetComponent<GUITexture>().texture = texture;
	}

	public virtual void Main (){
	}

}
