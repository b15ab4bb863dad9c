/*
 * Adjusts the horizontal scale of this object's GUITexture once, in Awake, to fit the main
 * camera's aspect ratio.
 */
using System;

[Serializable]
public class guiAutoSize : UnityEngine.MonoBehaviour
{
	public void Awake()
	{
		this.RefreshAspect();
	}

	public virtual void RefreshAspect()
	{
		// This is height over width: a 16:9 landscape view gives 0.5625.
		float inverseAspect = 1 / UnityEngine.Camera.main.aspect;
		if ((bool)((UnityEngine.Component)this).GetComponent<UnityEngine.GUITexture>().texture)
		{
			// Below unit width, the width is recomputed from the height so the texture keeps its
			// own proportions. For example, y 0.5, inverse aspect 0.5625 and a 256x128 texture
			// give x = 0.5625.
			if (((UnityEngine.Component)this).transform.localScale.x < 1)
			{
				float newWidth = ((UnityEngine.Component)this).transform.localScale.y * inverseAspect * (float)((UnityEngine.Component)this).GetComponent<UnityEngine.GUITexture>().texture.width / (float)((UnityEngine.Component)this).GetComponent<UnityEngine.GUITexture>().texture.height;
				UnityEngine.Vector3 localScale = ((UnityEngine.Component)this).transform.localScale;
				localScale.x = newWidth;
				((UnityEngine.Component)this).transform.localScale = localScale;
			}
			else if (inverseAspect > 1.4f)
			{
				float newWidth = ((UnityEngine.Component)this).transform.localScale.x + 0.1f;
				UnityEngine.Vector3 localScale = ((UnityEngine.Component)this).transform.localScale;
				localScale.x = newWidth;
				((UnityEngine.Component)this).transform.localScale = localScale;
			}
		}
	}
}
