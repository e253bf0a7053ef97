/*
 * Builds, in code, the race scene and the prefabs that races and Photon copy. Race lays out a
 * ground under a 120-unit track along +x, four checkpoints, three gold helmets, the offline bike
 * and the Photon objects. It adds a camera following the bike, HUD panels marked by ElementHUD
 * kind, scenery scatterers and the Android back button. Race looks up by name, through
 * Engine.Prefab, the prefabs that RegisterPrefabs registers. OnlineBike builds each networked
 * bike, and Scatter sets a scatterer's fields by reflection.
 */
using UnityEngine;
using static Build;

/// <summary>
/// The twenty race scenes, one builder for all: a track along +x with its checkpoints, helmets,
/// HUD panels, the offline bike, scenery and the Photon bikes as prefabs.
/// </summary>
public static class RaceScenes
{
	public const float TrackLength = 120;
	public const int CheckPoints = 4;
	/// <summary>
	/// These names are the prefab keys, the root names of the online bikes and the order of
	/// PhotonPlay.playerPrefabs.
	/// </summary>
	public static readonly string[] BikePrefabs = { "Bike1Online", "Bike2Online", "Bike3Online" };

	public static void RegisterPrefabs()
	{
		foreach (string prop in new[] { "Tree", "Bush", "Grass", "Cactus", "Container" })
		{
			string name = prop;
			// Each prop prefab is an object named after the prop, with a MeshRenderer whose
			// material has the same name.
			Engine.RegisterPrefab(name, () => { GameObject go = Make(name); go.AddComponent<MeshRenderer>().material = new Material(name); return go; });
		}
		for (int i = 0; i < BikePrefabs.Length; i++)
		{
			// A for loop's i is one variable for all passes, so each lambda captures its own copy.
			// With i itself, every prefab would read the final value 3 and index past the three
			// names.
			int bike = i;
			Engine.RegisterPrefab(BikePrefabs[i], () => OnlineBike(bike));
		}
		Engine.RegisterPrefab("PhotonRoom", () =>
		{
			GameObject room = Make("PhotonRoom");
			room.AddComponent<PhotonView>();
			// The prefab's room is marked isJoining and carries its own loading message.
			room.AddComponent<PhotonRoom>().isJoining = true;
			GameObject loading = Make("LoadingMsg", room);
			loading.AddComponent<UISprite>();
			loading.AddComponent<LoadingMsg>();
			return room;
		});
	}

