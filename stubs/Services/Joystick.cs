// Stand-in for the Standard Assets Joystick script: a finger (or the mouse) pressed on its GUITexture is held, and
// position is where it is from the texture's centre, -1..1 on each axis (zero when released). The thumb image is not moved.
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour
{
	public Vector2 position;
	private int fingerId = -1;
	private bool mouseHeld;

	public virtual void Update()
	{
		GUITexture gui = GetComponent<GUITexture>();
		Vector3? point = null;
		if (gui != null && Input.touchCount > 0)
		{
			bool fingerFound = false;
			foreach (Touch t in Input.touches)
			{
				bool ending = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
				if (fingerId == -1 && !ending && gui.HitTest(t.position)) fingerId = t.fingerId;
				if (t.fingerId != fingerId) continue;
				fingerFound = !ending;
				if (!ending) point = t.position;
			}
			if (!fingerFound) fingerId = -1;
		}
		else if (gui != null && Input.GetMouseButton(0))
		{
			fingerId = -1;
			if (!mouseHeld && gui.HitTest(Input.mousePosition)) mouseHeld = true;
			if (mouseHeld) point = Input.mousePosition;
		}
		else
		{
			fingerId = -1;
			mouseHeld = false;
		}
		position = point.HasValue ? Offset(gui.GetScreenRect(), point.Value) : Vector2.zero;
	}

	private static Vector2 Offset(Rect r, Vector3 p)
	{
		float halfW = r.width / 2, halfH = r.height / 2;
		return new Vector2(halfW > 0 ? Mathf.Clamp((p.x - r.center.x) / halfW, -1f, 1f) : 0f,
			halfH > 0 ? Mathf.Clamp((p.y - r.center.y) / halfH, -1f, 1f) : 0f);
	}
}
