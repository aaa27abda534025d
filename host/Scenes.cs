// The game's three scenes as the Unity editor would hold them: each builder makes the scene's objects with
// the game's own components, wires the references the inspector would hold, lays out the GUI from
// layout.txt and gives blank placeholders for art (textures, materials, clips, particles, collectables).
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Scenes {
	static readonly Vector3 boardCentre = new Vector3(3.764f, 1.41f, 3.764f);
	static readonly Vector3 moleStart = new Vector3(-1f, 1.41f, 3.764f);
	static string[] layout;

	/// <summary>Build order: 0 splash, 1 startScene, 2 Generator.</summary>
	public static void Register() {
		layout = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "layout.txt"));
		Engine.RegisterScene("splash", Splash);
		Engine.RegisterScene("startScene", StartScene);
		Engine.RegisterScene("Generator", Generator);
		Engine.RegisterResource("ProfileData", Engine.Prefab("ProfileData", typeof(ProfileData)));
	}

	static void Splash() {
		GameObject logo = new GameObject("Logo", typeof(SplashSceen), typeof(AudioSource));
		SplashSceen splash = logo.GetComponent<SplashSceen>();
		splash.audioSource = logo.GetComponent<AudioSource>();
		splash.clip = Named(new AudioClip(), "splash");
		splash.fromScale = logo.transform.localScale = Vector3.one * 0.2f;
		splash.toScale = Vector3.one;
		splash.Speed1 = 0.8f;
		splash.text.speed = 2f;
		splash.nextLevel = 1;
		Lay(splash);
	}

	static void StartScene() {
		GameObject manager = new GameObject("GameStateManager", typeof(GameStateManager), typeof(GUIManager), typeof(SoundManager), typeof(GoogleMobileAdsScript), typeof(AudioSource));
		GameStateManager gsm = manager.GetComponent<GameStateManager>();
		gsm.origianlGSM = gsm;
		gsm.inputHandler = gsm.orgInputHandler = new GameObject("inputHandler", typeof(inputHandler)).GetComponent<inputHandler>();
		gsm.orgStoreGUI = new GameObject("Store", typeof(StoreGUI)).GetComponent<StoreGUI>();
		gsm.adMobScript = manager.GetComponent<GoogleMobileAdsScript>();
		GUIManager gui = manager.GetComponent<GUIManager>();
		gui.storeGUI = gsm.orgStoreGUI;
		gui.VertexLitWithZ = Shader.Find("VertexLitWithZ");
		gui.labelColor = Color.white;
		Fill(gui, typeof(Texture), name => new Texture2D(1, 1));
		Fill(gui, typeof(Texture2D), name => new Texture2D(1, 1));
		gui.tutorialImages = new Texture2D[] { Named(new Texture2D(1, 1), "tutorial page 1"), Named(new Texture2D(1, 1), "tutorial page 2"), Named(new Texture2D(1, 1), "tutorial page 3") };
		Lay(gui);
		gui.tutorialImageHolder.style.normal.background = gui.tutorialImages[0];
		Lay(gui.storeGUI);
		Fill(manager.GetComponent<SoundManager>(), typeof(AudioClip), name => new AudioClip());
		GameObject music = new GameObject("Start Screen", typeof(StartScreenSpecific), typeof(AudioSource));
		music.GetComponent<StartScreenSpecific>().backgroundAudioSource = music.GetComponent<AudioSource>();
		music.GetComponent<AudioSource>().clip = Named(new AudioClip(), "start music");
		new GameObject("GoogleAnalytics", typeof(GoogleAnalytics));
	}

	static void Generator() {
		Designer designer = new GameObject("Grid", typeof(Designer)).GetComponent<Designer>();
		Fill(designer, typeof(Material), name => new Material(Shader.Find("Diffuse")));
		designer.gold = Engine.Prefab("Gold", typeof(MeshRenderer), typeof(BoxCollider));
		designer.diamond = Engine.Prefab("Diamond", typeof(MeshRenderer), typeof(BoxCollider));
		designer.chest = Engine.Prefab("Chest", typeof(MeshRenderer), typeof(BoxCollider));
		designer.mine = Engine.Prefab("Mine", typeof(MeshRenderer), typeof(BoxCollider));
		designer.hurdle = Engine.Prefab("Rock", typeof(MeshRenderer), typeof(BoxCollider));
		designer.tree = Engine.Prefab("Tree", typeof(MeshRenderer), typeof(BoxCollider));
		designer.deadTree = Engine.Prefab("Dead Tree", typeof(MeshRenderer), typeof(BoxCollider));

		GameObject levelObject = new GameObject("Level", typeof(LevelSpecific), typeof(AudioSource));
		LevelSpecific level = levelObject.GetComponent<LevelSpecific>();
		level.designer = designer;
		designer.levelSpecific = level;
		level.levelSound = levelObject.GetComponent<AudioSource>();
		level.levelSound.clip = Named(new AudioClip(), "level music");
		level.threeDGUICamera = new GameObject("3D GUI Camera", typeof(Camera));
		level.threeDGUICamera.SetActive(false);
		level.levelEndPlane = new GameObject("Level End Plane");
		level.borderMat = Named(new Material(Shader.Find("Diffuse")), "border");
		level.diggingParticles = Engine.Prefab("diggingParticles");
		level.stoneParticles = Engine.Prefab("stoneParticles");
		level.smokeParticles = Engine.Prefab("smokeParticles");
		level.goldDustParticles = Engine.Prefab("goldDustParticles");
		level.dynamiteParticles = Engine.Prefab("dynamiteParticles");
		level.scoreParticles = new GameObject("scoreParticles");
		level.scoreParticles.SetActive(false);
		level.poolDustParticles = new GameObject("Dust Pool").transform;
		level.poolDynamiteParticles = new GameObject("Dynamite Pool").transform;
		level.disabledIndicator = Color.red;
		level.flashColor = new Color(1f, 0.3f, 0.3f, 1f);
		level.width = 4f;

		// The mole waits inactive for the countdown; its model starts inside the dive trigger.
		GameObject mole = new GameObject("Mole", typeof(MoleScript));
		MoleScript moleScript = mole.GetComponent<MoleScript>();
		moleScript.designer = designer;
		designer.mole = moleScript;
		moleScript.mole = moleScript.moleObj = new GameObject("Mole Model", typeof(MeshRenderer), typeof(BoxCollider), typeof(Animator));
		moleScript.mole.tag = "Mole";
		moleScript.mole.transform.position = moleStart;
		moleScript.mole.transform.localScale = Vector3.one * 0.4f;
		moleScript.mole.transform.parent = mole.transform;
		moleScript.guiMole = new GameObject("GUI Mole", typeof(Animator));
		moleScript.guiMole.transform.parent = level.threeDGUICamera.transform;
		mole.SetActive(false);
		GameObject trigger = new GameObject("Dive Trigger", typeof(TriggerParticles), typeof(BoxCollider));
		trigger.transform.position = moleStart;
		trigger.GetComponent<BoxCollider>().isTrigger = true;
		trigger.GetComponent<TriggerParticles>().mole = moleScript.mole;

		GameObject cameraObject = new GameObject("Camera", typeof(Camera), typeof(NewCamera));
		cameraObject.transform.position = new Vector3(3.764f, 12f, -3f);
		cameraObject.transform.LookAt(boardCentre);
		NewCamera camera = cameraObject.GetComponent<NewCamera>();
		camera.target = new GameObject("Camera Target").transform;
		camera.target.position = boardCentre;
		camera.ObjectMesh = designer.transform;
		camera.camreaPositions = new Transform[] { Preset(new Vector3(3.764f, 12f, 3.4f)), Preset(new Vector3(3.764f, 9f, -3.5f)), Preset(new Vector3(-3.5f, 9f, 3.764f)) };
		designer.previewCamera = cameraObject.GetComponent<Camera>();
	}

	static Transform Preset(Vector3 position) {
		Transform t = new GameObject("Camera Preset").transform;
		t.position = position;
		t.LookAt(boardCentre);
		return t;
	}

	static T Named<T>(T asset, string name) where T : UnityEngine.Object {
		asset.name = name;
		return asset;
	}

	/// <summary>Gives each public field of that type on the component a blank asset named after the field.</summary>
	static void Fill(Component owner, Type type, Func<string, UnityEngine.Object> make) {
		foreach (FieldInfo f in owner.GetType().GetFields()) {
			if (f.FieldType == type) f.SetValue(owner, Named(make(f.Name), f.Name));
		}
	}

	/// <summary>Sets the GUI items (type, rect, caption also when disabled) and rects that layout.txt names on this component.</summary>
	static void Lay(object owner) {
		foreach (string line in layout) {
			if (!line.StartsWith(owner.GetType().Name + ".")) continue;
			string[] words = line.Split(' ');
			string[] path = words[0].Split('.');
			object target = owner;
			for (int i = 1; i < path.Length - 1; i++) target = target.GetType().GetField(path[i]).GetValue(target);
			FieldInfo field = target.GetType().GetField(path[path.Length - 1]);
			Rect rect = new Rect(Number(words[2]), Number(words[3]), Number(words[4]), Number(words[5]));
			if (words[1] == "Rect") {
				field.SetValue(target, rect);
				continue;
			}
			GUIItemData item = (GUIItemData)field.GetValue(target);
			item.type = (GUIItemData.Type)Enum.Parse(typeof(GUIItemData.Type), words[1]);
			item.rect = rect;
			item.content.text = item.disabledContent.text = string.Join(" ", words, 6, words.Length - 6);
		}
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
}
