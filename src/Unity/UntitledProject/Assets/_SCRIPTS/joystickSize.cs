/*
 * On screens taller than 1000 pixels, sets this object's GUITexture to a square whose size depends
 * on the screen height, centred on the object's position.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class joystickSize : UnityEngine.MonoBehaviour
{
	private UnityEngine.GUITexture gui;

	public bool isCercle;

	public void Start()
	{
		// Smaller screens keep the inset set in the editor.
		if (UnityEngine.Screen.height > 1000)
		{
			this.gui = (UnityEngine.GUITexture)((UnityEngine.Component)this).GetComponent(typeof(UnityEngine.GUITexture));
			float size = default(float);
			UnityEngine.Rect inset;
			if (!this.isCercle)
			{
				// This is integer division, so a height of 1080 gives 154. The circle branch
				// divides by 3.5f and keeps the fraction, giving about 308.6.
				size = UnityEngine.Screen.height / 7;
				// Rect is a struct, so each field is changed on a copy that is then written back
				// to pixelInset.
				inset = this.gui.pixelInset;
				inset.height = size;
				this.gui.pixelInset = inset;
				inset = this.gui.pixelInset;
				inset.width = size;
				this.gui.pixelInset = inset;
				inset = this.gui.pixelInset;
				// An offset of half the size centres the square on the object's position.
				inset.x = -(size / 2);
				this.gui.pixelInset = inset;
				inset = this.gui.pixelInset;
				inset.y = -(size / 2);
				this.gui.pixelInset = inset;
			}
			else
			{
				size = UnityEngine.Screen.height / 3.5f;
				inset = this.gui.pixelInset;
				inset.height = size;
				this.gui.pixelInset = inset;
				inset = this.gui.pixelInset;
				inset.width = size;
				this.gui.pixelInset = inset;
				inset = this.gui.pixelInset;
				inset.x = -(size / 2);
				this.gui.pixelInset = inset;
				inset = this.gui.pixelInset;
				inset.y = -(size / 2);
				this.gui.pixelInset = inset;
			}
		}
	}
}
