/*
 * Tests whether a renderer's world bounds touch the volume bounded by planes.
 */
using UnityEngine;

public static class RendererExtensions{
	public static bool IsVisibleFrom(this Renderer renderer, Plane[] planes){
		return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
	}
}
