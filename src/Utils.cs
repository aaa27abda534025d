/*
 * Shared math and geometry helpers. They cover tolerance comparisons, grid and mesh building,
 * B-spline evaluation, point sorting, projection checks and point-in-triangle tests. Grid2D uses
 * PointInTriangle for hit tests. Epsilon and TRSMatrix are writable static state: Epsilon drives
 * every Approximately and Compare(Vector3), and TRSMatrix stays default until SetTRS runs.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Utils {
		
	public static Matrix4x4 TRSMatrix;
	
	/// <summary>
	/// Absolute tolerance. Changing it changes every approximate comparison here at once.
	/// </summary>
	public static float Epsilon = 0.0001f;
	
	
	/// <summary>
	/// Scales from a 1024x768 reference; a 2048x1536 screen gives scale (2,2,1).
	/// </summary>
	public static void SetTRS(){
		float x = (Screen.width/1024f);
		float y = (Screen.height/768f);
		
		TRSMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(x, y, 1));
	}
	
	/// <summary>
	/// Allocates m rows of n default elements each.
	/// </summary>
	public static void CreateArray<T>(out T[][] array, int m, int n){
		array = new T[m][];
		
		for(int i = 0; i < m; i++){
			array[i] = new T[n];
		}
	}
	
	/// <summary>
	/// Each listed index before lastValueIndex takes the value at lastValueIndex, and every other
	/// one copies the cell before it. Indices are handled in list order, so ascending indices past
	/// lastValueIndex carry one value forward.
	/// </summary>
	public static void FillArray<T>(ref T[] Array, List<int> indeces, int lastValueIndex){
		foreach(int i in indeces){
			if(i < lastValueIndex){//its in between
				Array[i] = Array[lastValueIndex];
			}else{
				Array[i] = Array[i - 1];//copy from prev cell
			}
		}
	}
	
	public static Ray ForwardRay(Vector3 p){
		return new Ray(p, Vector3.forward);
	}
	
	/// <summary>
	/// Inclusive absolute difference: 1.00005 and 1 match with the default Epsilon.
	/// </summary>
	public static bool Approximately(float a, float b){
		float diff = a - b;
		diff = diff < 0 ? -diff : diff;
		return diff <= Epsilon;
	}
	
	public static bool Approximately(Vector3 a, Vector3 b){
		return 
			Approximately(a.x, b.x) &&
			Approximately(a.y, b.y) &&
			Approximately(a.z, b.z);
	}
	
	public static bool Approximately(Vector2 a, Vector2 b){
		return Approximately(a.x, b.x) &&
			Approximately(a.y, b.y);
	}
	
	/// <summary>
	/// Strict comparison keeps the first index on ties, so (1,-3,3) gives 1.
	/// </summary>
	public static int MaxVectorDim(Vector3 v){
		float max = float.MinValue;
		int index = -1;
		for(int i = 0; i < 3; i++){
			if(Mathf.Abs(v[i]) > max){
				max = Mathf.Abs(v[i]);
				index = i;
			}
		}
		return index;
	}
	
	/// <summary>
	/// (0,-2,0) gives 0, since the first smallest absolute value wins.
	/// </summary>
	public static int MinVectorDim(Vector3 v){
		float min = float.MaxValue;
		int index = -1;
		for(int i = 0; i < 3; i++){
			if(Mathf.Abs(v[i]) < min){
				min = Mathf.Abs(v[i]);
				index = i;
			}
		}
		return index;
	}
	
	public static bool Compare(Vector3 left, Vector3 right){
		if( Approximately(left.x, right.x) &&
			Approximately(left.y, right.y) &&
			Approximately(left.z, right.z)
		){
			return true;
		}
		return false;
	}
	
	public static bool Compare(int left, int right){
		return left == right;
	}
	
	/// <summary>
	/// Wraps by one turn at most before clamping: -400 becomes -40, but -800 stays below -360.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max){
		if(angle < -360){
			angle += 360;
		}
		if(angle > 360){
			angle -= 360;
		}
		return Mathf.Clamp(angle, min, max);
	}
	
	/// <summary>
	/// Z-only vector whose length is the 2D cross product.
	/// </summary>
	public static Vector3 Cross(Vector2 a, Vector2 b){
		return Vector3.forward * (a.x*b.y - b.x*a.y);
	}
	
	public static float CrossMag(Vector2 a, Vector2 b){
		return a.x*b.y - b.x*a.y;
	}
	
	/// <summary>
	/// Zero gives 0, not 1.
	/// </summary>
	public static int Sign(float f){
		if(f < 0){
			return -1;
		}
		if(f > 0){
			return 1;
		}
		return 0;
	}
	
	/// <summary>
	/// Atan2 of the cross product's component along n and the dot product gives degrees in (-180,
	/// 180]. From x to y about z gives 90.
	/// </summary>
	public static float SignedAngle(Vector3 from, Vector3 to, Vector3 n){
		Vector3 cross = Vector3.Cross(from, to);
		float dot = Vector3.Dot(from, to);
		return Mathf.Atan2(Vector3.Dot(n, cross), dot) * Mathf.Rad2Deg;
	}
	
	public static void DrawGridDebug(Vector3[][] vertices, int I, int J, Color color){
		int i = 0, j = 0;
		for(i = 0; i < I; i++){
			for(j = 0; j < J; j++){
				if(i < I - 1){	
					Debug.DrawLine(vertices[i][j], vertices[i + 1][j], color);
				}
				if(j < J - 1){
					Debug.DrawLine(vertices[i][j], vertices[i][j + 1], color);
				}
			}
		}
	}
	
	public static void DrawGridGizmo(Vector3[][] vertices, int I, int J, Color color){
		Gizmos.color = color;
		int i = 0, j = 0;
		for(i = 0; i < I; i++){
			for(j = 0; j < J; j++){
				if(i < I - 1){	
					Gizmos.DrawLine(vertices[i][j], vertices[i + 1][j]);
				}
				if(j < J - 1){
					Gizmos.DrawLine(vertices[i][j], vertices[i][j + 1]);
				}
			}
		}
	}
	
	/// <summary>
	/// Throws a plain Exception with no message.
	/// </summary>
	public static void Assert(bool condition){
		if(!condition){
			throw new System.Exception();
		}
	}
	
	/// <summary>
	/// Rows hold widthSegments+1 vertices. One cell gives 0,2,1 and 2,3,1.
	/// </summary>
	public static int[] WindTriangles(int lengthSegments, int widthSegments){
		int verticesAlongWidth = widthSegments + 1;
		List<int> triList = new List<int>();
		for(int j = 0 ; j < lengthSegments; j++){
			for(int i = 0 ; i < widthSegments; i++){			
				triList.Add(j*verticesAlongWidth + i);
				triList.Add((j+1)*verticesAlongWidth + i);
				triList.Add(j*verticesAlongWidth + i + 1);
				
				triList.Add((j+1)*verticesAlongWidth + i);
				triList.Add((j+1)*verticesAlongWidth + i + 1);
				triList.Add(j*verticesAlongWidth + i + 1);
			}
		}
		return triList.ToArray();
	}
	
	/// <summary>
	/// resI is the outer loop, so u stays fixed across each inner run. Both values must be at least
	/// 2 for the division to give 0..1.
	/// </summary>
	public static Vector2[] MakeUVS(float resI, float resJ){
		Vector2[] _uvs = new Vector2[(int)resI * (int)resJ];
		int ctr = 0;
		for(float i = 0; i < resI; i ++){
			for(float j = 0; j < resJ; j ++){
				_uvs[ctr++] = new Vector2(i/(resI - 1), j/(resJ - 1));
			}
		}
		return _uvs;
	}
	
	/// <summary>
	/// Treats [0][0]→[0][1] and [1][0]→[1][1] as two edges. For each i it takes the point at
	/// fraction i/(resX-1) along both edges and fills resY evenly spaced points between them.
	/// resX=3 gives fractions 0, 0.5 and 1. Results go row-major by i, shifted by -center.
	/// </summary>
	public static Vector3[] CreatePlane(Vector3[][] planeVertices, int resX, int resY, Vector3 center){
		
		Vector3 d1 = planeVertices[0][1] - planeVertices[0][0];
		float l1 = d1.magnitude;
		d1.Normalize();
		
		Vector3 d2 = planeVertices[1][1] - planeVertices[1][0];
		float l2 = d2.magnitude;
		d2.Normalize();
		
		Vector3[] assignedVertices = new Vector3[resX * resY];
		
		// Both edges step by offX, so their points stay at matching fractions.
		float offX = 1.0f / (resX - 1);
		float offY = 1.0f / (resY - 1);
		
		Vector3 v1, v2;
		Ray hitRay;
		hitRay = new Ray();
		
		for(float i = 0; i < resX; i++){
			hitRay.origin = planeVertices[0][0];
			hitRay.direction = d1;
			v1 = hitRay.GetPoint((offX * l1) * i);
			
			hitRay.origin = planeVertices[1][0];
			hitRay.direction = d2;
			v2 = hitRay.GetPoint((offX * l2) * i);
			
			hitRay.origin = v1;
			
			Vector3 tmpv = v2 - v1;
			float magTmpv = tmpv.magnitude;
			hitRay.direction = tmpv.normalized;
			
			for(float j = 0; j < resY; j++){
				assignedVertices[(int)i * resY + (int)j] = -center + hitRay.GetPoint((magTmpv * offY) * j);
			}
		}
		
		return assignedVertices;
	}
	
	/// <summary>
	/// Reads gridVertices[j][i], transposing the input: the outer array needs resY rows of resX
	/// points.
	/// </summary>
	public static Vector3[] AssignGridToPlane(Vector3[][] gridVertices, int resX, int resY, Vector3 center){
		Vector3[] assignedVertices = new Vector3[resX * resY];
		
		int ctr = 0;
		for(int i = 0; i < resX; i++){
			for(int j = 0; j < resY; j++){
				assignedVertices[ctr++] = gridVertices[j][i] - center;
			}
		}
		
		return assignedVertices;
	}
	
	/// <summary>
	/// Same as AssignGridToPlane without the transpose: the outer array has resX rows.
	/// </summary>
	public static Vector3[] AssignGridToPlaneB(Vector3[][] gridVertices, int resX, int resY, Vector3 center){
		Vector3[] assignedVertices = new Vector3[resX * resY];
		
		int ctr = 0;
		for(int i = 0; i < resX; i++){
			for(int j = 0; j < resY; j++){
				assignedVertices[ctr++] = gridVertices[i][j] - center;
			}
		}
		
		return assignedVertices;
	}
	
	//B-spline basis function (Cox-de Boor recursion)
	public static float SplineBlend(int k, int t, int[] u, float v){
		float val;
		// t is the order. At order 1 the basis is 1 only on the half-open span [u[k], u[k+1]). The
		// branches below drop any term whose knot span has zero length, so none of them divides by
		// zero.
		if(t == 1){
			if(u[k] <= v && v < u[k + 1]){
				val = 1;
			}else{
				val = 0;
			}
		}else if(u[k + t - 1] == u[k] && u[k + t] == u[k + 1]){
			val = 0;
		}else if(u[k + t - 1] == u[k]){
			val = (u[k + t] - v)/(u[k + t] - u[k + 1]) * SplineBlend(k + 1, t - 1, u, v);
		}else if(u[k + t] == u[k + 1]){
			val = (v - u[k])/(u[k + t - 1] - u[k]) * SplineBlend(k, t - 1, u, v);
		}else {
			val = (v - u[k])/(u[k + t - 1] - u[k]) * SplineBlend(k, t - 1, u, v) + (u[k + t] - v)/(u[k + t] - u[k + 1]) * SplineBlend(k + 1, t - 1, u, v);
		}
		
		return val;
	}
	
	/// <summary>
	/// Sums the n+1 control points weighted by their basis values; control needs at least n+1
	/// entries and u at least n+t+1.
	/// </summary>
	public static void SplinePoint(int[] u, int n, int t, float v, Vector3[] control, out Vector3 output){
		output.x = 0;
		output.y = 0;
		output.z = 0;
		
		for(int k = 0; k <= n; k++){
			float b = SplineBlend(k, t, u, v);
			output.x += control[k].x * b;
			output.y += control[k].y * b;
			output.z += control[k].z * b;
		}
	}
	
	/// <summary>
	/// Clamped uniform knots: t zeros, then rising integers, then the top value repeated. n=3, t=3
	/// gives 0,0,0,1,2,2,2.
	/// </summary>
	public static void SplineKnots(out int[] u, int n, int t){
		int nplusc = n + t + 1;
		u = new int[nplusc];
		
		for(int i = 0; i < nplusc; i++){
			if (i < t){
				u[i] = 0;
			}else if (i <= n){
				u[i] = i - t + 1;
			}else if (i > n){
				u[i] = n - t + 2;
			}
		}
	}
	
	//nurbs
	public static Vector4 GetVector4(Vector3 v, float w){
		return new Vector4(v.x, v.y, v.z, w);
	}
	
	public static Vector3 GetVector3(Vector4 V){
		return new Vector3(V.x, V.y, V.z);
	}
	
	/// <summary>
	/// Scales xyz by w and keeps w. V is a copy, so the compound assignments leave the caller's
	/// vector unchanged.
	/// </summary>
	public static Vector4 getWeighted(Vector4 V){
		Vector4 weighted = new Vector4(V.x *= V.w, V.y *= V.w, V.z *= V.w, V.w);
		return weighted;
	}
	
	public static Vector3 unweight(Vector4 V){
		// A weight near zero gives the zero vector instead of dividing.
		float weightInv = (Mathf.Abs (V.w) > float.Epsilon ? 1.0f / V.w : 0.0f);
		Vector3 unweighted = new Vector3(V.x * weightInv, V.y * weightInv, V.z * weightInv);
		return unweighted;
	}
	
	/// <summary>
	/// Magnitude of a with the sign of b, where b of zero counts as positive: (-3, 0) gives 3.
	/// </summary>
	public static double dualSign(double a, double b){
		double res = (a >= 0 ? a : -a);
		return (b >= 0 ? res : -res);
	}
	
	/// <summary>
	/// Moves s toward v by fraction t; t=0.5 lands halfway.
	/// </summary>
	public static void interpolateSelf(ref Vector4 s, Vector4 v, float t){
		Vector4 intrmd = (v - s) * t;
		s = s + intrmd;
	}
	
	public static void Swap<T>(ref T a, ref T b){
		T temp = a;
		a = b;
		b = temp;
	}
	
	//using this for distance based sorting
	public static void SortPoints(ref Vector3[] pts, Vector3 pt){
		for(int i = 0; i < pts.Length; i++){
			for(int j = i + 1; j < pts.Length; j++){
				float mag = Vector3.Distance(pts[i], pt);
				float _mag = Vector3.Distance(pts[j], pt);
				if(mag > _mag){
					Swap<Vector3>(ref pts[i], ref pts[j]);
				}
			}
		}
	}
	
	//to sort based on co-ords
	public static void SortPoints(ref Vector3[] pts, int axis){
		for(int i = 0; i < pts.Length; i++){
			for(int j = i + 1; j < pts.Length; j++){
				if(pts[i][axis] > pts[j][axis]){
					Swap<Vector3>(ref pts[i], ref pts[j]);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns -1 for an empty array. On ties the earliest point wins.
	/// </summary>
	public static int FindNearest(Vector3[] pts, Vector3 pt){
		int index = -1;
		float minDist = float.MaxValue;
		for(int i = 0; i < pts.Length; i++){
			float dist = Vector3.Distance(pts[i], pt);
			if(dist < minDist){
				index = i;
				minDist = dist;
			}
		}
		
		return index;
	}
	
	public static GameObject CreateTmpSphere(Vector3 v, float scale, Color c){
		GameObject s = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		s.transform.localScale = Vector3.one * scale;
		s.transform.position = v;
		// Each call makes a new material, so its colour does not affect other spheres.
		s.renderer.material = new Material(Shader.Find("Diffuse"));
		s.renderer.sharedMaterial.SetColor("_Color", c);
		return s;
	}
	
	/// <summary>
	/// Projects a and b along normal onto the plane through the origin. Raycast's boolean is not
	/// checked, so only enter sets the point. It returns true when the projected a→b direction
	/// matches direction within Epsilon of a dot product of 1.
	/// </summary>
	static bool CheckProjectionHelper(Vector3 a, Vector3 b, Vector3 normal, Vector3 direction){
		Plane refPlane = new Plane(
			normal, Vector3.zero
		);
		Ray r = new Ray(a, normal);
		float enter = 0f;
		refPlane.Raycast(r, out enter);
		Vector3 intersection1 = r.GetPoint(enter);
		
		r.origin = b;
		refPlane.Raycast(r, out enter);
		Vector3 intersection2 = r.GetPoint(enter);
		
		Vector3 tmp = (intersection2 - intersection1).normalized;
		return Approximately(Vector3.Dot(tmp, direction), 1f);
	}
	
	//using project the obj-up vector check two poins
		//to see which cross sects the normal plane along the
		//foward direction of the base obj. use the direction
		//of that point during alignment
	public static bool CheckProjection(Vector3 a, Vector3 b, Vector3 up, Vector3 forward){
		//check along the forward vector
		if(CheckProjectionHelper(a, b, forward, up)){
			return true;
		}
		
		//check along the up vector
		if(CheckProjectionHelper(a, b, up, forward)){
			return true;
		}
		
		return false;
	}
	
	public static Vector3 RelativeUpDirection(Vector3 n, Vector3 up, Vector3 forward){
		//take care of the inherent rotation that would happen due to orthogonalization
		Vector3 axis = Vector3.Cross(up, -forward).normalized;
		// The angle is measured about cross(up, -forward).
		float rotAngle = SignedAngle((n).normalized, (-forward).normalized, axis);
		
		forward = -forward;
		// After the negation this axis is cross(up, forward), the opposite of the one used to
		// measure, so up turns by the measured angle the other way round.
		axis = Vector3.Cross(up, -forward).normalized;
		
		Quaternion rot = Quaternion.AngleAxis(rotAngle, axis);
		return (rot * up).normalized;
	}
	
	//Inside/Outside triangle tests
	
	public static bool PointInTriangle(Vector3 p, Vector3 a, Vector3 b, Vector3 c){
		// All three edge tests must pass, with points on an edge counting as inside. n is not unit
		// length, so the 0.01 limit allows a plane distance of 0.01 divided by twice the
		// triangle's area.
		if(SameSide(p, a, b, c) && SameSide(p, b, a, c) && SameSide(p, c, a, b)){
			Vector3 n = Vector3.Cross(a - b, a - c);
			float dist = Vector3.Dot(a - p, n);
			dist = Mathf.Abs(dist);
			if(dist <= 0.01f){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// True when p1 and p2 lie on the same side of line ab. Zero, such as a point on the line,
	/// counts as the same side.
	/// </summary>
	static bool SameSide(Vector3 p1, Vector3 p2, Vector3 a, Vector3 b){
		Vector3 cp1 = Vector3.Cross(b - a, p1 - a);
		Vector3 cp2 = Vector3.Cross(b - a, p2 - a);
		if(Vector3.Dot(cp1, cp2) >= 0){
			return true;
		}
		return false;
	}
}
