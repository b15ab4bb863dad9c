/*
 * Shows a scrollable list of achievement rows, with buttons for Game Center, closing, switching to
 * missions and replaying unlocked end videos. Start reads the achievement count and hashtable from
 * the achievementManager object, then runs buildListAchievement to create one row per entry with
 * completed ones first. Update turns mouse drags into smoothed scrolling of containerAchievement
 * and adds inertia after release, keeping its y between 0 and lengthScroll. Each button fires on a
 * press-then-release pair over the same button, and buttonAnimation then dispatches the action by
 * object name. While inAnimation is set by buttonAnimation, no new button press is accepted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class achievementList : MonoBehaviour {
	
	/// <summary>
	/// Found by object name in Start; it supplies the row count, the row data and the collect label
	/// text.
	/// </summary>
	private achievementManager achievManager;
	private mapScript main;
	public GUITexture decoAchievement;
    public GUITexture btMission;
	/// <summary>
	/// Press flags like this one, onClose, onGamecenter and onBtVideo are set on mouse down over a
	/// button, and the action runs only if the release lands on the same button while its flag is
	/// still set.
	/// </summary>
	private bool onMission = false;
	public GameObject blocOnglet;
	private int length;
	/// <summary>
	/// Keyed by row index as a string ("0", "1", ...); each value is a Hashtable read for codeName,
	/// diamond, perkID, credit, name and texte.
	/// </summary>
	private System.Collections.Hashtable listAchievement;
	
	public GameObject btClose; 
	private bool onClose = false;
	
	public GameObject planche;
	/// <summary>
	/// Vertical step between rows in viewport units, also used as the margin of the visibility test
	/// at the end of Update.
	/// </summary>
	public float heightPlanche = 0.2f;
	
	public GameObject myCamera;
	public GameObject containerAchievement;
	
	public Texture2D doneIcon;
	public Texture2D fondDone;
	public Texture2D fondDiamond;
	public Texture2D fondDoneDiamond;
	public Texture2D medalDone;
	
	public GameObject btGameCenter;
	private bool onGamecenter = false;
	
	public GameObject[] listBtVideo;
	public GameObject videoIntro;
	public Texture2D videoLock;
	public Texture2D videoUnlock;
	private bool onBtVideo = false;
	
	private Vector3 scrollPositionText = Vector3.zero;
	
	private bool scrolling = false;
	private float scrollPositionTextDelta = 0.0f;
	private float initScrollY;
	
	/// <summary>
	/// Smoothed container y; zVelocity is the SmoothDamp velocity state shared by the drag and
	/// inertia phases.
	/// </summary>
	private float lissage;
	private float zVelocity;
	
	private float inDragY;
	private float oldPosY;
	
	private bool inAnimation;
	
	
	
	private Vector3 initClicVector;
	
	/// <summary>
	/// Per-frame inertia offset added to the container y after release; its sign follows the last
	/// drag direction.
	/// </summary>
	private float magnitude;
	
	/// <summary>
	/// Upper clamp for the container y, set in buildListAchievement.
	/// </summary>
	private float lengthScroll;
	
	/// <summary>
	/// Clearing magnitude stops any leftover inertia; while scrollable is false Update returns
	/// right after this reset.
	/// </summary>
	public void scrollEnable(bool b){
		magnitude = 0;
		this.scrollable = b;
	}
	
	private bool scrollable = true;
	
	/// <summary>
	/// Mouse viewport position from the previous drag frame, used to measure the frame-to-frame
	/// movement.
	/// </summary>
	private Vector3 posEnd;
	
	
	/// <summary>
	/// Row count; dragging and inertia only run when it is above 5.
	/// </summary>
	private int lengthScore;
	
	public void Start () {
		
		GameObject go = GameObject.Find("achievementManager");
		achievManager = go.GetComponent<achievementManager>();
		
		main = Camera.main.GetComponent<mapScript>();
		
		length = achievManager.getAchievementList_length();
		listAchievement = achievManager.getHashAchievement();
		
		myCamera.GetComponent<Camera>().enabled = true;
		myCamera.SendMessage("forceSize");
		StartCoroutine(buildListAchievement(false));
		
		// Slides the parent of the Game Center button to x 1.01 over 0.3 seconds.
		iTween.MoveTo(btGameCenter.transform.parent.gameObject, iTween.Hash("x",1.01f, "easeType","easeOutSine","time", 0.3f));
		
		
		// A flag set to 1 swaps the button to videoUnlock, and Update only accepts presses on
		// video buttons that carry this texture.
		if(PlayerPrefs.GetInt("endEarth") == 1){
			listBtVideo[0].GetComponent<GUITexture>().texture = videoUnlock;
		}
		if(PlayerPrefs.GetInt("endAtlantide") == 1){
			listBtVideo[1].GetComponent<GUITexture>().texture = videoUnlock;
		}
		if(PlayerPrefs.GetInt("endDestruction") == 1){
			listBtVideo[2].GetComponent<GUITexture>().texture = videoUnlock;
		}
		if(PlayerPrefs.GetInt("endDistance") == 1){
			listBtVideo[3].GetComponent<GUITexture>().texture = videoUnlock;
		}
        
        //CORRIGE ASPECT
        float aspect = Camera.main.aspect;
        // For example, a 3:2 screen (1.5) uses the first positions and 16:9 (about 1.78) the
        // second; 4:3 (about 1.33) keeps the scene positions.
        if(aspect >= 1.4f && aspect <= 1.5f){
        	Vector3 pos = blocOnglet.transform.position;
        	pos.x = 0.176f;
        	blocOnglet.transform.position = pos;
        	
        	Vector3 pos2 = decoAchievement.transform.position;
        	pos2.x = 0.199f;
        	decoAchievement.transform.position = pos2;
        }else if(aspect >= 1.6f){
        	Vector3 pos4 = blocOnglet.transform.position;
        	pos4.x = 0.24f;
        	blocOnglet.transform.position = pos4;
        	
        	Vector3 pos5 = decoAchievement.transform.position;
        	pos5.x = 0.271f;
        	decoAchievement.transform.position = pos5;
        }
        
	}
	
	private float slideLength;
	
	public void Update () {
		
		// Nothing runs while the list camera is disabled.
		if(!myCamera.GetComponent<Camera>().enabled) return;
		
		if(scrollable == false){
			magnitude = 0;
			scrolling = false; 
			return;
		}
		
		
		// Scrolling starts only when the press is strictly inside the list camera's viewport;
		// initScrollY keeps the offset between click and container so the list does not jump to
		// the cursor.
		if(Input.GetMouseButtonDown(0)){
			Vector3 clic = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
			if(clic.x > 0 && clic.x < 1  && clic.y > 0 && clic.y < 1){
				initClicVector = new Vector3(clic.x, clic.y, transform.position.z);
				initScrollY = initClicVector.y - containerAchievement.transform.position.y;
				magnitude = 0;
				slideLength = 0;
				scrolling = true;
			}
			
			
			// The else-if chain gives at most one of these four buttons a press flag per click;
			// onBtVideo is shared by the intro button and the list video buttons.
			if(videoIntro.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtVideo && !inAnimation){
				onBtVideo = true;
			}else if(btGameCenter.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onGamecenter && !inAnimation){
				onGamecenter = true;
			}else if(btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inAnimation && !onClose){
				onClose = true;
			}else if(btMission.HitTest(Input.mousePosition) && !inAnimation && !onMission){
				onMission = true;
			}
			
			for(int i = 0; i < listBtVideo.Length; i++){
				if(listBtVideo[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtVideo && !inAnimation && listBtVideo[i].GetComponent<GUITexture>().texture == videoUnlock){
					onBtVideo = true;
				}
			}
			
			
		}else if(Input.GetMouseButtonUp(0)){
			
			// slideLength is the vertical distance from press to release, and inertia below needs
			// it above 0.01.
			if(lengthScore > 5){
				if(scrolling){
					scrolling=false;
				}
				
				Vector3 end = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
				Vector3 endClicVector = new Vector3(end.x, end.y, transform.position.z);
				slideLength = Mathf.Abs(endClicVector.y - initClicVector.y);
				
				print("slideLength = " + slideLength);
			}
			
			scrolling = false;
			
			
			/*BOUTONS*/
			if(videoIntro.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtVideo && !inAnimation){
				StartCoroutine(buttonAnimation(videoIntro));
				onBtVideo = false;
			}else if(btGameCenter.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onGamecenter && !inAnimation){
				StartCoroutine(buttonAnimation(btGameCenter));
				onGamecenter = false;
			}else if(btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inAnimation && onClose){
				StartCoroutine(buttonAnimation(btClose));
				onClose = false;
			}else if(btMission.HitTest(Input.mousePosition) && !inAnimation && onMission){
				StartCoroutine(buttonAnimation(btMission.gameObject));
				onMission = false;
			}
			
		
			for(int j = 0; j < listBtVideo.Length; j++){
				if(listBtVideo[j].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtVideo && !inAnimation && listBtVideo[j].GetComponent<GUITexture>().texture == videoUnlock){
					onBtVideo = false;
					StartCoroutine(buttonAnimation(listBtVideo[j]));
				}
			}
		}
		
		
		// The drag target is mouse y minus initScrollY, smoothed over 0.1 seconds and clamped to
		// the range 0 to lengthScroll.
		if(scrolling && lengthScore > 5){
			Vector3 clicMouse = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
			Vector3 pos = new Vector3(clicMouse.x, clicMouse.y, transform.position.z);
			
			lissage =  Mathf.SmoothDamp(lissage, (pos.y - initScrollY), ref zVelocity, 0.1f);
			
			if(lissage > lengthScroll){ 
				lissage = lengthScroll;
				Vector3 maxPos = containerAchievement.transform.position;
				maxPos.y = lissage;
				containerAchievement.transform.position = maxPos;
			}else if(lissage < 0){
				lissage = 0;
				Vector3 minPos = containerAchievement.transform.position;
				minPos.y = lissage;
				containerAchievement.transform.position = minPos;
			}
			
			Vector3 containerPos = containerAchievement.transform.position;
			containerPos.y = lissage;
			containerAchievement.transform.position = containerPos;
			inDragY = pos.y - initScrollY;
			
			
			// The delta is last frame's mouse position minus the current one, so moving the mouse
			// up gives a negative y and a positive magnitude equal to five times its squared
			// length; a 0.02 upward move alone gives +0.002.
			Vector3 endMousePos = new Vector3(posEnd.x, posEnd.y, transform.position.z) - myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
			
			if(endMousePos.y > 0){
				magnitude = -endMousePos.sqrMagnitude*5;
			}else{
				magnitude = endMousePos.sqrMagnitude*5;
			}
			
			posEnd = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
		}else if(!scrolling && lengthScore > 5){
			
			print("magnitude = " + magnitude);
			
			// Inside bounds the inertia shrinks by 1.1 each frame, so 0.01 falls under the 0.0001
			// cutoff after about 49 frames; past a bound the container snaps back and magnitude is
			// halved and reversed, giving a bounce.
			if(Mathf.Abs(magnitude) > 0.0001f && slideLength > 0.01f){
				if(containerAchievement.transform.position.y < lengthScroll && containerAchievement.transform.position.y > 0){
					magnitude /= 1.1f;
				}else{
					
					if(containerAchievement.transform.position.y > lengthScroll){
						Vector3 topPos = containerAchievement.transform.position;
						topPos.y = lengthScroll;
						containerAchievement.transform.position = topPos;
					}else if(containerAchievement.transform.position.y < 0){
						Vector3 bottomPos = containerAchievement.transform.position;
						bottomPos.y = 0;
						containerAchievement.transform.position = bottomPos;
					}
					
					magnitude = magnitude/2*-1;
				}
					
				
				lissage =  Mathf.SmoothDamp(lissage,(containerAchievement.transform.position.y + magnitude), ref zVelocity,0.02f);
				float coucou = lissage;
				Vector3 inertiaPos = containerAchievement.transform.position;
				inertiaPos.y = coucou;
				containerAchievement.transform.position = inertiaPos;
			}
				
		}
		
		
		// Rows are active only between -heightPlanche and 1 + heightPlanche in y, one row height
		// beyond the visible area.
		foreach(Transform node in containerAchievement.transform){
			if(node.position.y <= 1+heightPlanche && node.position.y >= 0-heightPlanche){
				node.gameObject.SetActiveRecursively(true);
			}else{
				node.gameObject.SetActiveRecursively(false);
			}
		} 
		
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the wait lets old rows vanish before
	/// GameObject.Find looks rows up by name.
	/// </summary>
	public IEnumerator buildListAchievement(bool @bool){
		
		foreach(Transform child in containerAchievement.transform){
			Destroy(child.gameObject);
		}
		yield return new WaitForFixedUpdate();
		
		int x = 0;
		
		int length = this.length;	
		bool exist;
		
		lengthScore = length;
		// With 10 rows and heightPlanche 0.2 this is 0.2 * 10 - 1 = 1.0.
		lengthScroll = heightPlanche * lengthScore-1;
		
		
		
		// Rows whose codeName pref is exactly 1 are inserted at the front, others appended; with
		// rows 0 and 2 done and 1 not, the order is [2, 0, 1].
		List<int> orderArray = new List<int>();
		
		for(x = 0; x < length; x++){
			System.Collections.Hashtable hashDataOrder = (System.Collections.Hashtable)listAchievement[x+""];
			int isDoneOrder = PlayerPrefs.GetInt((string)hashDataOrder["codeName"]);
			
			if(isDoneOrder == 1){
				orderArray.Insert(0, x);
			}else{
				orderArray.Add(x);
			}
		}
			
		
		for(int i = 0; i < length; i++){
			int idOrder = orderArray[i];
			
			System.Collections.Hashtable hashData = (System.Collections.Hashtable)listAchievement[(idOrder)+""];
			string isDiamond = (string)hashData["diamond"];
			int isDone = PlayerPrefs.GetInt((string)hashData["codeName"]);
			
			// Row i sits at 0.9 - heightPlanche * i in the container's local space, so with 0.2
			// the fourth row (i = 3) is at 0.3.
			Vector3 pos = new Vector3(0.5f, 0.9f+(-heightPlanche*i), 0);
			string idPerk = (string)hashData["perkID"];
			
			GameObject planche;
			
			// A row already named plancheAchievement plus i is reused; a new one is spawned off to
			// the side, then parented and placed locally.
			if(GameObject.Find("plancheAchievement"+i) == null){
				planche = (GameObject)Instantiate(this.planche, new Vector3(100, 100, 10), Quaternion.identity);
				planche.name = "plancheAchievement"+i;
				planche.transform.parent = this.containerAchievement.transform;
				planche.transform.localPosition = pos;
				
				
			}else{
				planche = GameObject.Find("plancheAchievement"+i);
				exist = true;
			}
			
			
			// The name of each child part picks which field or texture it shows.
			foreach(Transform node in planche.transform){
			
				Transform picture = node;
				
				if(picture.name == "done" && isDone >= 1){
					picture.GetComponent<GUITexture>().texture = doneIcon;
				}
				
				if(picture.name == "fondPlanche"){
					if(isDiamond == "true"){
						if(isDone >= 1){
							picture.GetComponent<GUITexture>().texture = fondDoneDiamond;
						}else{
							picture.GetComponent<GUITexture>().texture = fondDiamond;
						}
					}else if(isDone >= 1){
						picture.GetComponent<GUITexture>().texture = fondDone;
					}
				}
				
				// A pref of 1 shows the formatted credit, above 1 shows OK, and 0 shows a dash.
				if(picture.name == "gain"){
					if(isDone >= 1){
						if(isDone == 1){
							picture.GetComponent<GUIText>().text = "+"+arrangeNumber(hashData["credit"]+"");
						}else{
							picture.GetComponent<GUIText>().text = "OK";
						}
					}else{
						picture.GetComponent<GUIText>().text = "- ";
					}
				}else if(picture.name == "nom"){
					picture.GetComponent<GUIText>().text = (string)hashData["name"];
				}
				
				// The claim part is configured only for a pref of exactly 1.
				if(picture.name == "claim"){
					if(isDone == 1){
						achievementClaiming scClaim = picture.gameObject.GetComponent<achievementClaiming>();
						scClaim.setActive(System.Convert.ToInt32(hashData["credit"]), (string)hashData["codeName"], isDiamond, idPerk);
					}
				}
				
				// At 1 the label children get the manager's collect text; otherwise the badge
				// texture is removed.
				if(picture.name == "vignette"){
					if(isDone == 1){
						foreach(Transform node2 in picture){
							Transform textCollect = node2;
							textCollect.GetComponent<GUIText>().text = achievManager.txtCollecter;
						}
					}else{
						picture.GetComponent<GUITexture>().texture = null;
					}
				}
				
				if(picture.name == "medal" && isDone >= 1){
					picture.GetComponent<GUITexture>().texture = medalDone;
				}
				
				
				if(picture.name == "descr"){
					picture.GetComponent<GUIText>().text = (string)hashData["texte"];
				}
				
			}
			
			exist = false;
			
		}
	}
	
	/// <summary>
	/// Pulses the object to 1.1 scale for 0.2 seconds, restores its stored scale, then runs the
	/// action chosen by the object's name.
	/// </summary>
	public IEnumerator buttonAnimation(GameObject ob){
		Vector3 obScale = ob.transform.localScale;
		
		inAnimation = true;
		iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x*1.1f, "y", ob.transform.localScale.y*1.1f, "easeType", "linear","loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		
		switch(ob.name){
			case "gamecenter":
				
				if(Social.localUser.authenticated){
	        		Social.ShowAchievementsUI();
	        	}
				inAnimation = false;
			break;
			case "btClose" :
				main.closeAchievement();
			break;
			case "btMission":
				main.switchAchievement("mission");
			break;
			
			// Loads the video scene directly when the videoDownloaded flag is 1, otherwise the
			// loader scene.
			case "v0":
				
				if(PlayerPrefs.GetInt("videoDownloaded") == 1){
					Application.LoadLevel("Demo_FullScreen");
				}else{
					Application.LoadLevel("loaderVideo");
				}
				
				inAnimation = false;
				
				break;
			// The end prefab plays while both this screen and the map script are marked as
			// animating; the loop polls once per frame until the instance is destroyed.
			case "v1":
				main.setInAnimation(true);
				endInView = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/END/end2", typeof(GameObject)), Vector3.zero, Quaternion.identity);
				// attente de la fin de la cinématique
            	while(endInView != null){
            		yield return null;
            	}
				
				main.setInAnimation(false);
				inAnimation = false;
				break;
				
			case "v2":
				main.setInAnimation(true);
				endInView = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/END/end1", typeof(GameObject)), Vector3.zero, Quaternion.identity);
				// attente de la fin de la cinématique
            	while(endInView != null){
            		yield return null;
            	}
				
				main.setInAnimation(false);
				inAnimation = false;
				break;
				
			case "v3":
				main.setInAnimation(true);
				endInView = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/END/end3", typeof(GameObject)), Vector3.zero, Quaternion.identity);
				// attente de la fin de la cinématique
            	while(endInView != null){
            		yield return null;
            	}
				
				main.setInAnimation(false);
				inAnimation = false;
				break;
				
			case "v4":
				main.setInAnimation(true);
				endInView = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/END/end4", typeof(GameObject)), Vector3.zero, Quaternion.identity);
				// attente de la fin de la cinématique
            	while(endInView != null){
            		yield return null;
            	}
				
				main.setInAnimation(false);
				inAnimation = false;
				break;
		}
	}
	
	/// <summary>
	/// The end sequence currently playing, polled by buttonAnimation until it becomes null.
	/// </summary>
	private GameObject endInView;
	
	/// <summary>
	/// Adds thousands commas based only on length: "12500" becomes "12,500", and "1234567" becomes
	/// "1,234567" and then "1,234,567"; strings shorter than 4 or longer than 7 characters are
	/// returned unchanged.
	/// </summary>
	public string arrangeNumber(string str){
		if (str.Length == 4 ){
			str = str.Insert(1, ",");
		}else if (str.Length == 5 ){
			str = str.Insert(2, ",");
		}else if (str.Length == 6 ){
			str = str.Insert(3, ",");
		}else if (str.Length == 7 ){
			str = str.Insert(1, ",");
			str = str.Insert(5, ",");
		}
		return str;
	}
}
