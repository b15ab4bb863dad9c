// Stand-in for SimpleFracture, an outside script on breakable obstacles: breaking one removes it.
using UnityEngine;

public class SimpleFracture : MonoBehaviour
{
	public virtual void destroyMe(Vector3 point) { Destroy(gameObject); }
}
