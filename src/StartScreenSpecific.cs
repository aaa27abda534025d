/*
 * Sets up the start screen. It moves the shared sound button and hands this scene's music source
 * to SoundManager. Two frames later it starts the music, mutes if the saved sound state is off,
 * records whether the device is online and requests an ad banner.
 */
using UnityEngine;
using System.Collections;

public class StartScreenSpecific : MonoBehaviour {
	
	public AudioSource backgroundAudioSource;
	
	IEnumerator Start(){
		
		MonoSingleton<GameStateManager>.Instance.GUIManager.soundButton.rect = new Rect(35,667,90,90);
		
		MonoSingleton<GameStateManager>.Instance.soundManager.backgroundMusic = backgroundAudioSource;
		
		
		// Two end-of-frame waits pass before the music starts.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		MonoSingleton<GameStateManager>.Instance.soundManager.backgroundMusic.Play();
		
		if(!MonoSingleton<GameStateManager>.Instance.soundState){
			MonoSingleton<GameStateManager>.Instance.soundManager.Mute();
		}
		
		if(InternetChecker.checkConnection()){
			MonoSingleton<GameStateManager>.Instance.internetState = true;
		}else{
			MonoSingleton<GameStateManager>.Instance.internetState = false;
		}
		
		MonoSingleton<GameStateManager>.Instance.adMobScript.ProcessRequestBanner();
	}
}
