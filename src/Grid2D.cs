/*
 * Builds a flat grid mesh of U by V cells and keeps one Quad per cell for ray picking. The
 * constructor lays the vertices in one local plane chosen by axis, then rotates and offsets them.
 * It flattens the vertices row by row, winds two triangles per cell and adds UVs. Each Quad reuses
 * the flattened vertices and hit-tests through Utils.PointInTriangle. RemoveTriangle later changes
 * only the mesh, not the quads.
 */
using System.Collections.Generic;
using UnityEngine;

public class Grid2D{
	/// <summary>
	/// Corners are stored as (i,j), (i+1,j), (i,j+1), (i+1,j+1), so the two test triangles 0-1-2
	/// and 1-2-3 share the 1–2 diagonal.
	/// </summary>
	public class Quad{
		public Vector3[] points;
		
		public Quad(Vector3 pts1, Vector3 pts2, Vector3 pts3, Vector3 pts4){
			points = new Vector3[4]{pts1, pts2, pts3, pts4};
		}
		
		/// <summary>
		/// Builds the plane from the first three corners. The hit point is then checked against
		/// both triangles, so a ray that meets the plane outside the cell returns false.
		/// </summary>
		public bool RayCast(Ray ray){
			Plane plane = new Plane(points[0], points[1], points[2]);
			float hit;
			if(plane.Raycast(ray, out hit)){
				Vector3 result = ray.GetPoint(hit);
				return PointInQuad(result);
			}
			return false;
		}
		
		public bool PointInQuad(Vector3 pt){
			if(Utils.PointInTriangle(pt, points[0], points[1], points[2]) || Utils.PointInTriangle(pt, points[1], points[2], points[3])){
				return true;
			}
			return false;
		}
	}
	
	public Quad[] quads;
	public Mesh mesh;
	/// <summary>
	/// Vertex counts per direction, one more than the cell counts.
	/// </summary>
	public int Xv, Yv;
	
	/// <summary>
	/// axis 0 lays the grid in local YZ, 1 in XZ and 2 in XY. Any other value leaves every vertex
	/// at the zero vector. Rotation is applied before position, so the grid turns about its own
	/// first corner.
	/// </summary>
	public Grid2D(int U, int V, float szu, float szv, int axis, Vector3 position, Quaternion rotation){
		
		Xv = U + 1;
		Yv = V + 1;
		
		Vector3[][] vertices = new Vector3[U + 1][];
		
		for(int i = 0; i < U + 1; i++){
			vertices[i] = new Vector3[V + 1];
			for(int j = 0; j < V + 1; j++){
				switch(axis){
				case 0:
					vertices[i][j] = rotation * new Vector3(0, i * szu, j * szv) + position;
					break;
				case 1:
					vertices[i][j] = rotation * new Vector3(i * szu, 0, j * szv) + position;
					break;
				case 2:
					vertices[i][j] = rotation * new Vector3(i * szu, j * szv, 0) + position;
					break;
				default:
					break;
				}
			}
		}
		
		int ctr = 0;
		// Vertex (i,j) lands at index j*(U+1)+i; with U=2, vertex (1,1) goes to index 4.
		Vector3[] pts = new Vector3[(U + 1) * (V + 1)];
		for(int j = 0; j < V + 1; j++){
			for(int i = 0; i < U + 1; i++){
				pts[ctr++] = vertices[i][j];
			}
		}
		
		int I = U + 1;
		List<int> tris = new List<int>();
		// Two triangles per cell, in the same index order Utils.WindTriangles(V, U) gives.
		for(int j = 0 ; j < V; j++){
			for(int i = 0 ; i < U; i++){			
				tris.Add(j*I + i);
				tris.Add((j+1)*I + i);
				tris.Add(j*I + i + 1);
				
				tris.Add((j+1)*I + i);
				tris.Add((j+1)*I + i + 1);
				tris.Add(j*I + i + 1);
			}
		}
		
		// u runs i/U and v runs j/V, so with U=2 the u values are 0, 0.5 and 1. U or V of zero
		// makes the divisor zero.
		float resi = (U + 1);
		float resj = (V + 1);
		
		Vector2[] _uvs = new Vector2[(int)resi * (int)resj];
		ctr = 0;
		for(float i = 0; i < resj; i ++){
			for(float j = 0; j < resi; j ++){
				_uvs[ctr++] = new Vector2(j/(resi - 1), i/(resj - 1));
			}
		}
		
		mesh = new Mesh();
		mesh.vertices = pts;
		mesh.triangles = tris.ToArray();
		mesh.uv = _uvs;
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
		
		quads = new Quad[(U) * (V)];
		
		ctr = 0;
		
		// in1 walks the lower vertex row and in2 the row above. With U=2 the first row gives quads
		// (0,1,3,4) and (1,2,4,5), after which the skip moves them to 3 and 6.
		int in1 = 0;
		int in2 = U + 1;
		for(int j = 0; j < V; j++){
			for (int i = 0; i < U; i ++){
				quads[ctr] = new Quad(pts[in1], pts[in1 + 1], pts[in2], pts[in2 + 1]);
				in1++;
				in2++;
				ctr++;
			}
			//skip the last vertex of the row to move on to the next one
			in1++;
			in2++;
		}
	}
	
	/// <summary>
	/// triIndex counts from 1, so triIndex 2 zeroes entries 3, 4 and 5. mesh.triangles returns a
	/// copy, so the array must be assigned back. The zeroed triangle collapses onto vertex 0 and
	/// draws nothing, while the count and later indices stay unchanged.
	/// </summary>
	public void RemoveTriangle(int triIndex){
		int[] tris = mesh.triangles;
		triIndex *= 3;
		tris[triIndex - 3] = 0;
		tris[triIndex - 2] = 0;
		tris[triIndex - 1] = 0;
		
		mesh.triangles = tris;
	}
}
