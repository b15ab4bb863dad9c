/*
 * On Start, finds or creates the musicIntro object and sets its AudioSource volume to zero,
 * silencing it while leaving it in the scene.
 */
using System;
using UnityEngine;

[Serializable]
public class video : MonoBehaviour
{
	public virtual void Start()
	{
		GameObject val = GameObject.Find("musicIntro");
		if (!(bool)(UnityEngine.Object)val)
		{
			val = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/musicIntro", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			val.name = "musicIntro";
		}
		val.GetComponent<AudioSource>().volume = (float)0;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
