/*
 * Turns mouse or touch input into digging-grid tool actions once per frame. Update does nothing
 * while the game is paused, after the level is complete or during smoke. On a button release it
 * first raycasts for collectables, then hands one touch to drag/tap handling, two touches to pinch
 * tracking, or the mouse to drag and scroll handling. Dragging highlights the cell under the
 * pointer, and a release applies the selected tool unless it lands on a tool button. designer and
 * dg must be set, in the Inspector or by AttachObjects, before Update runs.
 */
using UnityEngine;

public class inputHandler : MonoBehaviour
{		
	public float tapDuration = 0.2f;
	
	public Designer designer;
	public DiggingGrid dg;
	public NewCamera cam;
	float startTime;
	public float ZoomLength = 8f;
	float ZoomDelta;
	float prevDistance;
	Ray r;
	
	public bool playedCollectableSound;
	
	public bool touchBasedInput;
	
	void Awake(){
		
		// Only the GameStateManager's original handler survives; any other copy destroys its own
		// object at once, so only one handler reacts to input.
		if(gameObject != GameStateManager.Instance.orgInputHandler.gameObject){
			DestroyImmediate(gameObject);	
		}
	}
	
	void Start ()
	{        
		if (Application.platform == RuntimePlatform.Android ||  Application.platform == RuntimePlatform.IPhonePlayer){
			touchBasedInput=true;
		}
	}
	
	public void AttachObjects(){
		// Objects are looked up by the names XZ, Grid and Camera; if one is missing, Find returns
		// null and GetComponent throws.
		dg = GameObject.Find("XZ").GetComponent<DiggingGrid>();
        designer = GameObject.Find("Grid").GetComponent<Designer>();
		cam = GameObject.Find("Camera").GetComponent<NewCamera>();
	}
	
	bool CheckForGUIClick () {
		Vector3 tapPos = (touchBasedInput)?Input.touches[0].position:Input.mousePosition;
		// Screen y grows upward while GUI y grows downward, so y is flipped first: y 100 on a
		// 1080-pixel screen becomes 980. The inverse GUI matrix then undoes the GUI scaling.
		tapPos.y = Screen.height- tapPos.y;
		tapPos = GUIx.TRSMatrix.inverse * tapPos;
		
		GUIManager guiMan = GameStateManager.Instance.GUIManager;
		// A release over any of the three tool buttons counts as a GUI click, so callers skip the
		// grid action; the highlighter is also switched on.
		if(guiMan.shovelButton.rect.Contains(tapPos) || guiMan.pickaxeButton.rect.Contains(tapPos) || guiMan.dynamiteButton.rect.Contains(tapPos)){
		    	designer.highlighter.SetActive(true);
				return true;
			}
		return false;
	}
	
	/// <summary>
	/// A release at or under tapDuration counts as a tap: a touch from 5.00 s to 5.15 s gives 0.15
	/// ≤ 0.2. Cancelled touches are treated like ended ones.
	/// </summary>
	void CheckforDragOrTap(Touch t)
		{
			
			bool guiClicked = false;
			switch (t.phase)
			{
			case TouchPhase.Began:
				startTime = Time.time;
				OnSwipe();		
				break;  
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				OnSwipe();
				break;
			case TouchPhase.Ended:
				
				guiClicked=CheckForGUIClick();
				float duration = Time.time - startTime;
				if(duration <= tapDuration){
					if(!guiClicked){
					OnTapEnd ();
					}
				}
				else
				{
					if(!guiClicked){
					OnSwipeEnd ();
					}
				}
				break;
			case TouchPhase.Canceled:
				
				guiClicked=CheckForGUIClick();
				float duration1 = Time.time - startTime;
				
				if(duration1 <= tapDuration){
					if(!guiClicked){
					OnTapEnd ();
					}
				}
				else
				{
					if(!guiClicked){
					OnSwipeEnd ();
					}
				}
				break;			
			}
		}
	
	void CheckForDragOnMouse(){
		bool guiClicked = false;
		// The press frame only records the start time, and highlighting starts on the held frames
		// after it; with touch, Began also highlights.
		if(Input.GetMouseButtonDown(0)){
                startTime = Time.time;         
        }
        else if (Input.GetMouseButton(0))
        {	
            OnSwipe();
        }
		
		else if (Input.GetMouseButtonUp(0))
        {    
			guiClicked=CheckForGUIClick();
			float duration = Time.time-startTime;
			if(duration <= tapDuration){
				if(!guiClicked){
				OnTapEnd ();
				}
			}
			else
			{	
				if(!guiClicked){
				OnSwipeEnd ();	
				}
			}
		}
	}
	
	/// <summary>
	/// Tracks pinch distance only, and ZoomDelta keeps its old value on frames with any other touch
	/// count.
	/// </summary>
	void CheckForZoomOrPan(Touch t1, Touch t2){
			Vector3 pos1 = t1.position;
			Vector3 pos2 = t2.position;
			float currDistance = Vector3.Distance(pos1, pos2);
			if(t1.phase == TouchPhase.Began || t2.phase == TouchPhase.Began) prevDistance = currDistance;
			// ZoomDelta is the change in finger distance, for example 300 to 320 pixels gives +20.
			// prevDistance starts at a new finger's distance and then moves only when both moved.
			ZoomDelta = currDistance- prevDistance;	
			
			if(t1.phase == TouchPhase.Moved && t2.phase == TouchPhase.Moved){
    			prevDistance = currDistance;
			}	
	}
	
