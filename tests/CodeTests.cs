/*
 * Checks the game's helper code outside a played level. A LevelData written by xmlUtils must read
 * back the same through xmlUtils.Read, xmlUtils.ReadFromString and the XMLReader component. A
 * popup list must follow simulated mouse presses. The angle, triangle, spline, grid, centring and
 * frustum helpers must give fixed worked values. Tests that need the host first call Play.Start
 * through NewFolder, and those that drive scripts or the GUI advance it with Engine.Step.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Level files, the popup list and the geometry helpers.</summary>
public class CodeTests {
	/// <summary>
	/// Starts the host with Play.Start and returns Play.Folder, which the level-file test uses as
	/// the place to write and read its file.
	/// </summary>
	static string NewFolder() {
		Play.Start();
		return Play.Folder;
	}

	[Fact]
	public void LevelDataComesBackFieldForFieldFromFileStringAndReader() {
		List<Vector3> gold = new List<Vector3> { new Vector3(1, 0, 2), new Vector3(15, 2, 3) };
		LevelData level = new LevelData(new Vector3(16, 3, 12), 0.5f, "dirt", 3f, "wall", gold, new List<Vector3> { new Vector3(4, 1, 4) }, new List<Vector3>(), new List<Vector3> { new Vector3(2, 2, 2) }, new List<Vector3> { new Vector3(7, 0, 7) }, new List<Vector3>(), new List<Vector3>(), "sky", true, false, new Color(0.1f, 0.2f, 0.3f, 0.4f), Color.white, 0.8f, new Vector3(50, 30, 0), 2, 1, 4, 90, "ground", "platform");
		string folder = NewFolder();
		string file = Path.Combine(folder, "levelData.xml");
		xmlUtils.Write(level, file);
		// readLevelXML takes no path, so the working directory is switched to the folder holding
		// levelData.xml. The finally block restores it, so a failed read cannot leave later tests
		// in the wrong directory.
		string workingFolder = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(folder);
		LevelData fromReader;
		try {
			fromReader = new GameObject("reader", typeof(XMLReader)).GetComponent<XMLReader>().readLevelXML();
		}
		finally {
			Directory.SetCurrentDirectory(workingFolder);
		}
		// The same checks run on all three readers, so a field that only one of them drops still
		// fails.
		foreach (LevelData read in new[] { xmlUtils.Read(file), xmlUtils.ReadFromString(File.ReadAllText(file)), fromReader }) {
			Assert.Equal(level.gridValue, read.gridValue);
			Assert.Equal(level.GoldPositions, read.GoldPositions);
			Assert.Equal(level.MinePositions, read.MinePositions);
			Assert.Equal(level.ChestPositions, read.ChestPositions);
			Assert.Equal(level.HurdlePositions, read.HurdlePositions);
			Assert.Empty(read.DiamondPositions);
			Assert.Equal(level.ambientColor, read.ambientColor);
			// The scalar fields are boxed into two object arrays in the same order, so one
			// assertion covers all of them; each expected value is the one passed to the
			// constructor.
			Assert.Equal(new object[] { 0.5f, "dirt", 3f, "wall", "sky", true, false, 0.8f, 2, 1, 4, 90, "ground", "platform" }, new object[] { read.size, read.diggingMaterial, read.wallHeight, read.wallMaterial, read.skybox, read.snow, read.rain, read.lightIntensity, read.dynamiteSpan, read.mineSpan, read.difficulty, read.skyboxRotation, read.groundMaterial, read.platformMaterial });
		}
	}

	class PopupHost : MonoBehaviour {
		public bool show, picked;
		public int entry;
		void OnGUI() {
			GUIContent[] entries = { new GUIContent("one"), new GUIContent("two"), new GUIContent("three") };
			if (Popup.List(new Rect(100, 100, 200, 20), ref show, ref entry, entries, new GUIStyle())) picked = true;
		}
	}

	/// <summary>
	/// The y argument counts from the top, and Screen.height - y turns it into a bottom-up screen
	/// position. One Engine.Step then lets the host's OnGUI see the press or release.
	/// </summary>
	static void Mouse(float x, float y, bool down) {
		Engine.SetMouse(new Vector3(x, Screen.height - y, 0), down, down, !down);
		Engine.Step();
	}

	[Fact]
	public void PopupListOpensOnMouseDownInsideTakesTheClickedEntryAndClosesOnMouseUp() {
		NewFolder();
		PopupHost popup = new GameObject("popup", typeof(PopupHost)).GetComponent<PopupHost>();
		// This press is far outside the popup's rect at 100,100 (200 by 20), so the list must stay
		// closed.
		Mouse(500, 500, true);
		Assert.False(popup.show);
		// The point (150, 110) lies inside that rect, so this press opens the list and all three
		// entries are drawn.
		Mouse(150, 110, true);
		Assert.True(popup.show);
		Assert.Contains(GUI.Drawn, l => l.Contains("\"three\""));
		// Releasing at y 150 must pick the third entry, index 2, and close the list.
		Mouse(150, 150, false);
		Assert.True(popup.picked);
		Assert.False(popup.show);
		Assert.Equal(2, popup.entry);
	}

	[Fact]
	public void GeometryHelpersGiveWhatTheirCommentsSay() {
		// Angles are expected to come back by one full turn before clamping: -400 becomes -40 and
		// 370 becomes 10, both already inside their limits.
		Assert.Equal(-40f, Utils.ClampAngle(-400, -90, 90));
		Assert.Equal(10f, Utils.ClampAngle(370, 0, 20));
		Vector3 a = Vector3.zero, b = Vector3.right, c = Vector3.up;
		Assert.True(Utils.PointInTriangle(new Vector3(0.2f, 0.2f, 0), a, b, c));
		// A point on the edge from a to b counts as inside. A point lifted off the triangle's
		// plane (z = 1) does not.
		Assert.True(Utils.PointInTriangle(new Vector3(0.5f, 0, 0), a, b, c));
		Assert.False(Utils.PointInTriangle(new Vector3(0.6f, 0.6f, 0), a, b, c));
		Assert.False(Utils.PointInTriangle(new Vector3(0.2f, 0.2f, 1), a, b, c));
		int[] knots;
		Utils.SplineKnots(out knots, 3, 3);
		// SplineKnots(3, 3) is expected to give seven knots with the end values repeated three
		// times.
		Assert.Equal(new[] { 0, 0, 0, 1, 2, 2, 2 }, knots);
		Assert.Equal(new[] { 0, 2, 1, 2, 3, 1 }, Utils.WindTriangles(1, 1));
		Assert.Equal(0, Controller.Utils.Sign(0));
		Assert.Equal(-1, Controller.Utils.Sign(-0.5f));
		Assert.True(Controller.Utils.Approximately(1f, 1.5f, 0.5f));
		// 462 is (1024 - 100) / 2 and 359 is (768 - 50) / 2, so this expects the rect centred on a
		// 1024 by 768 screen.
		Assert.Equal(new Rect(462, 359, 100, 50), GUIx.RectCentered(100, 50));

		// The second call must still give 2, so repeating unlockLevel does not raise it further
		// for this world.
		World world = new World("w", 2, 1);
		Assert.Equal(2, world.unlockLevel());
		Assert.Equal(2, world.unlockLevel());
	}

	[Fact]
	public void Grid2DPicksTheQuadARayCrossesAndNothingBehindOrOutside() {
		// A 2 by 2 grid of unit cells at the origin. A downward ray at x 1.5, z 0.5 must hit only
		// quads[1].
		Grid2D grid = new Grid2D(2, 2, 1, 1, 1, Vector3.zero, Quaternion.identity);
		Ray down = new Ray(new Vector3(1.5f, 5, 0.5f), Vector3.down);
		Assert.Equal(new[] { false, true, false, false }, System.Array.ConvertAll(grid.quads, q => q.RayCast(down)));
		// The same ray pointing up must hit nothing, because the grid lies behind its origin. A
		// ray at x 3 lies outside the 2-wide grid.
		Assert.DoesNotContain(grid.quads, q => q.RayCast(new Ray(new Vector3(1.5f, 5, 0.5f), Vector3.up)));
		Assert.DoesNotContain(grid.quads, q => q.RayCast(new Ray(new Vector3(3, 5, 0.5f), Vector3.down)));
	}

	[Fact]
	public void RendererIsVisibleOnlyInsideTheCameraFrustumAndDustDrawsFirst() {
		NewFolder();
		Camera camera = new GameObject("camera", typeof(Camera)).GetComponent<Camera>();
		// The camera sits 10 units back from the origin. A box at the origin is in view, one at z
		// -20 is behind the camera, and one at x 30 is off to the side.
		camera.transform.position = new Vector3(0, 0, -10);
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
		GameObject box = new GameObject("box", typeof(MeshRenderer));
		Assert.True(box.renderer.IsVisibleFrom(planes));
		box.transform.position = new Vector3(0, 0, -20);
		Assert.False(box.renderer.IsVisibleFrom(planes));
		box.transform.position = new Vector3(30, 0, 0);
		Assert.False(box.renderer.IsVisibleFrom(planes));

		box.renderer.material = new Material(Shader.Find("Diffuse"));
		box.AddComponent<test>().diggingDust = true;
		GameObject other = new GameObject("other", typeof(MeshRenderer), typeof(test));
		other.renderer.material = new Material(Shader.Find("Diffuse"));
		// One frame sets the queues: the renderer marked diggingDust gets 3001 and the other gets
		// 3002, so the dust is drawn first.
		Engine.Step();
		Assert.Equal(3001, box.renderer.material.renderQueue);
		Assert.Equal(3002, other.renderer.material.renderQueue);
	}
}
