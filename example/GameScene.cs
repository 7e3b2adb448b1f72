/*
 * Builds the scene "GameScene" in code, in place of the engine's scene file: the objects, names,
 * tags, components and inspector values that the scripts look up or read. Missing art is a blank
 * placeholder (a texture, material or clip named after its field or role), and story strings are
 * short. The singletons come first, so that their Awake runs before the planets'.
 */
using System.Reflection;
using UnityEngine;

public static class GameScene
{
	/// <summary>The inspector toggles that the start's options set.</summary>
	public static bool debug, installation, skipSplash;

	// A planet's ground lies 5 of its units from its centre and its objects are one unit tall, so the
	// front planet's radius is 30 and the back one's 9. Its collider (0.5 wide, 20 deep at the front)
	// covers only its middle, and the camera stands 200 back, outside every collider.
	static readonly Vector3 frontPosition = new Vector3(-20, -5, 0), backPosition = new Vector3(95, 50, 100);
	const float frontScale = 6, backScale = 1.8f, ground = 5, sky = 6.5f;

	public static void Register()
	{
		Engine.RegisterScene("GameScene", Build);
	}

	/// <summary>
	/// Runs inside Engine.LoadScene, which queues every MonoBehaviour added here and wakes them in
	/// the order they were added only after Build returns, so each field set below is already in
	/// place when any Awake reads it. Application.LoadLevel rebuilds the scene through the same
	/// registered Build, so the static toggles are read again on every reload.
	/// </summary>
	static void Build()
	{
		// At z -200 the camera stands in front of both planets, whose z values are 0 and 100, and
		// it looks towards positive z.
		GameObject cameraObject = Make("MainCamera", null, 0, 0, -200);
		// The tag is what lets Camera.main find this camera; Host.ScreenPoint and the engine's
		// mouse raycast both go through Camera.main.
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>().orthographicSize = 75;
		cameraObject.AddComponent<CameraScript>();
		cameraObject.AddComponent<GameScript>();
		cameraObject.AddComponent<MotionBlur>();
		cameraObject.AddComponent<GrayscaleEffect>();
		cameraObject.AddComponent<ScreenResolutionScript>();

		// InterfaceScript sits on its own object and gets its two planet anchors before its Awake
		// runs.
		InterfaceScript ui = Make("Interface").AddComponent<InterfaceScript>();
		ui.m_planetFrontPos = Make("PlanetFrontPos", null, frontPosition.x, frontPosition.y, frontPosition.z, frontScale).transform;
		ui.m_planetBackPos = Make("PlanetBackPos", null, backPosition.x, backPosition.y, backPosition.z, backScale).transform;
		// AddRange needs a list that already exists; when a serialized list field is null, the
		// engine's Attach fills it with an empty list.
		ui.instructionList.AddRange(new[] { "Hover over a core to see how its planet is doing", "Natural Objects can transform Manufactured Buildings", "Each planet needs some of the other's objects" });
		// Placeholders runs after the explicit assignments and fills only fields that are still
		// null, so nothing set above is replaced.
		Placeholders(ui);

		PrefabLoaderScript loader = Make("PrefabLoader").AddComponent<PrefabLoaderScript>();
		Placeholders(loader);
		// BuildPrefabs fills the loader's GameObject fields with asset prefabs, and Placeholders
		// never touches those fields.
		BuildPrefabs(loader);

		GlobalScript global = Make("Global").AddComponent<GlobalScript>();
		global.DEBUG = debug;
		global.InstallationVersion = installation;

		GameObject titleObject = Make("Title");
		titleObject.AddComponent<AudioSource>();
		TitleGUI title = titleObject.AddComponent<TitleGUI>();
		title.SkipSplash = skipSplash;
		// The button textures are set by hand because Placeholders only fills single clip, texture
		// and material fields, and a null array field has already been made an empty array when
		// the component was attached.
		title.buttonTextures = new Texture2D[] { Asset<Texture2D>("playButton"), Asset<Texture2D>("controlsButton"), Asset<Texture2D>("creditsButton"), Asset<Texture2D>("collectiveButton") };
		Placeholders(title);
		// This sets each public TitleGUI field whose name starts with "ending" to its own name.
		// Each such field must therefore hold a string, or FieldInfo.SetValue throws.
		foreach (FieldInfo f in typeof(TitleGUI).GetFields())
			if (f.Name.StartsWith("ending"))
				f.SetValue(title, f.Name);

		GameObject moonPivot = Make("MoonPivot", null, -95, 45, 50);
		// The moon starts 12 units along x from its pivot (-83 against -95), at the same height
		// and depth.
		GameObject moon = Make("Moon", null, -83, 45, 50, 8);
		moon.AddComponent<BoxCollider>();
		moon.AddComponent<Renderer>();
		Sound(moon, "moonSound");
		MoonInteraction moonScript = moon.AddComponent<MoonInteraction>();
		moonScript.pivotPoint = moonPivot.transform;
		moonScript.speed = 20;
		moonScript.moonSmokePrefab = Effect("MoonSmoke");
		// The smoke point is 0.5 below the moon's centre in the moon's local units, which the
		// moon's scale of 8 turns into 4 world units.
		moonScript.moonSmokePosition = Make("MoonSmokePosition", moon.transform, 0, -0.5f).transform;
		Placeholders(moonScript);
		// The music loops start playing here, during the build, before any Awake has run.
		Sound(Make("NatuMusic"), "natuMusic");
		Sound(Make("ManuMusic"), "manuMusic");
		// These two attention effects sit at the front planet's x and y but at z -20, nearer the
		// camera, and they stay stopped until something plays them.
		Particles(Make("AttentionVFXManu", null, frontPosition.x, frontPosition.y, -20), false);
		Particles(Make("AttentionVFXNatu", null, frontPosition.x, frontPosition.y, -20), false);

		GameObject comets = Make("CometSystem");
		comets.AddComponent<CometFire>();
		// All comets sit at z 111; the arguments give the start and end x, the start y, and the
		// three flags that CometMove reads.
		Comet(comets, "Comet 1", -230, -60, 230, false, false, true);
		Comet(comets, "Comet 2", -150, -100, 230, false, true, false);
		Comet(comets, "Comet 3", 230, -80, -230, true, false, true);
		Comet(comets, "Comet 4", 0, -120, 300, false, true, false);

		BuildSceneryPieces();

		PlanetScript manufactured = Planet("ManufacturedPlanet", PlanetScript.PlanetType.Manufactured);
		PlanetScript natural = Planet("NaturalPlanet", PlanetScript.PlanetType.Natural);
		// The title screen gets the manufactured planet's script; the natural planet is not passed
		// to it.
		title.planetScript = manufactured;
		Ambience("ManufacturedAmbience", manufactured, "manuAmbience");
		Ambience("NaturalAmbience", natural, "natuAmbience");

		string[] buildings = { "Industrial", "ResidentialRaised", "ResidentialRock", "VehicleOrbiter" };
		string[] buildingTags = { "industrial", "residentialRaised", "residentialRock", "vehicle" };
		// i % 4 picks the building. Only VehicleOrbiter (i % 4 == 3) goes on the sky ring. Sky
		// angles are 180 * (i / 4), so i = 3 gives 0° and i = 7 gives 180°. Ground angles are 40 *
		// (i - i / 4): i = 0, 1, 2 give 0°, 40°, 80° and i = 4, 5, 6 give 120°, 160°, 200°, so no
		// two ground buildings share a spot.
		for (int i = 0; i < 8; i++)
		{
			// This local bool hides the class constant of the same name, which is why the radius
			// below is written GameScene.sky.
			bool sky = i % 4 == 3;
			InteractiveObject building = Interactive(buildings[i % 4], manufactured.transform, ObjectType.Manufactured, buildingTags[i % 4], sky ? GameScene.sky : ground, sky ? 180 * (i / 4) : 40 * (i - i / 4));
			building.m_canTravelSky = sky;
		}
		// The residents live on the manufactured planet; the scientist visits the natural one, where
		// the story has her picked up and taken home.
		for (int i = 0; i < 3; i++)
		{
			// With i = 0 the scientist stands on the natural planet at 9°, between the objects at
			// 0° and 18°. The two residents go to the manufactured planet at 250 + 40 * i, which
			// gives 290° and 330°, clear of the buildings that end at 200°.
			InteractiveObject inhabitant = Interactive(i == 0 ? "Scientist" : "Resident", i == 0 ? natural.transform : manufactured.transform, ObjectType.Manufactured, "inhabitant", ground, i == 0 ? 9 : 250 + 40 * i);
			inhabitant.resident = true;
			inhabitant.instructParagraph = string.Empty;
			// The AnimScript goes on the render child because Interactive put the Animation there,
			// and AnimScript plays its states only through an Animation on its own object.
			inhabitant.spriteAnim = inhabitant.renderObj.AddComponent<AnimScript>();
		}

		string[] naturals = { "Frog", "Beetle", "Goat", "TreeSpore" };
		string[] naturalTags = { "frog", "beetle", "goat", "spore" };
		for (int i = 0; i < 20; i++)
		{
			// Twenty objects at 18° steps cover 0° to 342°, so each kind of object repeats every
			// 72° around the planet.
			InteractiveObject nature = Interactive(naturals[i % 4], natural.transform, ObjectType.Natural, naturalTags[i % 4], ground, 18 * i);
			// Only the i % 4 == 0 objects (the frogs) get sprite animation and the grab and let-go
			// effects. Each one builds its own two effect assets, so five frogs make ten.
			if (i % 4 == 0)
			{
				nature.spriteAnim = nature.renderObj.AddComponent<AnimScript>();
				nature.grabParticle = Effect("GrabParticle").GetComponent<ParticleSystem>();
				nature.letGoParticle = Effect("LetGoParticle").GetComponent<ParticleSystem>();
			}
			// Each beetle (i % 4 == 1) gets a child effect that plays on awake, 0.5 up, together
			// with a PlanetVFX.
			if (i % 4 == 1)
				Particles(Make("PlanetVFX", nature.transform, 0, 0.5f), true).gameObject.AddComponent<PlanetVFX>();
		}
	}

