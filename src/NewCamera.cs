/*
 * Orbits, zooms and repositions the camera around a target transform. Start records the starting
 * pose of the camera, target and mesh for ResetCamera, then snaps the camera to the first preset.
 * CalculateRotation turns the accumulated yaw and pitch into an orbit at the current distance from
 * the target. Zoom steps along the view direction inside distance bounds. setCamera jumps, and
 * AnimateCamera glides, to one of three preset transforms chosen through the static cameraMode.
 */
using UnityEngine;
using System.Collections;

//attached to the camera to move it around
public class NewCamera : MonoBehaviour {

	/// <summary>
	/// In CalculateRotation these are scaled by 0.02, so an input of 1 turns the yaw by 5 degrees
	/// and the pitch by 2.4 degrees.
	/// </summary>
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;

	/// <summary>
	/// These are limits in degrees on the pitch (y) and yaw (x) angles, passed to ClampAngle.
	/// </summary>
	public float yMinLimit = 30f;
	public float yMaxLimit = 80f;
	public float xMinLimit = 120f;
	public float xMaxLimit = 240f;

	float camDistance = 10f;

	public float zoomSpeed;
	public float zoomInBound;
	public float zoomOutBound;
	public Transform target;
	public Transform ObjectMesh;
	Vector3 oldPos;
	Vector3 oldPosTarget;
	Vector3 diff;
	float x;
	float y;

	//reset values
	Quaternion resetRot;
	Vector3 resetPos;
	float resetOrthoSize;
	Vector3 resetMeshPos;
	float origX;
	float origY;
	Vector3 originalTargetPosition;
	Quaternion originalTargetRot;
	public Transform[] camreaPositions;
	/// <summary>
	/// Because it is static, every NewCamera shares this value. It starts at 2 and only ever grows,
	/// and it is read modulo 3.
	/// </summary>
	public static int cameraMode=2;



	// Use this for initialization
	void Start () {
	
		originalTargetPosition=target.position;
		originalTargetRot=target.rotation;

		Vector3 angles = transform.eulerAngles;
		x = origX=angles.y;
		y = origY=angles.x;

		camDistance = Vector3.Distance(transform.position, target.position);
		
		resetRot=transform.rotation;
		resetPos=transform.position;
		resetOrthoSize=camera.orthographicSize;
		resetMeshPos=ObjectMesh.position;
		
		
		// The orbit is applied first, but setCamera(0) then overwrites the position and rotation
		// with preset 0, while x and y keep the recorded angles.
		CalculateRotation (0f, 0);
		setCamera (0);
	}

	IEnumerator init(){
		yield return new WaitForSeconds(0.2f);
		Vector3 wallBounds= GameStateManager.Instance.inputHandler.designer.wallBoundPos;
		int dimX=GameStateManager.Instance.inputHandler.designer.dimX;

		int dimY=GameStateManager.Instance.inputHandler.designer.dimY;
		int dimZ=GameStateManager.Instance.inputHandler.designer.dimZ;
		float sizeScale=GameStateManager.Instance.inputHandler.designer.sizeScale;


		target.transform.position=new Vector3(target.transform.position.x,wallBounds.y,target.transform.position.z);
		// (dimX+dimY+dimZ)/3 is integer division, so dimensions 4, 5 and 5 lower the camera by 4,
		// not 4.67.
		Vector3 newPos = new Vector3 (wallBounds.x-dimX*sizeScale*0.5f, wallBounds.y-(dimX+dimY+dimZ)/3, wallBounds.z);
		transform.position = newPos;
		Vector3 dir = target.position - transform.position;
		// normalize it
		dir.Normalize();
		// dir points from the camera toward the target, so this puts the camera past the target on
		// the far side. With bounds 5 and 20 it lands 5 units beyond the target, and LookAt then
		// turns it back to face the target.
		Vector3 newPosition = target.transform.position + dir*((zoomInBound+zoomOutBound)/5);
		transform.position=newPosition;
		transform.LookAt(target.transform.position);
		
		camDistance = Vector3.Distance (transform.position, target.position);
		CalculateRotation (0f, 0);
	}

