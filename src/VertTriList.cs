using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// For each vertex of a mesh, the positions in its triangles array that hold that vertex, in order.
/// </summary>
public class VertTriList {
	List<int>[] list;
	
	public List<int> this[int vertex]{
		get{
			return list[vertex];
		}
	}
	
	public VertTriList(Mesh mesh){
		int[] tris = mesh.triangles;
		list = new List<int>[mesh.vertices.Length];
		for(int v = 0; v < list.Length; v++){
			list[v] = new List<int>();
		}
		for(int t = 0; t < tris.Length; t++){
			list[tris[t]].Add(t);
		}
	}
}