	/// <summary>
	/// The parent is set before the local values, so position, rotation and scale are relative to
	/// the parent, or to the world when the parent is null. The object becomes an asset only while
	/// Engine.buildingAssets is set.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, float scale = 1)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one * scale;
		return go;
	}

	/// <summary>An object at an angle, in degrees, on a ring of that radius about the parent's centre.</summary>
	static GameObject OnRing(string name, Transform parent, float radius, float angle)
	{
		// Degrees become radians. The ring lies in the parent's x-y plane with z left at 0, so
		// radius 5 at 90° gives about (0, 5).
		float a = angle * 3.14159265f / 180;
		return Make(name, parent, radius * (float)System.Math.Cos(a), radius * (float)System.Math.Sin(a));
	}

	static T Asset<T>(string name) where T : UnityEngine.Object, new()
	{
		// The asset carries only its name, which is what the host reports for textures, materials
		// and clips.
		return new T { name = name };
	}

	/// <summary>Gives each empty clip, texture and material field a blank one named after the field.</summary>
	static void Placeholders(Component c)
	{
		// Type.GetFields() returns public fields only, static ones included, so a private field
		// marked SerializeField is never filled here.
		foreach (FieldInfo f in c.GetType().GetFields())
		{
			// GetValue returns object, so this is a plain reference test that does not use the
			// engine's overloaded equality.
			if (f.GetValue(c) != null)
				continue;
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(c, Asset<AudioClip>(f.Name));
			else if (f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Texture))
				f.SetValue(c, Asset<Texture2D>(f.Name));
			else if (f.FieldType == typeof(Material))
				f.SetValue(c, Asset<Material>(f.Name));
		}
	}

	static ParticleSystem Particles(GameObject go, bool playOnAwake)
	{
		go.AddComponent<Renderer>();
		ParticleSystem particles = go.AddComponent<ParticleSystem>();
		particles.playOnAwake = playOnAwake;
		// Every particle system made here runs for 2 seconds.
		particles.duration = 2;
		return particles;
	}

	/// <summary>An effect prefab: an asset with a particle system that plays when it is copied.</summary>
	static GameObject Effect(string name)
	{
		// While the flag is set, the new object is an asset: it stays out of the scene list and
		// its components are neither registered nor woken. The flag must be cleared afterwards, or
		// every later object would become an asset too.
		Engine.buildingAssets = true;
		GameObject effect = Make(name);
		Particles(effect, true);
		Engine.buildingAssets = false;
		return effect;
	}

	static void Sound(GameObject go, string clip)
	{
		// Sound adds a new AudioSource and starts it looping at once, even during the build.
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = Asset<AudioClip>(clip);
		source.loop = true;
		source.Play();
	}

	static void BuildPrefabs(PrefabLoaderScript loader)
	{
		loader.TransformationVFX = Effect("TransformationVFX");
		loader.TransformationCompleteVFX = Effect("TransformationCompleteVFX");
		loader.m_coreRingManufacturedGood = Effect("CoreRingManufacturedGood");
		loader.m_coreRingManufacturedBad = Effect("CoreRingManufacturedBad");
		loader.m_coreRingNaturalGood = Effect("CoreRingNaturalGood");
		loader.m_coreRingNaturalBad = Effect("CoreRingNaturalBad");
		loader.attentionPS = Effect("Attention");
		loader.celebratePS = Effect("Celebrate");
		loader.bioHarmoniousFront = Effect("BioHarmoniousFrontPlanet");
		loader.bioHarmoniousBack = Effect("BioHarmoniousBackPlanet");
		loader.antiBioHarmoniousFront = Effect("LossFrontPlanet");
		loader.anitBioHarmoniousBack = Effect("LossBackPlanet");

		// The combined buildings: m_<building><Natural>Building, the orbiters m_orbiter<Natural>Vehicle.
		Engine.buildingAssets = true;
		// The name and field are derived from the pair. "industrial" with "Frog" gives the object
		// "IndustrialFrog" and the field m_industrialFrogBuilding; "orbiter" with "Goat" gives
		// "OrbiterGoat" and m_orbiterGoatVehicle. If GetField finds no public field by that name
		// it returns null and SetValue then throws, so all sixteen fields must exist.
		foreach (string building in new[] { "industrial", "residentialRaised", "residentialRock", "orbiter" })
			foreach (string nature in new[] { "Frog", "Beetle", "Spore", "Goat" })
			{
				string name = char.ToUpper(building[0]) + building.Substring(1) + nature;
				// A parent of null and a radius of 0 put each combined prefab at the origin, and
				// its render and footing children are made as assets as well.
				InteractiveObject combined = Interactive(name, null, ObjectType.NatMan, "Untagged", 0, 0);
				combined.m_canTravelSky = building == "orbiter";
				typeof(PrefabLoaderScript).GetField("m_" + building + nature + (building == "orbiter" ? "Vehicle" : "Building")).SetValue(loader, combined.gameObject);
			}
		Engine.buildingAssets = false;
	}

	/// <summary>
	/// An InteractiveObject at an angle on a planet's ring of that radius, its picture above its
	/// footing, with its hover and grab texts.
	/// </summary>
	static InteractiveObject Interactive(string name, Transform planet, ObjectType type, string tag, float radius, float angle)
	{
		GameObject go = OnRing(name, planet, radius, angle);
		// The tag is what the game uses to tell the object's kind apart. The combined prefabs pass
		// "Untagged", the same as a new object's default tag.
		go.tag = tag;
		go.AddComponent<BoxCollider>();
		go.AddComponent<AudioSource>().clip = Asset<AudioClip>("celebrate");
		InteractiveObject io = go.AddComponent<InteractiveObject>();
		io.m_type = type;
		io.m_instructive = true;
		// The picture sits 0.5 up and the footing at the object's origin, so the picture stands
		// above the footing.
		io.renderObj = Make("Render", go.transform, 0, 0.5f);
		io.renderObj.AddComponent<Renderer>().sharedMaterial = Asset<Material>(name);
		// The idle clip is named after the object followed by "Idle".
		io.renderObj.AddComponent<Animation>().clip = Asset<AnimationClip>(name + "Idle");
		io.footingObj = Make("Footing", go.transform);
		io.instructFormalName = name;
		io.instructParagraph = "About the " + name;
		io.instructInput = "Click to pick up the " + name;
		io.instruct360Input = "Press (A) to pick up the " + name;
		io.instructParagraphOnManGrab = io.instructParagraphOnNatGrab = io.ParagraphOnManGoodGrabManu = io.ParagraphOnManGoodGrabNatu = "Carrying the " + name;
		io.instructInputOnManGrab = io.instructInputOnNatGrab = io.InputOnManGoodGrabManu = io.InputOnManGoodGrabNatu = "Click to let go";
		io.instruct360InputOnManGrab = io.instruct360InputOnNatGrab = io.Input360OnManGoodGrabManu = io.Input360OnManGoodGrabNatu = "Press (A) to let go";
		io.instructPhoto = Asset<Texture2D>(name + "Photo");
		return io;
	}

	static void Comet(GameObject system, string name, int startX, int startY, int endX, bool inverse, bool randomX, bool randomY)
	{
		// Start x and y give both the comet's first position and its CometMove values, so the
		// comet begins where its movement starts.
		GameObject comet = Make(name, system.transform, startX, startY, 111);
		comet.AddComponent<Renderer>();
		CometMove move = comet.AddComponent<CometMove>();
		move.startX = startX;
		move.startY = startY;
		move.endX = endX;
		move.cometInverse = inverse;
		move.randomX = randomX;
		move.randomY = randomY;
	}

	static void Ambience(string name, PlanetScript planet, string clip)
	{
		GameObject go = Make(name);
		Sound(go, clip);
		// global:: is needed because this class's own Ambience method would otherwise hide the
		// Ambience type; global::Planet further down has the same reason.
		global::Ambience ambience = go.AddComponent<global::Ambience>();
		ambience.planet = planet;
		ambience.volumeFront = 1;
		ambience.volumeBack = 0.2f;
	}

	/// <summary>
	/// A planet with its pivot, core, rings of ground and sky positions and condition-sensitive
	/// scenery; PlanetScript's Awake places and sizes it.
	/// </summary>
	static PlanetScript Planet(string name, PlanetScript.PlanetType type)
	{
		GameObject go = Make(name);
		go.AddComponent<BoxCollider>();
		go.AddComponent<Renderer>();
		PlanetScript planet = go.AddComponent<PlanetScript>();
		planet.m_planetType = type;
		string kind = type == PlanetScript.PlanetType.Manufactured ? "Manufactured" : "Natural";
		planet.instructFormalName = kind + " Planet";
		planet.instructInputFront = "Use the left and right arrows to rotate the planet";
		planet.instruct360InputFront = "Use the Right Stick to rotate the planet";
		planet.instructInputBack = "Click to go to the " + kind + " Planet";
		planet.instruct360InputBack = "Press (A) to go to the " + kind + " Planet";
		Placeholders(planet);
		planet.pivotPoint = Make("Pivot", go.transform).transform;
		planet.updatingCore = Make("UpdatingCore", go.transform);
		planet.coreRingPositionManufactured = Make("CoreRingPositionManufactured", go.transform, -2, 0, -1).transform;
		planet.coreRingPositionNatural = Make("CoreRingPositionNatural", go.transform, 2, 0, -1).transform;
		planet.hoverVFX = Particles(Make("HoverVFX", go.transform, 0, 0, -1), false);

		PlanetTextureUpdate textures = go.AddComponent<PlanetTextureUpdate>();
		textures.planet = planet;
		Placeholders(textures);

		// The first 36 spots go on the ground ring every 10° (0° to 350°), and the last 6 go on
		// the sky ring every 60° (0° to 300°).
		for (int i = 0; i < 42; i++)
		{
			bool sky = i >= 36;
			GameObject spot = OnRing("Position", go.transform, sky ? GameScene.sky : ground, sky ? 60 * (i - 36) : 10 * i);
			PlanetPosition position = spot.AddComponent<PlanetPosition>();
			position.planet = planet;
			position.Sky = sky;
			position.planetPosVFX = Particles(Make("PositionVFX", spot.transform), true);
		}

		// The core sits at local z -10.5, in front of the planet towards the camera. Its collider
		// is five times deeper along z than it is wide.
		GameObject core = Make(kind + "Core", go.transform, 0, 0, -10.5f, 0.2f);
		core.AddComponent<BoxCollider>().size = new Vector3(1, 1, 5);
		CoreInteraction coreScript = core.AddComponent<CoreInteraction>();
		coreScript.planet = planet;
		Placeholders(coreScript);

		GameObject scenery = Make(kind + "Scenery", go.transform, 0, 0, -0.5f, 4);
		scenery.AddComponent<Renderer>();
		ConditionSensitiveObject condition = scenery.AddComponent<ConditionSensitiveObject>();
		// The four thresholds must stay in ascending order as given.
		condition.thresholds = new float[] { -16, -8, 8, 20 };
		Placeholders(condition);
		return planet;
	}

	/// <summary>The clocks, spinners, skeleton and small-planet pair, kept to the corners.</summary>
	static void BuildSceneryPieces()
	{
		Make("Sun", null, -120, 60, 200, 10).AddComponent<SunScript>().speed = 15;
		SunTimer sunTimer = Make("SunTimer", null, 120, -20, 200).AddComponent<SunTimer>();
		sunTimer.transformMinutes = Make("MinuteDial", sunTimer.transform).transform;
		sunTimer.transformSeconds = Make("SecondDial", sunTimer.transform).transform;
		ClockAnimator clock = Make("Clock", null, 120, 65, 0, 5).AddComponent<ClockAnimator>();
		clock.hours = Make("Hours", clock.transform).transform;
		clock.minutes = Make("Minutes", clock.transform).transform;
		clock.seconds = Make("Seconds", clock.transform).transform;
		clock.clip = Asset<AudioClip>("clockTick");
		Make("Spinner", null, -120, 0, 200).AddComponent<RotateScript>().speed = 30;
		ConstantRotate constant = Make("ConstantSpinner", null, -120, -20, 200).AddComponent<ConstantRotate>();
		constant.speed = 4;
		constant.turn = 1;
		constant.turnType = "linear";
		ConstantRotateSpore spore = Make("SporeSpinner", null, -120, -40, 200).AddComponent<ConstantRotateSpore>();
		spore.speed = 6;
		spore.turn = 1;
		spore.turnType = "linear";
		spore.axis = "z";

		// At y -200 the skeleton is outside the camera's view, which at orthographic size 75
		// around the camera's y of 0 reaches only from -75 to 75.
		GameObject skeleton = Make("Skeleton", null, 0, -200, 200);
		KinectPointController kinect = skeleton.AddComponent<KinectPointController>();
		kinect.sw = skeleton.AddComponent<SkeletonWrapper>();
		// Each public GameObject field of the controller gets an empty child named after the
		// field.
		foreach (FieldInfo f in typeof(KinectPointController).GetFields())
			if (f.FieldType == typeof(GameObject))
				f.SetValue(kinect, Make(f.Name, skeleton.transform));

		GameObject naturalBig = Make("NaturalPlanetBig", null, 115, -55, -100, 10);
		GameObject manufacturedBig = Make("ManufacturedPlanetBig", null, 115, -55, -100, 10);
		naturalBig.AddComponent<Renderer>();
		manufacturedBig.AddComponent<Renderer>();
		GameObject ring = Make("Ring", naturalBig.transform);
		ring.AddComponent<Renderer>();
		ring.AddComponent<SwitchOff>();
		// smalls[0] is the manufactured planet and smalls[1] the natural one. Both small planets
		// share one spot and get the same four references.
		GameObject[] smalls = { Make("ManufacturedPlanetSmall", null, 115, -55, -110, 6), Make("NaturalPlanetSmall", null, 115, -55, -110, 6) };
		foreach (GameObject small in smalls)
		{
			small.AddComponent<BoxCollider>();
			global::Planet pair = small.AddComponent<global::Planet>();
			pair.pivotPoint = small.transform;
			pair.naturalPlanet = naturalBig;
			pair.manufacturedPlanet = manufacturedBig;
			pair.naturalPlanetSmall = smalls[1];
			pair.manufacturedPlanetSmall = smalls[0];
		}

		GameObject drag = Make("DragObject", null, -115, -55, -100, 8);
		drag.AddComponent<BoxCollider>();
		// Object here is the game's own component class in the global namespace, which takes
		// precedence over UnityEngine.Object because the enclosing namespace is searched before
		// using directives.
		drag.AddComponent<Object>();
	}
}