	void CheckForZoomOnMouse(){
		ZoomDelta = Input.GetAxis("Mouse ScrollWheel");
	}
		
	void OnSwipe ()
	{
		// The highlighter is switched on even when no tool is selected; only the raycast and the
		// cell highlight are skipped.
		designer.highlighter.SetActive(true);
		Vector3 tapPos =(touchBasedInput)?Input.touches[0].position:Input.mousePosition;
		if(GameStateManager.Instance.selectedTool == GameStateManager.tools.none)
			return;
		r = designer.previewCamera.ScreenPointToRay(tapPos);
		dg.ToolHighlighter(r);	
	}
	
	void OnTapEnd ()
	{
		OnSwipeEnd();
	}
	
	void OnSwipeEnd ()
	{
		Vector3 tapPos =(touchBasedInput)?Input.touches[0].position:Input.mousePosition;
		
		 r = designer.previewCamera.ScreenPointToRay(tapPos);
		
			Debug.DrawRay(r.origin, r.direction, Color.blue,1);
			int x ;
			int i;	
			// The loop does not stop at the first hit: each quad the ray hits gets the tool, and
			// each one costs a dynamite.
			for(x=0;x<designer.diggingGrid.quads.Length;x++)

			{ 
				if(designer.diggingGrid.quads[x].RayCast(r)){
					// The flat quad index splits into row i and column j: with dimX 10, x 23 gives
					// i 2 and j 3.
					i = x/designer.dimX;
					int j = x- (designer.dimX)*(i);
					switch (GameStateManager.Instance.selectedTool){
						case GameStateManager.tools.shovel:
							// DigGrid takes column then row, while getIJK below takes row then
							// column.
							dg.DigGrid(j,i);
							break;
						case GameStateManager.tools.pickaxe:
							Vector3 ogPos = DiggableGrid.getIJK(i, j);
							// Skipped when Update has already broken a hurdle with the pickaxe in
							// this frame.
							if(!playedCollectableSound){
								// Targets the cell one step lower in y, and the result picks
								// either the pickaxe sound or the failure sound.
								if(dg.blowHurdle(ogPos.x, ogPos.y - 1, ogPos.z))
									GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.pickAxe);
								else
									GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.negativeGameplay);
							}
							break;
						case GameStateManager.tools.dynamite:
							if(GameStateManager.Instance.dynamites > 0){
								dg.BlowGrid(j, i);
								GameStateManager.Instance.dynamites--;
								GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.dynamite);
							}
							else
								GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.negativeGameplay);
							break;
						default:
							break;
								
					}
					
				}
			
			}
		designer.highlighter.SetActive(false);
		designer.highlighter.transform.position = designer.wallBoundPos - Vector3.one *10;
	}

	void Update ()
	{
		if(GameStateManager.Instance.isPaused || designer.levelSpecific.levelComplete || designer.levelSpecific.smoke){
			
			return;
		}
	
		// Reset every frame before the collectable pass, which may set it before OnSwipeEnd reads
		// it later in the same frame.
		playedCollectableSound=false;			
	if(Input.GetMouseButtonUp(0)){
	
			Vector3 tapPos =(touchBasedInput)?Input.touches[0].position:Input.mousePosition;
			r = designer.previewCamera.ScreenPointToRay(tapPos);
			RaycastHit hit;
			if(Physics.Raycast(r, out hit, Mathf.Infinity)){
				if(hit.transform.name != "XZ"){
					for(int i=0;i<Designer.collectableList.Count;i++){
						if(hit.transform.gameObject == Designer.collectableList[i].obj){
							// A hurdle breaks only with the pickaxe: the sound plays, stone
							// particles appear, and then the object is deactivated.
							if(Designer.collectableList[i].type == Designer.CollectableData.Type.HURDLE){
								if(GameStateManager.Instance.selectedTool == GameStateManager.tools.pickaxe){
									playedCollectableSound = true;
									GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.pickAxe);
									dg.showStoneParticles(hit.transform.gameObject.transform.position);
									hit.transform.gameObject.SetActive(false);
									}
								}
							else if((GameStateManager.Instance.selectedTool == GameStateManager.tools.dynamite && GameStateManager.Instance.dynamites>0)||
								(GameStateManager.Instance.selectedTool == GameStateManager.tools.none)){
								
								// Other collectables are processed when no tool is selected, or
								// when dynamite is selected and at least one remains.
								dg.ProcessCollectables(i);

							 }	
						}
					}	
				}	
			}
		}
		
		// Dispatch is chosen by platform, not by touchBasedInput, and three or more touches are
		// ignored.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
        	if(Input.touchCount == 1){
        		CheckforDragOrTap(Input.touches[0]);
    		}
    		else if(Input.touchCount == 2){
    			CheckForZoomOrPan(Input.touches[0], Input.touches[1]);
    		}
		}
		else{
			CheckForDragOnMouse();
			CheckForZoomOnMouse();	
		}
	}	
}
