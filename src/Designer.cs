using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class Designer : MonoBehaviour
{
    public class CollectableData
    {
        public enum Type
        {
            NONE, GOLD, DIAMOND, MINE, CHEST, HURDLE, TREE, DEADTREE
        }
        public GameObject obj;
        public Type type = Type.NONE;
        public Vector3 position = Vector3.zero;
        public int index = -1;
    }

    class DiggableObject
    {
        int PosX = 0, PosY = 0, PosZ = 0;
        GameObject obj;
    }

    public static List<CollectableData> collectableList = new List<CollectableData>();

    // To prevent objects from flying off the 2D grid
    float yCorrection;

    public VertTriList VertTriList;
    public LevelSpecific levelSpecific;
    public Grid2D diggingGrid;
    public DiggableGrid diggableGrid;
    public GameObject diggableObject;
    public GameObject gold, diamond, chest, mine, hurdle, tree, deadTree;
    public MoleScript mole;
    public static int[,] GridDepth;
    private GameObject ceilingPlane, floorPlane;

    public Material
        highlighterMaterial, // Highlighter is where you point to dig
        topLayerMaterial, // Top layer of the dirt
        middleLayerMaterial, // Layers under the top layer
        bottomLayerMaterial, // Bottom layer of the dirt
        sideWallsMaterial1, sideWallsMaterial2; // Sidewalls on both side represented with two materials

    // Total board size
    private float totalSize = 7.528f;

    // Board y adjustment reference
    private float yRefSize = 0.475f;

    // Default dimensions of the board, can be changed in level editor. This scale is the minimum scale used.
    public int dimX = 16, dimY = 3, dimZ = 16;

    // Size scale for each row/column wrt totalSize. Eg: If dimX is 16, there will be atleast 16 rows on the board
    public float sizeScale = 3.0f;

    // Max Difficulty level
    public int maxDifficulty = 10;

    // Wall parent obj
    public GameObject topLayer, middleLayer;
    private GameObject[] objs = new GameObject[5];
    public List<GameObject> ObjectsOnGrid = new List<GameObject>();
    float wallHeight = 3;

    // Game data objects
    public GameObject highlighter;
    Vector3 position;
    public List<Vector3>
        goldPositions = new List<Vector3>();
    private List<Vector3>
        minePositions = new List<Vector3>(),
        diamondPositions = new List<Vector3>(),
        chestPositions = new List<Vector3>(),
        hurdlePositions = new List<Vector3>(),
        treesPositions = new List<Vector3>(),
        deadTreesPositions = new List<Vector3>();
    public Vector3 wallBoundPos;
    int pointsAwayFromGold;
    CollectableData selectedObj;
    public int dynamiteSpan = 1;
    public int mineSpan = 1;
    public int difficulty = 1;
    Vector3[][] wallBounds;
    GameObject[] wallObjs;
    GameObject[] snowObjs;
    GameObject wallParentObject;
    Vector3 oldpX, oldpY, oldpZ; // Previous vertex list
    List<int> tris;
    Vector3[] vertices;
    Vector2[] uv;

    // Shading for model
    public Light directionalLight;
    float xRot, yRot, zRot;
    Vector3 dLdirection;

    // Default models
    public Texture colorTexture;

    // Test object
    GameObject spanIndicator;

    // Default snow texture
    string snowTexture;

    public Camera previewCamera;

    public List<CollectableData> goldData;

    // Random point on grid
    public int rX, rY, rZ;

    #region INITIALISE

    /// <summary>
    /// Creates the 2D grids required.
    /// Code will screw up if creating grids while application is running.
    /// </summary>
    /// <param name="X">Number of rows</param>
    /// <param name="Y">Number of columns</param>
    /// <param name="Z">Radius of grid</param>
    /// <param name="size">Size of grid on the screen</param>
    private void CreateGrids(int X, int Y, int Z, float size)
    {
        // Destroy all grids first
        foreach (GameObject g in objs)
        {
            Destroy(g);
        }

        // Centre of the grids: boards deeper than 3 layers move down by one sizeScale per extra
        // layer, and yCorrection lifts or lowers them by three times the gap between sizeScale and
        // yRefSize.
        Vector3 pos = new Vector3(0, -(dimY - 3) * sizeScale + yCorrection * 3, 0); // Center of grids
        // The array grows from 5 to 6 here; the destroy loop above walks whatever array the last
        // call left.
        objs = new GameObject[6];

        // 6 grids inside of the cuboid
        Grid2D[] grids = new Grid2D[6];

        /// Create 6 grids
        grids[0] = new Grid2D(X, Z, size, size, 1, pos + new Vector3(X * size, Y * size, Z * size), Quaternion.AngleAxis(180, new Vector3(0, 1, 0))); // XZ
        grids[1] = new Grid2D(X, Y, size, size, 2, pos + new Vector3(0, -0.01f, Z * size), Quaternion.identity); // XY
        grids[2] = new Grid2D(X, Y, size, size, 2, pos + new Vector3(X * size, -0.01f, 0), Quaternion.AngleAxis(180, new Vector3(0, 1, 0))); // XY
        grids[3] = new Grid2D(Y, Z, size, size, 0, pos + new Vector3(X * size, -0.01f, 0), Quaternion.identity); // YZ
        grids[4] = new Grid2D(Y, Z, size, size, 0, pos + new Vector3(0, -0.01f, Z * size), Quaternion.AngleAxis(180, new Vector3(0, 1, 0))); // YZ
        grids[5] = new Grid2D(X, Z, size, size, 1, pos + new Vector3(X * size, -0.02f, Z * size), Quaternion.AngleAxis(180, new Vector3(0, 1, 0))); // XZ

        /// Create gameobjects for each grid
        for (int i = 0; i < 6; i++)
        {
            objs[i] = new GameObject();
            MeshFilter mf = objs[i].AddComponent<MeshFilter>(); // Add grid mesh to gameobject
            mf.sharedMesh = grids[i].mesh;
            objs[i].AddComponent<MeshRenderer>(); // Add mesh renderer
            objs[i].transform.parent = transform;
            if (i != 0)
                objs[i].isStatic = true; // Except for the top one, other walls are static
        }

        // Name objects
        objs[0].name = "XZ"; // Top
        objs[1].name = "XY"; // Front
        objs[2].name = "XY"; // Back
        objs[3].name = "YZ"; // Right
        objs[4].name = "YZ"; // Left
        objs[5].name = "XZ-Bottom"; // Bottom

        // Add materials and shaders to all sides
        diggingGrid = grids[0];
        objs[0].renderer.material = bottomLayerMaterial;
        objs[1].renderer.material = sideWallsMaterial2;
        objs[2].renderer.material = sideWallsMaterial2;
        objs[3].renderer.material = sideWallsMaterial1;
        objs[4].renderer.material = sideWallsMaterial1;
        objs[5].renderer.material = sideWallsMaterial1;

        // The V tiling is the top grid's z extent divided by its x extent, so a non-square board
        // keeps square texels, e.g. extents 8 by 4 give a scale of (1, 0.5).
        objs[0].renderer.material.mainTextureScale = new Vector2(1f, objs[0].renderer.bounds.extents.z / 5f / (objs[0].renderer.bounds.extents.x / 5f));

        objs[0].AddComponent<DiggingGrid>().designer = GetComponent<Designer>(); // Add diggin grid script to the layer being dug through
        objs[0].AddComponent<MeshCollider>();

        // The layer being dug
        diggableObject = objs[0];
        // Lowering the dug layer by 0.01 stops it z-fighting with the layers built from the same
        // mesh.
        diggableObject.transform.position = new Vector3(diggableObject.transform.position.x, diggableObject.transform.position.y - 0.01f, diggableObject.transform.position.z);
        diggableObject.renderer.material.shader = Shader.Find("Diffuse");
        // State above the dug layer
        topLayer = new GameObject();
        MeshFilter meshFilter = topLayer.AddComponent<MeshFilter>();
        // Reading .mesh gives the dug layer its own copy of the grid mesh as Grid2D built it, with
        // UVs across the whole board; both layers start from that copy, not the rebuild below.
        meshFilter.sharedMesh = diggableObject.GetComponent<MeshFilter>().mesh;
        topLayer.AddComponent<MeshRenderer>();
        topLayer.transform.renderer.material = topLayerMaterial;
        topLayer.renderer.material.color = new Color(1, 1, 1, 1);
        topLayer.renderer.material.shader = Shader.Find("Diffuse");

        // State below the dug layer
        middleLayer = new GameObject();
        MeshFilter meshFilter2 = middleLayer.AddComponent<MeshFilter>();
        meshFilter2.sharedMesh = diggableObject.GetComponent<MeshFilter>().mesh;
        middleLayer.AddComponent<MeshRenderer>();
        middleLayer.transform.renderer.material = middleLayerMaterial;
        middleLayer.transform.renderer.material.mainTextureScale = new Vector2(dimX, dimX);
        middleLayer.renderer.material.shader = Shader.Find("Diffuse");

        Vector3[] verts = diggingGrid.mesh.vertices;
        int[] tris = diggingGrid.mesh.triangles;
        List<Vector3> vertexList = new List<Vector3>();
        List<int> triangleList = new List<int>();
        List<Vector2> uvList = new List<Vector2>();
        // Get two diagonals from each quad
        int index = 0;
        // Each quad in the source mesh spans six indices as two triangles; indices 0, 1, 2 and 4
        // are taken as its four distinct corners, so each quad becomes four unshared vertices
        // here.
        for (int i = 0; i < tris.Length; i += 6)
        {
            vertexList.Add(verts[tris[i]]);
            vertexList.Add(verts[tris[i + 1]]);
            vertexList.Add(verts[tris[i + 2]]);
            vertexList.Add(verts[tris[i + 4]]);
            triangleList.Add(index);
            triangleList.Add(index + 1);
            triangleList.Add(index + 2);
            triangleList.Add(index + 1);
            triangleList.Add(index + 3);
            triangleList.Add(index + 2);
            index += 4;
        }

        // Make some extra triangles for filling up the gaps in the top layer
        index = 0;
        // Adjacent quads no longer share vertices, so these stitching triangles close the seams,
        // to the quad on the left (skipped at the start of each row of dimX quads) and to the quad
        // in the row before.
        for (int i = 0; i < vertexList.Count; i += 4)
        {
            // Each quad holds 4 vertices, so a row is dimX * 4 vertices; i % (dimX * 4) == 0 marks
            // the first quad of a row, which has no left neighbour in the same row.
            if (i - 4 >= 0 && i % (dimX * 4) != 0)
            {
                triangleList.Add(i);
                triangleList.Add(i - 4 + 3);
                triangleList.Add(i + 1);

                triangleList.Add(i);
                triangleList.Add(i - 4 + 2);
                triangleList.Add(i - 4 + 3);
            }
            // i - dimX * 4 is the first vertex of the quad directly above in the previous row; the
            // first row has none.
            if (i - dimX * 4 >= 0)
            {
                triangleList.Add(i);
                triangleList.Add(i - dimX * 4 + 3);
                triangleList.Add(i - dimX * 4 + 1);

                triangleList.Add(i);
                triangleList.Add(i + 2);
                triangleList.Add(i - dimX * 4 + 3);
            }
            // One UV set per quad, so each quad tiles the texture on its own; the 0.9 upper bound
            // leaves the last tenth of the texture unused.
            uvList.Add(new Vector2(0, 0));
            uvList.Add(new Vector2(0, .9f));
            uvList.Add(new Vector2(.9f, 0));
            uvList.Add(new Vector2(.9f, .9f));
        }

        // Create the grid
        Mesh mesh = diggingGrid.mesh;
        // Vertices are replaced before triangles so the new indices, which reach past the old
        // vertex count, are checked against the new vertex array.
        mesh.vertices = vertexList.ToArray();
        mesh.triangles = triangleList.ToArray();
        mesh.uv = uvList.ToArray();

        mesh.MarkDynamic();
        // Calculate normals and bounds
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        // The walls and collision use this rebuilt mesh, so it has to be finished before the
        // VertTriList below is built from it.
        DiggableGrid.masterMesh = mesh;

        // Initialise the layers with custom shaders for vertex highlight
        // Without this, it crashes a bit for the first time when executed even in level designer
        StartCoroutine("InitShadersOnLayers");

        // Important
        VertTriList = new VertTriList(DiggableGrid.masterMesh);
    }

    /// <summary>
    /// Initialises with highlight shaders on the layers. As the highlight shader isn't loading properly
    /// first time when the game is executed, we have to manually initialise the vertex highlight shaders.
    /// </summary>
    IEnumerator InitShadersOnLayers()
    {
        // Toggle to 'VertexLitWithZ' and back to 'Diffuse'
        diggableObject.renderer.material.shader = MonoSingleton<GameStateManager>.Instance.GUIManager.VertexLitWithZ;
        yield return new WaitForEndOfFrame();
        diggableObject.renderer.material.shader = Shader.Find("Diffuse");

        topLayer.renderer.material.shader = MonoSingleton<GameStateManager>.Instance.GUIManager.VertexLitWithZ;
        yield return new WaitForEndOfFrame();
        topLayer.renderer.material.shader = Shader.Find("Diffuse");

        middleLayer.renderer.material.shader = MonoSingleton<GameStateManager>.Instance.GUIManager.VertexLitWithZ;
        yield return new WaitForEndOfFrame();
        middleLayer.renderer.material.shader = Shader.Find("Diffuse");
    }

    /// <summary>
    /// Offset for wall segment 0 to 3: raised by a tenth of wallHeight and pushed 0.01 outward on
    /// one axis; any other segment returns zero.
    /// </summary>
    private Vector3 CalculateModelPos(int wallSegment)
    {
        Vector3 pos = Vector3.zero;
        switch (wallSegment)
        {
            case 0:
                pos = new Vector3(0f, wallHeight / 10, -0.01f);
                break;
            case 1:
                pos = new Vector3(-0.01f, wallHeight / 10, 0f);
                break;
            case 2:
                pos = new Vector3(0f, wallHeight / 10, 0.01f);
                break;
            case 3:
                pos = new Vector3(0.01f, wallHeight / 10, 0f);
                break;
        }
        return pos;
    }

    private void CreateModel(int layer, Vector3 pos, GameObject[] modelObjs, Texture modelTexture, int currSegment, Shader shader)
    {
        Mesh mesh = new Mesh();
        GameObject obj = new GameObject();
        if (layer == 0)
            obj.name = "Wall";
        else
            obj.name = "Snow";

        obj.transform.position = pos;
        obj.transform.parent = wallParentObject.transform;

        MeshFilter filter = obj.AddComponent<MeshFilter>();
        obj.AddComponent<MeshRenderer>();
        obj.AddComponent<MeshCollider>();

        MeshCollider meshCollider = obj.GetComponent<MeshCollider>();

        mesh.MarkDynamic();
        filter.sharedMesh = mesh;

        modelObjs[currSegment] = obj;
        List<Vector3> vertexList = new List<Vector3>();
        List<Vector2> newUVList = new List<Vector2>();
        List<int> newIndicesList = new List<int>();

        int index = 0;
        int k = 0;
        // Vertices are merged by equal position with IndexOf, so each index costs a scan of the
        // list, and duplicate positions keep the UV of their first use.
        foreach (int i in tris)
        {
            k = vertexList.IndexOf(vertices[i]);
            if (k == -1)
            {
                vertexList.Add(vertices[i]);
                newUVList.Add(uv[i]);
                newIndicesList.Add(index++);
            }
            else
                newIndicesList.Add(k);
        }

        mesh.vertices = vertexList.ToArray();
        mesh.triangles = newIndicesList.ToArray();
        mesh.uv = newUVList.ToArray();
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
        meshCollider.sharedMesh = mesh;

        Material mat = new Material(shader);
        mat.mainTexture = modelTexture;
        obj.renderer.material = mat;

        AdjustTiling(layer, obj, currSegment);
    }

    private void UpdateModel(int layer, Vector3 pos, GameObject[] modelObjs, int currSegment)
    {
        Mesh mesh = modelObjs[currSegment].GetComponent<MeshFilter>().mesh;
        MeshCollider meshCollider = modelObjs[currSegment].GetComponent<MeshCollider>();

        mesh.vertices = vertices;
        mesh.triangles = tris.ToArray();
        mesh.uv = uv;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
        meshCollider.sharedMesh = mesh;
        modelObjs[currSegment].transform.position = pos;

        AdjustTiling(layer, modelObjs[currSegment], currSegment);
    }

    private void AdjustTiling(int layer, GameObject obj, int index)
    {
        // Wall segments 1 and 3 run along z and the others along x, so the tiling follows the
        // matching extent.
        if (layer == 0)
        {
            // Yikes!!!
            if (index == 1 || index == 3)
                obj.renderer.material.mainTextureScale = new Vector2(obj.renderer.bounds.extents.y * 0.25f, obj.renderer.bounds.extents.z * 0.92f);
            else
                obj.renderer.material.mainTextureScale = new Vector2(obj.renderer.bounds.extents.y * 0.25f, obj.renderer.bounds.extents.x * 0.92f);
        }
        else
        {
            if (index == 1 || index == 3)
                obj.renderer.material.mainTextureScale = new Vector2(1, obj.renderer.bounds.extents.z * 0.92f);
            else
                obj.renderer.material.mainTextureScale = new Vector2(1, obj.renderer.bounds.extents.x * 0.92f);
        }
    }

    /// <summary>
    /// Adjusts a collectable game object (gold, diamond, mine, chest, etc.) after init
    /// </summary>
    /// <param name="collectableObject"></param>
    private void AdjustCollectableObj(CollectableData collectableObject)
    {
        // Sanity check
        if (collectableObject.obj != null)
        {
            Vector3 objPos = collectableObject.obj.transform.position;

            // Set the indices in invalid grid positions to max
            if (collectableObject.position.x >= dimX)
            {
                objPos = new Vector3(dimX * sizeScale, objPos.y, objPos.z);
                collectableObject.position = new Vector3(dimX - 1, collectableObject.position.y, collectableObject.position.z);
            }

            if (collectableObject.position.y > dimY)
            {
                objPos = new Vector3(objPos.x, dimY * sizeScale, objPos.z);
                collectableObject.position = new Vector3(collectableObject.position.x, dimY, collectableObject.position.z);
            }

            if (collectableObject.position.z >= dimZ)
            {
                objPos = new Vector3(objPos.x, objPos.y, dimZ * sizeScale);
                collectableObject.position = new Vector3(collectableObject.position.x, collectableObject.position.y, dimZ - 1);
            }

            // Set the position with respect to the line in the middle
            Vector3 newPos = new Vector3(wallBoundPos.x - sizeScale * 0.5f - collectableObject.position.x * sizeScale,
                wallBoundPos.y - collectableObject.position.y * sizeScale - sizeScale,
                wallBoundPos.z - sizeScale * 0.5f - collectableObject.position.z * sizeScale);
            collectableObject.obj.transform.position = newPos;

            collectableObject.obj.transform.localScale = new Vector3(sizeScale / 3, sizeScale / 3, sizeScale / 3);
        }
    }

    #endregion

    #region UNITY_CALLBACK_FUNCS

    void Start()
    {
        // Needed for destroying old models after reloading
        wallParentObject = new GameObject();
        wallParentObject.name = "Walls";

        // Initialised to zero at the beginning
        GridDepth = new int[dimX, dimZ];
        for (int i = 0; i < dimX; i++)
            for (int j = 0; j < dimZ; j++)
                GridDepth[i, j] = 0;

        // Levels live under Resources at Levels/<world name>/<level>.
        TextAsset textAsset = (TextAsset)Resources.Load("Levels/" + MonoSingleton<GameStateManager>.Instance.selectedWorld.name + "/" + MonoSingleton<GameStateManager>.Instance.selectedLevel);
        if (textAsset != null)
        {
            string s = textAsset.text;
            Load(s);
        }
        else
            Debug.LogError("Couldn't load level. File Not Found");

        highlighter = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        highlighter.transform.localScale = new Vector3(sizeScale * 0.1f, sizeScale * 0.1f, sizeScale * 0.1f);
        highlighter.renderer.material = highlighterMaterial;
        highlighter.SetActive(false);
    }

    private void SetGridAlpha(float val)
    {
        foreach (Transform trans in transform)
        {
            Color oldcolor = trans.renderer.material.color;
            oldcolor.a = val;
            trans.renderer.material.color = oldcolor;
        }
    }

    // Get gold and diamond positions and determine mole speed and initial position
    void UpdateMoleDifficulty()
    {
        // With no collectables loaded the mole keeps its current speed and position.
        if (collectableList.Count < 1)
            return;

        // Speed grows linearly with difficulty, e.g. difficulty 4 gives 2.
        mole.moleSpeed = difficulty / 2f;

        // Random.Range with ints leaves out the upper bound, so the start layer is between 1 and
        // dimY - 1.
        Vector3 x = new Vector3(wallBoundPos.x, UnityEngine.Random.Range(1, dimY), wallBoundPos.z);
        mole.transform.position = x;

        goldData = new List<CollectableData>();
        foreach (CollectableData point in collectableList)
        {
            if (point.type == CollectableData.Type.GOLD)
                goldData.Add(point);
        }

        if (goldData.Count < 1) return;
    }

    public void SetRandomPointOnGrid()
    {
        rX = UnityEngine.Random.Range(0, dimX);
        rZ = UnityEngine.Random.Range(0, dimZ);
        rY = UnityEngine.Random.Range(1, dimY);
    }

    public void checkForPointOnCollectable()
    {
        // Picks again and checks the whole list from the start whenever the random point lands on
        // a collectable; recursion ends only once a free point is found.
        bool flag = false;
        foreach (CollectableData point in collectableList)
        {
            if (rX == point.position.x && rY == point.position.y && rZ == point.position.z)
            {
                SetRandomPointOnGrid();
                flag = true;
                break;
            }
            else
                flag = false;
        }

        if (flag)
        {
            flag = false;
            checkForPointOnCollectable();
        }
    }

    private void UpdateModels(bool create)
    {
        CreateGrids(dimX, dimY, dimZ, sizeScale);
    }

    private void Load(string xml)
    {
        if (xml != null)
        {
            LevelData levelData = xmlUtils.ReadFromString(xml);

            // Grid scale
            dimX = (int)levelData.gridValue.x; dimY = (int)levelData.gridValue.y; dimZ = (int)levelData.gridValue.z;
            sizeScale = levelData.size;

            // The size from the file is overwritten, so the board always spans totalSize across x,
            // e.g. dimX 16 gives 7.528 / 16 = 0.4705 per cell.
            sizeScale = totalSize / dimX;
            // With the example above, yCorrection is 0.475 - 0.4705 = 0.0045.
            yCorrection = yRefSize - sizeScale;

            wallHeight = levelData.wallHeight;

            goldPositions = levelData.GoldPositions;
            minePositions = levelData.MinePositions;
            diamondPositions = levelData.DiamondPositions;
            chestPositions = levelData.ChestPositions;
            hurdlePositions = levelData.HurdlePositions;
            treesPositions = levelData.TreePositions;
            deadTreesPositions = levelData.DeadTreePositions;

            dynamiteSpan = levelData.dynamiteSpan;
            mineSpan = levelData.mineSpan;
            difficulty = levelData.difficulty;

            // The far corner of the board; collectables are placed by counting cells back from it.
            wallBoundPos = new Vector3(dimX * sizeScale, dimY * sizeScale, dimZ * sizeScale);

            // Clear level
            foreach (Transform wall in wallParentObject.transform)
            {
                Destroy(wall.gameObject);
            }

            // Grids have to exist before the collectables and the diggable grid, which reads
            // diggingGrid and the dug layer's collider.
            UpdateModels(true);
            LoadCollectables();

            #region Validate Level

            // Try to initialise diggable grid
            GridDepth = new int[dimX, dimZ];
            for (int x = 0; x < dimX; x++)
                for (int z = 0; z < dimZ; z++)
                    GridDepth[x, z] = 0;

            // Initialise the diggable grid
            diggableGrid = new DiggableGrid(
                diggingGrid,
                sizeScale,
                dimY,
                diggableObject.transform.collider as MeshCollider,
                this);

            // Update everything before showing the screen
            previewCamera.gameObject.SetActive(true);

            UpdateMoleDifficulty();

            MonoSingleton<GameStateManager>.Instance.totalValueOfCurrentLevel = goldPositions.Count * MonoSingleton<GameStateManager>.Instance.goldRate;

            #endregion
        }
    }

    // Use the array of data loaded from file to spawn game objects
    void LoadCollectables()
    {
        // Destroy existing game objects
        foreach (CollectableData g in collectableList)
        {
            Destroy(g.obj);
        }

        // The list is static and outlives this instance, so the objects are destroyed first and
        // the list cleared after, before refilling.
        collectableList.Clear();

        if (selectedObj != null)
        {
            Destroy(selectedObj.obj);
            selectedObj = null;
        }

        foreach (Vector3 v in goldPositions)
        {
            LoadCollectableObject(gold, CollectableData.Type.GOLD, v);
        }
        foreach (Vector3 v in diamondPositions)
        {
            LoadCollectableObject(diamond, CollectableData.Type.DIAMOND, v);
        }
        foreach (Vector3 v in minePositions)
        {
            LoadCollectableObject(mine, CollectableData.Type.MINE, v);
        }
        foreach (Vector3 v in chestPositions)
        {
            LoadCollectableObject(chest, CollectableData.Type.CHEST, v);
        }
        foreach (Vector3 v in hurdlePositions)
        {
            LoadCollectableObject(hurdle, CollectableData.Type.HURDLE, v);
        }
        for (int i = 0; i < treesPositions.Count; i++)
        {
            LoadCollectableObject(tree, CollectableData.Type.TREE, treesPositions[i]);
        }
        for (int i = 0; i < deadTreesPositions.Count; i++)
        {
            LoadCollectableObject(deadTree, CollectableData.Type.DEADTREE, deadTreesPositions[i]);
        }

        gameObject.isStatic = true;
        // Has to run after every collectable is parented and marked static; objects added later
        // are not batched.
        StaticBatchingUtility.Combine(gameObject);
    }

    // Load gameobject from intial position(on file) to adjusted position(on the screen) and add to list
    void LoadCollectableObject(GameObject g, CollectableData.Type type, Vector3 p)
    {
        // Cell centre measured back from the far corner, e.g. sizeScale 0.5, wallBoundPos.x 8 and
        // p.x 2 give x = 8 - 0.25 - 1 = 6.75; y sits one full cell below the layer's top.
        Vector3 pos = new Vector3(wallBoundPos.x - (sizeScale / 2f) - p.x * sizeScale, wallBoundPos.y - p.y * sizeScale - sizeScale, wallBoundPos.z - (sizeScale / 2f) - p.z * sizeScale);
        CollectableData cd = new CollectableData();
        cd.obj = Instantiate(g, pos, g.transform.rotation) as GameObject;

        // The dynamite, mine charge and chest have to be spawned dynamically
        if (type != CollectableData.Type.DIAMOND && type != CollectableData.Type.CHEST && type != CollectableData.Type.MINE)
        {
            cd.obj.transform.parent = transform;
            cd.obj.isStatic = true;
        }

        // Trees keep their prefab scale; the others are scaled to a third of a cell.
        if (type != CollectableData.Type.TREE && type != CollectableData.Type.DEADTREE)
            cd.obj.transform.localScale = new Vector3(sizeScale / 3, sizeScale / 3, sizeScale / 3);
        cd.position = p;
        // The index is the list position at insertion, so it stays valid only while the list is
        // cleared as a whole, never partly.
        cd.index = collectableList.Count;
        cd.type = type;
        collectableList.Add(cd);

        if (type == CollectableData.Type.TREE || type == CollectableData.Type.DEADTREE)
            ObjectsOnGrid.Add(cd.obj);
    }


    #endregion
}
