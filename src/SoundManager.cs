/*
 * Central audio helper. Sound effects play through this object's own AudioSource, while
 * backgroundMusic is a separate source that each scene replaces. Mute and OnToggle keep both
 * sources and GameStateManager.soundState in step, and OnToggle also saves the current profile. A
 * coroutine fades the background music in or out after a delay.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
	
	public AudioSource backgroundMusic;
	
	public AudioClip initialCounter;
	public AudioClip shovel;
	public AudioClip pickAxe;
	public AudioClip dynamite;
	public AudioClip negativeClick;
	public AudioClip negativeGameplay;
	public AudioClip diamond;
	public AudioClip gold;
	public AudioClip chest;
	public AudioClip mine;
	public AudioClip guiClick;
	public AudioClip loseSound;
	public AudioClip moleDig;
	public AudioClip score;
	public AudioClip winSound;
	
	public void PlaySingleShot(AudioClip clip){
		// PlayOneShot lets clips overlap; Play replaces the clip and restarts the source.
		audio.PlayOneShot(clip);
	}
	
	public void Play(AudioClip clip){
		audio.clip = clip;
		audio.Play();
	}
	
	public void Stop(){
		audio.Stop();
	}
	public void StopBackground(){
		backgroundMusic.Stop();
	}
	
	public void OnToggle(){
		// Each mute flag is flipped on its own, so the two sources stay matched only if they were
		// matched before. A current profile must exist for the Save call.
		audio.mute = !audio.mute;
		backgroundMusic.mute = !backgroundMusic.mute;
		MonoSingleton<GameStateManager>.Instance.soundState = !MonoSingleton<GameStateManager>.Instance.soundState;
		MonoSingleton<GameStateManager>.Instance.profileManager.GetCurrentProfile().Save();
	}
	
	public void Mute(){
		audio.mute = true;
		backgroundMusic.mute = true;
		MonoSingleton<GameStateManager>.Instance.soundState = false;
	}
	
	public void InitBackgroundMusic(bool flag,float delay){
		StartCoroutine(FadeBackgroundMusic(flag,delay));
	}
	
	/// <summary>
	/// Fading in, each frame moves the volume toward 1 by a factor of twice the frame time, until
	/// 0.95, then sets it to 1. Fading out starts at full volume, moves at four times the frame
	/// time and sets 0 below 0.1. Fading out does not stop playback.
	/// </summary>
	IEnumerator FadeBackgroundMusic(bool flag,float delay){
		yield return new WaitForSeconds(delay);
		if(flag){
			backgroundMusic.Play();
			backgroundMusic.volume = 0;
			while(backgroundMusic.volume < 0.95){
				backgroundMusic.volume = Mathf.Lerp(backgroundMusic.volume,1,Time.deltaTime*2);
				yield return null;
			}
			backgroundMusic.volume = 1;
		}else{
			backgroundMusic.volume = 1;
			while(backgroundMusic.volume >0.1){
				backgroundMusic.volume = Mathf.Lerp(backgroundMusic.volume,0,Time.deltaTime*4);
				yield return null;
			}
			backgroundMusic.volume = 0;
		}
	} 
	
}