	public void CalculateRotation (float xx, float yy) {
		// The distance is measured again on every call, so a change made by Zoom stays in effect
		// through later rotations.
		camDistance = Vector3.Distance (transform.position, target.position);
		x += xx * xSpeed * 0.02f;
		y -= yy * ySpeed * 0.02f;
		
		// Clamping the stored angles themselves keeps further input from piling up beyond the
		// limits.
		x = Utils.ClampAngle(x, xMinLimit, xMaxLimit);
		y = Utils.ClampAngle(y, yMinLimit, yMaxLimit);
		
		Quaternion rotation = Quaternion.Euler(y, x, 0);
		// Rotating (0,0,-distance) puts the camera that far behind the target along its own
		// forward axis, so it always faces the target.
		Vector3 position = rotation * new Vector3(0.0f, 0.0f, -camDistance) + target.position;
		transform.rotation = rotation;
		transform.position = position;
	}

	public void Zoom(float extent)
	{	

		float speedVar = 2;
		Vector3 viewDir = (target.position-transform.position);
		viewDir.Normalize();
		// This reduces extent to +1 or -1, so every call moves 2 units whatever its size. An
		// extent of 0 gives NaN, which fails both bound tests below, so the camera does not move.
		extent = extent / Mathf.Abs(extent);
		
		Vector3 vec = transform.position + viewDir * extent * speedVar;
		float distance = Vector3.Distance(vec, target.position);
		// Both bounds are strict, and a step that would reach or cross one is dropped whole
		// instead of clamped.
		if(distance<zoomOutBound && distance>zoomInBound){
			transform.position=vec;
		}
	}
	
	void LateUpdate () {
	}

	public void ResetCamera	(){
		transform.rotation=resetRot;
		transform.position=resetPos;
		camera.orthographicSize=resetOrthoSize;
		ObjectMesh.position=resetMeshPos;
		ObjectMesh.rotation=Quaternion.identity;
		
		target.position	=originalTargetPosition;

		target.rotation=originalTargetRot;

		x=origX;
		y=origY;
		camDistance = Vector3.Distance(transform.position, originalTargetPosition);
		// This re-applies the orbit from the restored angles and distance, so the final pose comes
		// from the orbit rather than straight from resetPos.
		CalculateRotation (0f, 0);		
	}
	/// <summary>
	/// Only draws debug lines: a ray from the mesh toward the camera, plus a red line from every
	/// frustum plane that ray hits back to the camera.
	/// </summary>
	void CheckDirectionOfMesh(){
		Vector3 dir=transform.position-ObjectMesh.position;
		
		Ray cameraRay = new Ray(ObjectMesh.position,dir);
		Debug.DrawRay(cameraRay.origin, cameraRay.direction * 1000, Color.green);
		
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes (camera);
		float enter =0;
		for (int i = 0; i < planes.Length; i ++) {
			if (planes [i].Raycast (cameraRay,out enter)) {
				Debug.DrawLine((cameraRay.GetPoint( enter )),transform.position,Color.red);
				
				
			}
		}
	}

	public void AnimateCamera(){
		StartCoroutine ("StartCamerAnimation");
	}
	/// <summary>
	/// After a 1 s wait, each frame moves 3.5×deltaTime of the remaining way toward the preset. It
	/// stops once the camera is within 0.1 units (squared distance 0.01), and the rotation stops at
	/// that moment too.
	/// </summary>
	IEnumerator StartCamerAnimation(){
		int camPosLength=0;
		if(cameraMode%3==0) camPosLength=0;
		else if(cameraMode%3==1) camPosLength=1;
		else if(cameraMode%3==2) camPosLength=2;


		yield return new WaitForSeconds(1f);
		while((transform.position-camreaPositions[camPosLength].position).sqrMagnitude>0.01){
			transform.position=Vector3.Lerp(transform.position,camreaPositions[camPosLength].position,Time.deltaTime*3.5f);
			transform.rotation=Quaternion.Lerp(transform.rotation,camreaPositions[camPosLength].rotation,Time.deltaTime*3.5f);
			yield return new WaitForEndOfFrame();
			
		}
	}


	public void changeCamera(){
		cameraMode++;
		setCamera (cameraMode%3);
		// The current profile is saved after every change.
		GameStateManager.Instance.profileManager.GetCurrentProfile ().Save ();
	}

	/// <summary>
	/// A mode outside 0–2 leaves the camera where it is.
	/// </summary>
	void setCamera(int mode){
		if(mode==0){
			transform.position=camreaPositions[0].position;
			transform.rotation=camreaPositions[0].rotation;
		}
		else if(mode==1){
			transform.position=camreaPositions[1].position;
			transform.rotation=camreaPositions[1].rotation;
		}
		else if(mode==2){
			transform.position=camreaPositions[2].position;
			transform.rotation=camreaPositions[2].rotation;
		}
	}
}
