/*
 * Stores a sign-in flag that other code sets through setLogged.
 */
using System;

[Serializable]
public class googlePlayInfo : UnityEngine.MonoBehaviour
{
	public bool authenticated;

	public virtual void setLogged(bool b)
	{
		this.authenticated = b;
	}
}
