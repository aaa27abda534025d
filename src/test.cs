/*
 * Puts this object's material in render queue 3001 for digging dust, or 3002 otherwise.
 */
using UnityEngine;

public class test : MonoBehaviour {

	public bool diggingDust;
	
	void Start () {
		if(diggingDust){
			renderer.material.renderQueue = 3001;	
		}
		else{
			renderer.material.renderQueue = 3002;	
		}
	}
}
