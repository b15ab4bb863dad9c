/*
 * Holds the waypoint array and the cursor that subclasses walk, and exchanges path requests with
 * sibling components by message.
 */
using UnityEngine;

[System.Serializable]
public class JSPath : MonoBehaviour {
	protected Vector3[] Path;
	protected int Index = 0;
	public JSPath(){
		Path = new Vector3[0];
	}
	
	public virtual void Start () {
	}
	
	public virtual void GetJSPath (Vector3[] path){
		if(Path.Length > 0)
			Path = new Vector3[0];
		// Resetting Index makes a new path start from its first point.
		Index = 0;
		Path = path;
	}
	
	public virtual void CallJSPath(Vector3 start, Vector3 end){
		Vector3[] vecValues = new Vector3[2];
		vecValues[0] = start;
		vecValues[1] = end;
		gameObject.SendMessage("FindJSPath",vecValues);
	}
}
