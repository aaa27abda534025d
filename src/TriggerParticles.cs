/*
 * When a collider tagged "Mole" enters this trigger, it shows digging dust and plays the dig sound
 * here. Half a second later it clears the mole's Dive flag, which MoleScript.PlayDiveAnimation
 * sets, and deactivates the mole and this object.
 */
using UnityEngine;
using System.Collections;

public class TriggerParticles : MonoBehaviour {
	
	public GameObject mole;
	
	void OnTriggerEnter(Collider other){
		if(other.collider.tag == "Mole"){
			
			MonoSingleton<GameStateManager>.Instance.inputHandler.dg.showDustParticles(transform.position,MonoSingleton<GameStateManager>.Instance.levelSpecific.diggingParticles,MonoSingleton<GameStateManager>.Instance.levelSpecific.poolDustParticles);

			MonoSingleton<GameStateManager>.Instance.soundManager.PlaySingleShot(MonoSingleton<GameStateManager>.Instance.soundManager.moleDig);
			
			StartCoroutine("DisableObjects");
		}
	}
	
	IEnumerator DisableObjects(){
		yield return new WaitForSeconds(0.5f);
		
		mole.GetComponent<Animator>().SetBool("Dive",false);
		
		yield return new WaitForEndOfFrame();
		
		mole.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}
}
