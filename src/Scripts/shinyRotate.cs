/*
 * Spins the object about its local z axis at speed degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class shinyRotate : MonoBehaviour
{
	public float speed;

	public virtual void Update()
	{
		transform.Rotate(Vector3.forward * Time.deltaTime * speed);
	}

	public virtual void Main()
	{
	}
}
