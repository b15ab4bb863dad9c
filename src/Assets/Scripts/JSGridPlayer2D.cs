/*
 * Same click-to-path control as JSGridPlayer, but steers straight at each waypoint, height
 * included.
 */
using UnityEngine;

[System.Serializable]
public class JSGridPlayer2D : JSPath {
	
	public virtual void Update () {
		FindPath();
		MoveMethod();
	}
	private void  MoveMethod (){
		if(Index < Path.Length - 1){
			Vector3 pos = Path[Index];
			pos.y = 0;
			var nor = (pos - this.transform.position).normalized;
			
			transform.position = Vector3.MoveTowards(this.transform.position,Path[Index],Time.deltaTime*14);
			
		
			// Index advances once the straight-line distance, y included, drops below 0.4; at
			// speed 14 and 50 fps one step is 0.28 units.
			if(Vector3.Distance(transform.position, Path[Index]) < 0.4f)
				Index++;
		}
	}
	
	private void FindPath(){
		if(Input.GetButtonDown("Fire1")){
			Ray ray = new Ray();

			ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y,0));
			
			RaycastHit hit = new RaycastHit();
			
			if(Physics.Raycast(ray,out hit,Mathf.Infinity)){
				CallJSPath(transform.position,hit.point);
			}
		}
	}
}
