/*
 * Runs one level. Start registers this component with the GameStateManager singleton, gives the
 * level's music to the sound manager and applies the saved sound setting. After one second it
 * removes any ad banner and records whether the device is online. Each frame it stretches the
 * level end plane to the GUI camera's aspect, and it advances a minutes and seconds clock unless
 * the game is paused or the level is over. CheckWinner ends the level once either gold count
 * reaches the objective; MoleScript calls it after each gold it takes.
 */
using UnityEngine;
using System.Collections;

public class LevelSpecific : MonoBehaviour {
	
	public AudioSource levelSound;
	public GameObject threeDGUICamera,levelEndPlane;
	public Designer designer;
	/// <summary>
	/// The level ends only when one of these counts equals levelObjective exactly.
	/// </summary>
	public int moleGoldCount,userGoldCount;
	/// <summary>
	/// Set once by CheckWinner. It stops the clock in Update and ends MoleScript's digging loop.
	/// </summary>
	public bool levelComplete;
	
	public Material borderMat;
	
	public GameObject diggingParticles;
	public GameObject stoneParticles;
	public GameObject smokeParticles;
	public GameObject goldDustParticles;
	public GameObject dynamiteParticles;
	public GameObject scoreParticles;
	public Transform poolDustParticles;
	public Transform poolDynamiteParticles;
	
	public Color diamondIndicator;
	public Color goldIndicator;
	public Color mineIndicator;
	
	public Color dustParticlesStartColor;
	
	public Color disabledIndicator;
	public Color flashColor;
	
	public bool smoke;
	
	/// <summary>
	/// When sec passes 60, min goes up by one and sec restarts at 0, so the part above 60 is lost:
	/// 59.98 plus a 0.03 frame gives min + 1 and sec 0.
	/// </summary>
	public float min,sec;
	/// <summary>
	/// Base width of the end plane, scaled by the camera aspect: 10 at an aspect of 1.78 gives an x
	/// scale of about 17.8.
	/// </summary>
	public float width;
	
	void Awake() {
	}
	
	IEnumerator Start(){
		MonoSingleton<GameStateManager>.Instance.levelSpecific = transform.GetComponent<LevelSpecific>();
		
		MonoSingleton<GameStateManager>.Instance.SendToGoogleAnalytics("Level Started: "+MonoSingleton<GameStateManager>.Instance.selectedLevel);
		
		// The border starts fully transparent in the flash colour (alpha 0).
		borderMat.color = new Color(flashColor.r,flashColor.g,flashColor.b,0);
		
		MonoSingleton<GameStateManager>.Instance.soundManager.backgroundMusic = levelSound;
		if(!MonoSingleton<GameStateManager>.Instance.soundState){
			MonoSingleton<GameStateManager>.Instance.soundManager.Mute();
		}
		
		// bVal is the opposite of soundState, so it is true while sound is off.
		MonoSingleton<GameStateManager>.Instance.GUIManager.soundButton.bVal = !MonoSingleton<GameStateManager>.Instance.soundState;
		MonoSingleton<GameStateManager>.Instance.GUIManager.soundButton.rect = new Rect(90,460,124,124);
		
		yield return new WaitForSeconds(1);
		
		if(MonoSingleton<GameStateManager>.Instance.adMobScript.bannerView != null){
			MonoSingleton<GameStateManager>.Instance.adMobScript.bannerView.Destroy();
		}
		
		if(InternetChecker.checkConnection()){
			MonoSingleton<GameStateManager>.Instance.internetState = true;
		}else{
			MonoSingleton<GameStateManager>.Instance.internetState = false;
		}
	}
	
	void Update(){
		// This local hides the width field and holds the width scaled by the aspect.
		float width = threeDGUICamera.camera.aspect * this.width;
		levelEndPlane.transform.localScale = new Vector3(width,levelEndPlane.transform.localScale.y,1);
		
		// The plane is resized before this return, so it still follows the aspect while paused or
		// after the win.
		if(MonoSingleton<GameStateManager>.Instance.isPaused || levelComplete){
			return;
		}
		sec +=Time.deltaTime;
		if(sec >60){
			min++;
			sec = 0;
		}
	}
	
	public void CheckWinner(){
		if(moleGoldCount == MonoSingleton<GameStateManager>.Instance.levelObjective || 
			userGoldCount == MonoSingleton<GameStateManager>.Instance.levelObjective ){
			// Stops LevelEnd from running a second time if CheckWinner is called again after the
			// objective is met.
			if(!levelComplete){
				levelComplete = true;
				MonoSingleton<GameStateManager>.Instance.LevelEnd((int)MonoSingleton<GameStateManager>.Instance.levelObjective,moleGoldCount,userGoldCount);
			}
		}
	}
}
