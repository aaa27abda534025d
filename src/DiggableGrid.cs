/*
 * Lowers single cells of a layered terrain mesh as they are dug, and rebuilds the meshes that show
 * the result. RemovePosition checks the cell's depth in Designer.GridDepth against the depth limit
 * and asks the digging grid whether anything sits below the cell. If the dig can go ahead, it
 * hands the cell to processVertices and raises the stored depth by one. processVertices edits the
 * static masterMesh, the Designer's top and middle layer meshes and the digging-grid points
 * together, so all of them stay in step for each cell. unOptimizeMesh is a separate step that
 * gives every triangle corner its own vertex and sets wall UVs from the depth differences between
 * neighbouring cells.
 */
using UnityEngine;
using System.Collections.Generic;


public class DiggableGrid{
	Grid2D grid;
	/// <summary>
	/// Copies of the Grid2D mesh's vertex and index arrays, taken in the constructor.
	/// processVertices reads triangle indices from the index copy but edits its own vertex list,
	/// while Deform writes this vertex list back to the mesh.
	/// </summary>
	List<Vector3> vertices = new List<Vector3>();
	List<int> triangles = new List<int>();
	/// <summary>
	/// Distance that one dig step lowers vertices and digging-grid points.
	/// </summary>
	float downSize;
	/// <summary>
	/// Largest value a cell's Designer.GridDepth may reach; RemovePosition stops digging a cell
	/// once it gets there.
	/// </summary>
	int totalDpeth;
	MeshCollider mC;
	public Designer designer;
	/// <summary>
	/// Shared by all instances; processVertices reads and replaces it, so it must be set before the
	/// first dig.
	/// </summary>
	public static Mesh masterMesh;
	public DiggableGrid(Grid2D g, float size, int yDepth, MeshCollider objectCollider, Designer designer){
		this.grid = g;
		vertices.AddRange(g.mesh.vertices);
		triangles.AddRange(g.mesh.triangles);
		this.downSize = size;
		this.totalDpeth = yDepth;
		this.mC = objectCollider;
		GridData.gridData.Clear();
		this.designer = designer;
	}
	public static List<int> modifiedVertices = new List<int>();
	public void CheckForDigging(){
	}
	/// <summary>
	/// Digs cell (i, j) by one step only when it is above the depth limit and nothing is found one
	/// unit below it. Either way it returns the cell as (j, depth, i), the same layout as getIJK,
	/// with the depth after any dig.
	/// </summary>
	public Vector3 RemovePosition(int i , int j){
		if (Designer.GridDepth[j, i] < totalDpeth) {
			Vector3 pos = getIJK (i, j);
			if (DiggingGrid.checkGridForHurdle (pos.x, pos.y - 1, pos.z) == null) {
				Vector2[] quad = { new Vector2 (i, j) };
				processVertices (quad);
				Designer.GridDepth [j, i]++;
			}
		}
		return new Vector3 (j, Designer.GridDepth [j, i], i);
	}