	public static void Race(int world, int level)
	{
		// The ground is centred at x 60 and y -0.5 with a box 160 by 1 by 40. Its top therefore
		// lies at y 0, and it runs from x -20 to 140, twenty units past each end of the track.
		GameObject ground = Make("Ground", null, TrackLength / 2, -0.5f, 0);
		ground.layer = LayerMask.NameToLayer("Ground");
		ground.AddComponent<BoxCollider>().size = new Vector3(TrackLength + 40, 1, 40);
		Skin skin = ground.AddComponent<Skin>();
		ground.AddComponent<MeshRenderer>().material = new Material("Ground");
		skin._list = new Texture2D[5];
		for (int w = 0; w < 5; w++) skin._list[w] = new Texture2D("GroundWorld" + (w + 1));

		for (int c = 1; c <= CheckPoints; c++)
		{
			// Checkpoints are spread evenly from start to end: with a length of 120 and 4
			// checkpoints they sit at x 0, 40, 80 and 120.
			float x = (c - 1) * TrackLength / (CheckPoints - 1);
			// Each checkpoint sits inside a holder at the same x and is named CheckPoint01 to
			// CheckPoint04. Motorcycle_Controller reads the two characters after the ten letters
			// of CheckPoint, so the number must stay two digits.
			GameObject checkPoint = Make("CheckPoint0" + c, Make("CheckPointHolder0" + c, null, x), x, 0, 0);
			checkPoint.tag = "CheckPoint";
			BoxCollider box = checkPoint.AddComponent<BoxCollider>();
			box.isTrigger = true;
			// The trigger stands 6 high from the ground up, 1 thick along the track and 40 across,
			// as wide as the ground.
			box.center = new Vector3(0, 3, 0);
			box.size = new Vector3(1, 6, 40);
		}
		for (int h = 1; h <= 3; h++)
		{
			// Helmets sit midway between checkpoints, at x 20, 60 and 100, each with its trigger
			// collider off.
			GameObject helmet = Make("CascoOro" + h, null, (h - 0.5f) * TrackLength / 3, 0.5f, 0);
			helmet.AddComponent<MeshRenderer>().material = new Material("GoldHelmet");
			BoxCollider box = helmet.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.enabled = false;
			helmet.AddComponent<Stars>();
		}

		// The offline bike starts inactive and is handed to PhotonPlay as singlePlayer.
		GameObject bike = Make("Motorcycle");
		bike.layer = LayerMask.NameToLayer("Motorcyle");
		bike.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
		bike.AddComponent<AudioSource>();
		bike.AddComponent<Motorcycle_Controller>().starSound = new AudioClip("StarSound");
		Make("Body", bike).AddComponent<MeshRenderer>().material = new Material("Bike");
		bike.SetActive(false);

		GameObject play = Make("PhotonPlay");
		play.AddComponent<PhotonView>();
		play.AddComponent<InRoomChat>();
		PhotonPlay photonPlay = play.AddComponent<PhotonPlay>();
		photonPlay.singlePlayer = bike;
		photonPlay.playerPrefabs = new GameObject[BikePrefabs.Length];
		// playerPrefabs keeps the order of BikePrefabs.
		for (int i = 0; i < BikePrefabs.Length; i++) photonPlay.playerPrefabs[i] = Engine.Prefab(BikePrefabs[i]);
		Make("LevelManager").AddComponent<LevelManager>().phoplay = photonPlay;
		// Nothing in a race turns it on: it is there for a room object made while a room is open.
		GameObject roomMngr = Make("PhotonRoomMngr");
		// The object is made inactive before PhotonRoomMngr is added, so the component's Awake
		// waits until the object is turned on.
		roomMngr.SetActive(false);
		roomMngr.AddComponent<PhotonRoomMngr>();

		// The camera starts 2 up and 20 back from the start of the track and is given the offline
		// bike to follow.
		GameObject camera = Make("Main Camera", null, 0, 2, -20);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFollow2D>().target = bike.transform;

		GameObject root = Make("UIRoot");
		// Every HUD panel is made shown, and ElementHUD records which one it is.
		GameObject hud = HudPanel("PanelHUD", root, ElementHUD.ElementHud.ePanelHUD);
		HudLabel("Score", hud, ElementHUD.ElementHud.ePuntuation);
		HudLabel("Time", hud, ElementHUD.ElementHud.eTime);
		HudLabel("Helmets", hud, ElementHUD.ElementHud.eStars);
		HudButton("Pause", HudPanel("PanelButton", root, ElementHUD.ElementHud.ePanelButton), ElementHUD.ElementHud.ePause);
		GameObject pause = HudPanel("PanelPause", root, ElementHUD.ElementHud.ePanelPause);
		HudButton("Resume", pause, ElementHUD.ElementHud.eResume);
		HudButton("Retry", pause, ElementHUD.ElementHud.eRetry);
		HudButton("MainMenu", pause, ElementHUD.ElementHud.eToMainMenu);
		GameObject victory = HudPanel("PanelVictory", root, ElementHUD.ElementHud.ePanelVictory);
		HudButton("NextLevel", victory, ElementHUD.ElementHud.eNextLevel);
		HudButton("Retry", victory, ElementHUD.ElementHud.eRetry);
		HudButton("MainMenu", victory, ElementHUD.ElementHud.eToMainMenu);
		GameObject fall = HudPanel("PanelFall", root, ElementHUD.ElementHud.ePanelFall);
		HudButton("Continue", fall, ElementHUD.ElementHud.eContinueFall);
		HudButton("MainMenu", fall, ElementHUD.ElementHud.eToMainMenu);
		GameObject online = HudPanel("PanelOnline", root, ElementHUD.ElementHud.eOnline);
		Make("Result", online).AddComponent<UILabel>().text = "YOU WIN";
		HudButton("MainMenu", online, ElementHUD.ElementHud.eToMainMenu);

		// TrackEnd at x 120 marks where the scatterers stop.
		GameObject end = Make("TrackEnd", null, TrackLength);
		Scatter<Arboles>("Trees", end, "Tree", "Bush").planta = Arboles.Planta.Palmera;
		Scatter<Hierba>("Grass", end, "Grass", "Bush").planta = Hierba.Planta.Matojo;
		Scatter<Cactus>("Cactuses", end, "Cactus");
		Scatter<Containers>("Containers", end, "Container");
		// The crane stands at the middle of the track, x 60, and 15 off the track line on z.
		GameObject crane = Make("Crane", null, TrackLength / 2, 0, 15);
		crane.AddComponent<MeshRenderer>().material = new Material("Crane");
		crane.AddComponent<GruaRotator>();

		// Races set eGame here and anchor the ad UpperRight, where the main menu uses eNone and
		// UpperCenter.
		Make("AndroidBackButton").AddComponent<AndroidBackButton>()._indiceDeEscenaAIr = GameManager.Scenes.eGame;
		Make("Adpos").AddComponent<Adpos>().posicion = TextAnchor.UpperRight;
	}

