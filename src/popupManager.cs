/*
 * Coroutines spawn a burst of coin prefabs, one every 0.05 seconds, each sent "launch" with a
 * destination: moneyAnimation2 sends coins from a given object to "coinBarre", moneyAnimation does
 * the reverse.
 */
using System;
using System.Collections;
using Prime31;
using System.Collections.Generic;
using UnityEngine;

public partial class popupManager : MonoBehaviour
{
	public virtual IEnumerator moneyAnimation2 (int nb, GameObject ob)
	{
		GameObject coinOB = ob;
		
		Vector3 pos = ob.transform.position;
		
		// Spawn depth is fixed at z 70 whatever the source's depth.
		pos.z = 70;
		for(int i = 0; i < nb; i++)
		{
			GameObject c = UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/UI/coin2DShop"), pos, Quaternion.identity);
		
			c.SendMessage("launch", GameObject.Find("coinBarre"));
		
			yield return new WaitForSeconds(.05f);
		}
		
		yield return new WaitForSeconds(1);
	}
	
		public virtual IEnumerator moneyAnimation (int nb, GameObject ob)
	{
		GameObject coinOB = GameObject.Find("coinBarre");
		
		Vector3 pos = coinOB.transform.position;
		
		pos.z = 70;
		// For nb 10, spawning takes 0.5 seconds, then a one-second wait, 1.5 seconds in all.
		for(int i = 0; i < nb; i++)
		{
			GameObject c = UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/UI/coin2DShop"), pos, Quaternion.identity);
		
			c.SendMessage("launch", ob);
		
			yield return new WaitForSeconds(.05f);
		}
		
		yield return new WaitForSeconds(1);
	}
}