	public void processVertices(Vector2[] quads){
		Mesh mesh = masterMesh;


		List<Vector3> vertices = new List<Vector3>(mesh.vertices);
		/*triangles data */
		List<int> topLayerTriangles = new List<int>(designer.topLayer.GetComponent<MeshFilter> ().mesh.triangles);
		/*vertice data*/
		List<Vector3> middleVertices = new  List<Vector3>(designer.middleLayer.GetComponent<MeshFilter> ().mesh.vertices);
		List<int> middleTriangles = new List<int>(designer.middleLayer.GetComponent<MeshFilter> ().mesh.triangles);
		List<Vector2> middleUvs = new List<Vector2>(designer.middleLayer.GetComponent<MeshFilter> ().mesh.uv);

		for (int _quad = 0; _quad < quads.Length; _quad++){

			/*reset the diging grid data */
			int _i = (int)(quads[_quad].x * designer.dimX + quads[_quad].y);
			for (int _p = 0; _p < designer.diggingGrid.quads[_i].points.Length; _p++) {
				designer.diggingGrid.quads[_i].points[_p] += Vector3.down * downSize;
			}

			/* 
			 * they have only to move down,
			 * but on the bottum layer need a new surfice 
			 * */
			
			/* first of all remove the masking of to the 
			 * top layer also
			 * LAYER TOP*/
			int index1 = (int)(quads[_quad].x * ((this.grid.Xv - 1) * 2) + (quads[_quad].y * 2f)) * 3;
			int index2 = (int)(quads[_quad].x * ((this.grid.Xv - 1) * 2) + (quads[_quad].y * 2f) + 1) * 3;
			// Writing index 0 to all three corners collapses the triangle to a point, so the top
			// face over the cell disappears without changing the array length.
			topLayerTriangles[index1] = 0;
			topLayerTriangles[index1 + 1] = 0;
			topLayerTriangles[index1 + 2] = 0;
			
			topLayerTriangles[index2] = 0;
			topLayerTriangles[index2 + 1] = 0;
			topLayerTriangles[index2 + 2] = 0;

			/* MIDLER LAYER */
			/* *1* */
			middleVertices.Add(middleVertices[middleTriangles[index1]] + Vector3.down * downSize);
			middleVertices.Add(middleVertices[middleTriangles[index1 + 1]] + Vector3.down * downSize);
			middleVertices.Add(middleVertices[middleTriangles[index1 + 2]] + Vector3.down * downSize);
			middleUvs.Add(middleUvs[middleTriangles[index1]]);
			middleUvs.Add(middleUvs[middleTriangles[index1 + 1]]);
			middleUvs.Add(middleUvs[middleTriangles[index1 + 2]]);
			// These indices point at vertices appended just above. The vertex array is assigned to
			// the mesh before the index array further down, because Unity rejects triangles that
			// reference vertices beyond the current count.
			middleTriangles[index1] = middleVertices.Count - 3;
			middleTriangles[index1 + 1] = middleVertices.Count - 2;
			middleTriangles[index1 + 2] = middleVertices.Count - 1;

			/* *2* */
			middleVertices.Add(middleVertices[middleTriangles[index2]] + Vector3.down * downSize);
			middleVertices.Add(middleVertices[middleTriangles[index2 + 1]] + Vector3.down * downSize);
			middleVertices.Add(middleVertices[middleTriangles[index2 + 2]] + Vector3.down * downSize);
			middleUvs.Add(middleUvs[middleTriangles[index2]]);
			middleUvs.Add(middleUvs[middleTriangles[index2 + 1]]);
			middleUvs.Add(middleUvs[middleTriangles[index2 + 2]]);
			middleTriangles[index2] = middleVertices.Count - 3;
			middleTriangles[index2 + 1] = middleVertices.Count - 2;
			middleTriangles[index2 + 2] = middleVertices.Count - 1;

			// Indices here come from the triangles field captured in the constructor, while the
			// positions come from masterMesh's current vertices.
			vertices[triangles[index1]] += Vector3.down * downSize;
			vertices[triangles[index1 + 1]] += Vector3.down * downSize;
			vertices[triangles[index1 + 2]] += Vector3.down * downSize;
			
			vertices[triangles[index2 + 1]] += Vector3.down * downSize;
		}
		/* make sure to update the triangle information before continue */
		designer.topLayer
			.GetComponent<MeshFilter> ()
			.mesh
				.triangles = topLayerTriangles.ToArray ();
		designer.topLayer
			.GetComponent<MeshFilter> ()
			.mesh
				.RecalculateBounds ();
		designer.topLayer
			.GetComponent<MeshFilter> ()
			.mesh
				.RecalculateNormals ();
		/* set the triangle mask and middle layer */

		/* VERTICES */
		designer
			.middleLayer
			.GetComponent<MeshFilter>()
			.mesh.vertices = middleVertices.ToArray ();
		/* TRIANGLES */
		designer
			.middleLayer
			.GetComponent<MeshFilter> ()
			.mesh.triangles = middleTriangles.ToArray ();
		/* UVS */
		designer
			.middleLayer
			.GetComponent<MeshFilter> ()
			.mesh.uv = middleUvs.ToArray ();

		/*finaly recalculate normal and update the mesh */
		designer
			.middleLayer
			.GetComponent<MeshFilter> ()
			.mesh.RecalculateBounds ();
		designer
			.middleLayer
			.GetComponent<MeshFilter> ()
			.mesh.RecalculateNormals ();



		/* we need the same vertice on top */
		
		mesh.vertices = vertices.ToArray ();
		mesh.triangles = mesh.triangles;
		
		mesh.MarkDynamic();
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		// After this, the static masterMesh and grid.mesh both refer to this mesh object.
		masterMesh = mesh;
		grid.mesh = mesh;
	}
	/// <summary>
	/// Pushes the field's vertex list into grid.mesh and refreshes the collider. The collider mesh
	/// is cleared first so that assigning the same mesh object again makes it pick up the change.
	/// </summary>
	void Deform()
	{
		Mesh mesh = grid.mesh;
		mesh.vertices = vertices.ToArray();
		mesh.MarkDynamic();
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
				
		
		grid.mesh = mesh;
		mC.sharedMesh = null;
		mC.sharedMesh = grid.mesh;
		
	}
	/// <summary>
	/// Maps cell (i, j) to a position where x is j, y is the cell's current depth and z is i.
	/// </summary>
	public static Vector3 getIJK(int i , int j){
		return new Vector3 (j, Designer.GridDepth [j, i], /*y*/ i);

	}

