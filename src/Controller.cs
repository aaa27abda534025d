/*
 * Holds the scale from a 1024×768 design layout to the real screen, computed once in Awake as
 * per-axis ratios and a scale-only matrix, plus small float comparison helpers.
 */
using UnityEngine;


public class Controller : MonoBehaviour {

	
	public bool isPause;

	public float horizRatio;
	public float vertRatio;
	public Matrix4x4 TRSMatrix;
	public DiggingGrid diggingGrid;

	void Awake(){
		// Dividing by a float literal keeps fractions: a 1280×720 screen gives horizRatio 1.25 and
		// vertRatio 0.9375.
		horizRatio=Screen.width/1024f;
		vertRatio=Screen.height/768f;
		TRSMatrix=Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (horizRatio, vertRatio, 1));
	}



	public static class Utils {
		
		/// <summary>
		/// The bound is inclusive, so a difference exactly equal to err still counts as equal.
		/// </summary>
		public static bool Approximately(float a, float b, float err) {
			var c = Mathf.Abs(a - b);
			return c <= err;
		}
		
		public static bool ApproximatelyVector(Vector3 a, Vector3 b, float err) {
			return Approximately(a.x, b.x, err) && Approximately(a.y, b.y, err) && Approximately(a.z, b.z, err);
		}
		
		public static int Sign(float f) {
			if(f<0){
				return -1;
			}
			else if(f>0){
				return 1;
			}
			else{
				return 0;
			}
			
		}
	}
}
