/*
 * Runs startup as a coroutine. It records a build flag, then makes sure each shared manager object
 * exists, finding it by name or instantiating its prefab. It waits for the localization and
 * parameter managers to finish loading, seeds default item preferences and shows the first image.
 * Update then animates listImage by global time. When looping is off, the first wrap back to frame
 * 0 starts a shrink tween whose completion sends fadeIn to the fade object.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class loadingScreen : MonoBehaviour
{
	public bool releaseVersion;

	public Texture2D[] listImage;

	public int fps;

	public int totalCells;

	public bool play;

	public bool invisibleWhenStop;

	public bool loop;

	private bool firstPlay;

	public bool is3D;

	private GameObject fade;

	private bool end;

	public bool chartboostOn;

	private GameObject paramManager;

	public loadingScreen()
	{
		fps = 10;
		loop = true;
		is3D = true;
	}

	public virtual IEnumerator Start()
	{
		if (releaseVersion)
		{
			// Release builds store an empty string and other builds store "_dev" under the same
			// key.
			PlayerPrefs.SetString("releaseVersion", string.Empty);
		}
		else
		{
			PlayerPrefs.SetString("releaseVersion", "_dev");
		}
		fade = GameObject.Find("fade");
		GameObject fb = GameObject.Find("FACEBOOK");
		if (!(bool)(UnityEngine.Object)fb)
		{
			fb = (GameObject)Instantiate((GameObject)Resources.Load("prefabs/FacebookAPI/FACEBOOK", typeof(GameObject)), Vector3.zero, Quaternion.identity);
		}
		GameObject locaManager = GameObject.Find("localizationManager");
		if (!(bool)(UnityEngine.Object)locaManager)
		{
			locaManager = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/localizationManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			// Renaming drops the "(Clone)" suffix Instantiate adds, so later GameObject.Find calls
			// by this name succeed.
			locaManager.name = "localizationManager";
		}
		localizationManager locaScript = (localizationManager)locaManager.GetComponent(typeof(localizationManager));
		// Yields one frame at a time until localization reports loaded, so the remaining managers
		// are not created before then.
		while (!locaScript.loaded)
		{
			yield return null;
		}
		GameObject popupManager = GameObject.Find("popupManager");
		if (!(bool)(UnityEngine.Object)popupManager)
		{
			popupManager = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/popupManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			popupManager.name = "popupManager";
		}
		paramManager = GameObject.Find("parameterManager");
		if (!(bool)(UnityEngine.Object)paramManager)
		{
			paramManager = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/parameterManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			paramManager.name = "parameterManager";
		}
		parameterManager paramScript = (parameterManager)paramManager.GetComponent(typeof(parameterManager));
		// Same wait for parameters, which holds back the achievement, action and IAP managers.
		while (!paramScript.allLoaded)
		{
			yield return null;
		}
		GameObject achievementManager = GameObject.Find("achievementManager");
		if (!(bool)(UnityEngine.Object)achievementManager)
		{
			achievementManager = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/achievementManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			achievementManager.name = "achievementManager";
		}
		GameObject actionManager = GameObject.Find("actionManager");
		if (!(bool)(UnityEngine.Object)actionManager)
		{
			actionManager = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/actionManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			actionManager.name = "actionManager";
		}
		GameObject inAppManager = GameObject.Find("IAPmanager");
		if (!(bool)(UnityEngine.Object)inAppManager)
		{
			inAppManager = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/IAPmanager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			inAppManager.name = "IAPmanager";
		}
		// Only betterItem_0 is checked, so the five slots are set to -1 only while that key is
		// absent.
		if (!PlayerPrefs.HasKey("betterItem_0"))
		{
			PlayerPrefs.SetInt("betterItem_0", -1);
			PlayerPrefs.SetInt("betterItem_1", -1);
			PlayerPrefs.SetInt("betterItem_2", -1);
			PlayerPrefs.SetInt("betterItem_3", -1);
			PlayerPrefs.SetInt("betterItem_4", -1);
		}
		// Requires at least one image; frame 0 is shown until Update takes over.
		Texture2D tex = (Texture2D)listImage[0];
		if (is3D)
		{
			((Renderer)GetComponent(typeof(Renderer))).material.mainTexture = (Texture)tex;
		}
		else
		{
			((GUITexture)GetComponent(typeof(GUITexture))).texture = (Texture)tex;
		}
	}

	public virtual void playAnimation(bool b)
	{
		play = b;
		// Stopping hides the Renderer only when invisibleWhenStop is set; if it stays enabled,
		// Update keeps animating.
		if (play)
		{
			((Renderer)GetComponent(typeof(Renderer))).enabled = true;
		}
		else if (!play && invisibleWhenStop)
		{
			((Renderer)GetComponent(typeof(Renderer))).enabled = false;
		}
	}

	public virtual void Update()
	{
		// Animates when play is set or whenever an enabled Renderer exists, and in both cases only
		// with a positive fps.
		if ((play && fps > 0) || ((bool)(UnityEngine.Object)GetComponent(typeof(Renderer)) && ((Renderer)GetComponent(typeof(Renderer))).enabled && fps > 0))
		{
			// Uses total time since startup, not since play began: at fps 10 and 12.34 s with 8
			// cells, 123 % 8 gives 3.
			int index = (int)(Time.time * fps);
			index %= totalCells;
			// firstPlay turns true once a later frame has shown, so a following index 0 means a
			// wrap. In non-loop mode this ends the animation once and starts the zoom.
			if (index == 0 && !loop && firstPlay && !end)
			{
				end = true;
				zoomOut();
			}
			// After the end, frames stop changing and the current image stays during the tween.
			if (!end)
			{
				Texture2D tex = (Texture2D)listImage[index];
				if (is3D)
				{
					((Renderer)GetComponent(typeof(Renderer))).material.mainTexture = (Texture)tex;
				}
				else
				{
					((GUITexture)GetComponent(typeof(GUITexture))).texture = (Texture)tex;
				}
			}
			if (index > 0)
			{
				firstPlay = true;
			}
		}
	}

	public virtual void zoomOut()
	{
		// Shrinks the object to zero scale over 0.4 s, after which iTween calls actionloading on
		// it.
		iTween.ScaleTo(gameObject, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0,
			"easeType",
			"linear",
			"time",
			0.4f,
			"oncomplete",
			"actionloading"
		}));
	}

	public virtual void actionloading()
	{
		// Depends on fade having been found in Start.
		fade.SendMessage("fadeIn", "intro");
	}

	public virtual void Main()
	{
	}
}