	/* unoptimized mesh is on egther way better then a simple XZGrid as well as frendlyer for the system */
	/*Attention only use it after data generation */
	public void unOptimizeMesh(Mesh m){

		Mesh newM = new Mesh ();
		/*vertice data*/
		List<Vector3> newVertices = new List<Vector3>(m.vertices);
		List<int> newTriangles = new List<int>(m.triangles);
		List<Vector2> newUvs = new List<Vector2>(m.uv);
		
		/* dublicate the traingle infrastructure */
		bool firstOne = true;
		int count = newVertices.Count;
		// Each entry of designer.VertTriList[_v] is used as a slot in the index list that refers
		// to vertex _v. The first slot keeps the vertex; every other slot gets an appended copy
		// with the same UV. After this no two slots share a vertex, so the UVs below can be set
		// per triangle. Only the original vertices are visited, because count is fixed before
		// anything is appended.
		for (int _v = 0; _v < count; _v++) {
			firstOne = true;
			foreach(int t in designer.VertTriList[_v]){
				if (firstOne) {
					/* do nothing insted*/
					firstOne = false;
				} else {
					newVertices.Add (newVertices [_v]);
					newUvs.Add (newUvs[_v]);
					newTriangles [t] = newVertices.Count - 1;
				}
			}
		}
		// Skips the top faces, which take six indices per cell; with dimX = dimZ = 4 the walls
		// start at index 96. Walls must follow in the order these loops walk: z outer, x inner, a
		// wall to the previous row when _z > 0, then one to the next column unless _x is last.
		int _tLayer = (designer.dimX * designer.dimZ * 6);
		for (int _z = 0; _z < designer.dimZ; _z++) {
			for (int _x = 0; _x < designer.dimX; _x++) {
				/* set the traingle points to the model
				 * if something is still missing remove the last
				 * __IF_NOT_FIRST */
				if (_z > 0) {
					// V runs up to the depth difference so the texture repeats once per unit of
					// step height; neighbours at depths 3 and 1 give V = 2.
					int _height = Mathf.Abs(Designer.GridDepth[_x,_z] - Designer.GridDepth[_x,_z -1]) ;
					/* first */
					newUvs[newTriangles[_tLayer]]       = new Vector2(0f,      0f);
					newUvs[newTriangles[_tLayer + 1]]   = new Vector2(1f,      (float)_height);
					newUvs[newTriangles[_tLayer + 2]]   = new Vector2(0f,      (float)_height);
					/* second */
					newUvs[newTriangles[_tLayer + 3]]   = new Vector2(0f,      0f);
					newUvs[newTriangles[_tLayer + 4]]   = new Vector2(1f,      0f);
					newUvs[newTriangles[_tLayer + 5]]   = new Vector2(1f,      (float)_height);
					/** maintain th vertice layer difference*/
					_tLayer += 6;
				}
				if(_x != designer.dimX -1){
					int _height = Mathf.Abs(Designer.GridDepth[_x,_z] - Designer.GridDepth[_x + 1, _z]) ;
					/* first */
					newUvs[newTriangles[_tLayer]]       = new Vector2(0f,      0f);
					newUvs[newTriangles[_tLayer + 1]]   = new Vector2(1f,      (float)_height);
					newUvs[newTriangles[_tLayer + 2]]   = new Vector2(1f,      0f);
					/* second */
					newUvs[newTriangles[_tLayer + 3]]   = new Vector2(0f,      0f);
					newUvs[newTriangles[_tLayer + 4]]   = new Vector2(0f,      (float)_height);
					newUvs[newTriangles[_tLayer + 5]]   = new Vector2(1f,      (float)_height);
					/** maintain th vertice layer difference*/
					_tLayer += 6;
				}
			}
		}


		
		newM.vertices = newVertices.ToArray ();
		newM.triangles = newTriangles.ToArray ();
		newM.uv = newUvs.ToArray ();
		newM.RecalculateNormals ();
		newM.RecalculateBounds ();
		/* update the mesh and collider */
		GameObject go = GameObject.Find ("XZ");
		MeshFilter mF = go.GetComponent<MeshFilter> ();
		mF.sharedMesh = null;
		mF.sharedMesh = newM;

		mC.sharedMesh = null;
		mC.sharedMesh = newM;
		
	}
}