	static GameObject HudPanel(string name, GameObject parent, ElementHUD.ElementHud kind)
	{
		GameObject panel = Panel(name, parent, true);
		panel.AddComponent<ElementHUD>()._iAm = kind;
		return panel;
	}

	static void HudLabel(string name, GameObject parent, ElementHUD.ElementHud kind)
	{
		GameObject label = Make(name, parent);
		label.AddComponent<UILabel>();
		label.AddComponent<ElementHUD>()._iAm = kind;
	}

	static void HudButton(string name, GameObject parent, ElementHUD.ElementHud kind)
	{
		Touchable(name, parent).AddComponent<ElementHUD>()._iAm = kind;
	}

	// A scatterer ten units up, spreading props every ten units to the track's end.
	static T Scatter<T>(string name, GameObject end, params string[] props) where T : MonoBehaviour
	{
		GameObject go = Make(name, null, 0, 10, 0);
		T scatter = go.AddComponent<T>();
		// Each prop name is looked up as a prefab registered by RegisterPrefabs.
		GameObject[] prefabs = System.Array.ConvertAll(props, Engine.Prefab);
		// The fields are set by reflection, so each T must have public fields named prefabs, xEnd
		// and distancia of matching types. GetField gives null for a missing field, and SetValue
		// on that null throws.
		typeof(T).GetField("prefabs").SetValue(scatter, prefabs);
		typeof(T).GetField("xEnd").SetValue(scatter, end.transform);
		// The literal is a float because SetValue does not convert a double for a float field and
		// would throw.
		typeof(T).GetField("distancia").SetValue(scatter, 10f);
		return scatter;
	}

	/// <summary>A bike for two-player races: the rider's hips, the bike's parts and the remote marker.</summary>
	static GameObject OnlineBike(int bike)
	{
		// The root takes the prefab's name and the Motorcyle layer, like the offline bike.
		GameObject root = Make(BikePrefabs[bike]);
		root.layer = LayerMask.NameToLayer("Motorcyle");
		root.AddComponent<PhotonView>();
		root.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
		root.AddComponent<AudioSource>();
		root.AddComponent<Motorcycle_Controller>().starSound = new AudioClip("StarSound");
		root.AddComponent<NetworkController>();
		// NetworkBike gets the same rider and bike material sets that the menu builds, three of
		// each.
		NetworkBike skins = root.AddComponent<NetworkBike>();
		skins.characterMaterials = Materials("Rider", 3);
		skins.bike1Materials = Materials("Bike1Skin", 3);
		skins.bike2Materials = Materials("Bike2Skin", 3);
		skins.bike3Materials = Materials("Bike3Skin", 3);
		Make("ButtonHud", root);
		Make("EasyTouch", root);
		// The rider body under hips is on the Ragdoll layer with a Rigidbody, a CharacterJoint and
		// a collider. The wheel under bikeComponents has a Rigidbody and a HingeJoint.
		GameObject hips = Make("hips", root);
		GameObject body = Make("Body", hips);
		body.AddComponent<SkinnedMeshRenderer>().material = new Material("Rider1");
		body.AddComponent<Rigidbody>();
		body.AddComponent<CharacterJoint>();
		body.AddComponent<BoxCollider>();
		body.layer = LayerMask.NameToLayer("Ragdoll");
		GameObject parts = Make("bikeComponents", root);
		GameObject wheel = Make("Wheel", parts);
		wheel.AddComponent<MeshRenderer>();
		wheel.AddComponent<Rigidbody>();
		wheel.AddComponent<HingeJoint>();
		GameObject marker = Make("SpriteMP_Remote", root);
		marker.AddComponent<MeshRenderer>().material = new Material("RemoteMarker");
		// AwakeController is handed the hips, the parts holder and the remote marker.
		AwakeController owner = root.AddComponent<AwakeController>();
		owner.hips = hips.transform;
		owner.bikeComponents = parts.transform;
		owner.motoSpriteMP = marker;
		return root;
	}
}
