/*
 * Builds the splash scene and the main menu in code, with the names, tags, components and field
 * links that their scripts look for. Splash makes the camera, the GameManager holding the menu and
 * race music, the logo, and the ad, Google Play and logging objects. MainMenu makes one UI panel
 * per menu screen under UIRoot and hands every panel and camera move to PanelsManager. It then
 * fills each panel with buttons whose ButtonGUI kind, and for some a target scene, it sets. Make,
 * Touchable, Button, Panel, Sprite and Materials come from Build through using static.
 */
using UnityEngine;
using static Build;

/// <summary>Scene 0, the splash, and scene 1, the main menu, with the objects their scripts read.</summary>
public static class MenuScenes
{
	public static void Splash()
	{
		// Camera.main finds a camera by the MainCamera tag, so the tag is set along with the
		// Camera component, here and in MainMenu.
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		GameObject gm = Make("GameManager");
		gm.AddComponent<AudioSource>().clip = new AudioClip("MenuMusic");
		gm.AddComponent<GameManager>().musicaIngame = new AudioClip("RaceMusic");

		GameObject logo = Make("Logo");
		logo.AddComponent<UISprite>();
		logo.AddComponent<logoMitato>()._timeStamp = 2;

		Make("ConnectGooglePlay").AddComponent<ConnectGooglePlay>();
		GameObject admob = Make("Admob");
		admob.AddComponent<Admob>();
		admob.AddComponent<DontDestroyOnLoad>();
		GameObject publi = Make("PubliMngr");
		publi.AddComponent<PubliMngr_Neatplug>();
		publi.AddComponent<TestDontDestroyOnLoad>();
		Make("SupportLogger").AddComponent<SupportLogger>();
		Make("QuitOnEscapeOrBack").AddComponent<QuitOnEscapeOrBack>();
	}

	public static void MainMenu()
	{
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// Each Clip call adds a named clip to the camera's Animation and returns it. The same four
		// clip objects are handed to PanelsManager below, so playing a clip by name or by
		// reference reaches the same clip.
		Animation moves = camera.AddComponent<Animation>();
		AnimationClip toPlay = Clip(moves, "MoveToPlayGame"), toPersonalize = Clip(moves, "MoveToPersonalize");
		AnimationClip toCharacter = Clip(moves, "MoveToSelectCharacter"), toBike = Clip(moves, "MoveToSelectBike");

		GameObject root = Make("UIRoot");
		// Panel adds a UIPanel and then calls SetActive(shown), so only the main menu is active at
		// load and the other eight screens start hidden. The credits, popup and posted panels made
		// further down start hidden too.
		GameObject main = Panel("PanelMainmenu", root, true);
		GameObject personalize = Panel("PanelPersonalize", root, false);
		GameObject character = Panel("PanelSelectCharacter", root, false);
		GameObject bike = Panel("PanelSelectBike", root, false);
		GameObject worlds = Panel("PanelSelectWorld", root, false);
		GameObject levels = Panel("PanelSelectLevel", root, false);
		GameObject settings = Panel("PanelSettings", root, false);
		GameObject multiplayer = Panel("PanelMultiplayer", root, false);
		GameObject lobby = Panel("PanelLobby", root, false);

		// PanelsManager sits on a child of UIRoot and is given every screen and every camera move,
		// so a new screen needs both a Panel call and a field set here.
		PanelsManager panels = Make("PanelsMngr", root).AddComponent<PanelsManager>();
		panels.PanelMainmenu = main; panels.PanelPersonalize = personalize; panels.PanelSelectCharacter = character;
		panels.PanelSelectBike = bike; panels.PanelSelectWorld = worlds; panels.PanelSelectLevel = levels;
		panels.PanelSettings = settings; panels.PanelMultiplayer = multiplayer; panels.PanelLobby = lobby;
		panels.moveToPlayGame = toPlay; panels.moveToPersonalize = toPersonalize;
		panels.moveToSelectCharacter = toCharacter; panels.moveToSelectBike = toBike;

		// The loading message is made with Make, not Panel, so it starts active.
		GameObject loading = Make("LoadingMsg", root);
		loading.AddComponent<UISprite>();
		loading.AddComponent<LoadingMsg>();
		Make("Label", loading).AddComponent<UILabel>().text = "Loading...";

		// This popup goes to each CreateRoom on the multiplayer panel, and the posted popup below
		// goes to the Facebook and Twitter buttons; both close through the ePopup kind.
		GameObject popup = Panel("Popup", root, false);
		Make("Message", popup).AddComponent<UILabel>().text = "Room not available";
		Button("Close", popup, ButtonGUI.Buttons.ePopup);
		GameObject posted = Panel("PostedPopup", root, false);
		Make("Message", posted).AddComponent<UILabel>().text = "Posted!";
		Button("Close", posted, ButtonGUI.Buttons.ePopup);

		// Main panel.
		Button("QuickGame", main, ButtonGUI.Buttons.eQuickGame);
		Button("Championship", main, ButtonGUI.Buttons.eChampionship);
		Button("Settings", main, ButtonGUI.Buttons.eSettings);
		// Personalize passes ePersonalize both as its kind and as its scene. The Rider and Bike
		// buttons on the personalize panel keep that kind but pass eSelectCharacter or
		// eSelectBike.
		Button("Personalize", main, ButtonGUI.Buttons.ePersonalize, GameManager.Scenes.ePersonalize);
		Button("Multiplayer", main, ButtonGUI.Buttons.eGoToScene, GameManager.Scenes.eMultiplayer);
		GameObject credits = Panel("PanelCredits", root, false);
		Make("Text", credits).AddComponent<UILabel>().text = "A motorbike racing game";
		// BrowseButton links the two panels both ways: Credits on the main panel points at the
		// credits panel, and Back on the credits panel points at main.
		Touchable("Credits", main).AddComponent<BrowseButton>().destino = credits;
		Touchable("Back", credits).AddComponent<BrowseButton>().destino = main;
		foreach (string call in new[] { "ShowLeaderBoards", "ShowAchievements" })
		{
			// Substring(4) drops the first four letters, so ShowLeaderBoards gives a touchable
			// named LeaderBoards and ShowAchievements one named Achievements. With no target set,
			// UIButtonMessage sends the full name to its own object, the one holding
			// BotonesLogrosMarcadores.
			GameObject b = Touchable(call.Substring(4), main);
			b.AddComponent<BotonesLogrosMarcadores>();
			b.AddComponent<UIButtonMessage>().functionName = call;
		}
		Touchable("Facebook", main).AddComponent<BotonFacebook>().onPostPanel = posted;
		Touchable("Twitter", main).AddComponent<BotonTwitter>().onPostPanel = posted;

		// Personalize, rider and bike.
		Button("Rider", personalize, ButtonGUI.Buttons.ePersonalize, GameManager.Scenes.eSelectCharacter);
		Button("Bike", personalize, ButtonGUI.Buttons.ePersonalize, GameManager.Scenes.eSelectBike);
		Button("Back", personalize, ButtonGUI.Buttons.eBack);

		Make("Point light Piloto").AddComponent<Light>().enabled = false;
		Make("Point light Moto").AddComponent<Light>().enabled = false;
		// The rider stands at z 5 with no parent, and its Animation gets an Idle clip 2 long and a
		// SkinSelected clip 1.5 long. The ControlCharacter and SelectCharacter that are given
		// these sit on the character panel, not on the rider.
		GameObject rider = Make("Rider", null, 0, 0, 5);
		Animation riderMoves = rider.AddComponent<Animation>();
		ControlCharacter control = character.AddComponent<ControlCharacter>();
		control.idle = Clip(riderMoves, "Idle", 2);
		control.skinSelected = Clip(riderMoves, "SkinSelected", 1.5f);
		Make("Body", rider).AddComponent<SkinnedMeshRenderer>().material = new Material("Rider1");
		SelectCharacter selectCharacter = character.AddComponent<SelectCharacter>();
		// Materials builds Rider1, Rider2 and Rider3, so the body's starting material has the same
		// name as the first entry.
		selectCharacter.characterMaterials = Materials("Rider", 3);
		foreach (ButtonCharacter.Dir dir in new[] { ButtonCharacter.Dir.Next, ButtonCharacter.Dir.Back })
		{
			// Next makes NextRider and Back makes LastRider, and both share the panel's
			// SelectCharacter and ControlCharacter.
			ButtonCharacter b = Touchable(dir == ButtonCharacter.Dir.Next ? "NextRider" : "LastRider", character).AddComponent<ButtonCharacter>();
			b.tipo = dir; b.select = selectCharacter; b.selectAnim = control;
		}
		Button("Back", character, ButtonGUI.Buttons.eBack);

		// Make sets the world position, so the Bikes parent and all three bikes built below sit at
		// the same point, (5, 0, 5).
		SelectBike selectBike = Make("Bikes", null, 5, 0, 5).AddComponent<SelectBike>();
		selectBike.bike1Materials = Materials("Bike1Skin", 3);
		selectBike.bike2Materials = Materials("Bike2Skin", 3);
		selectBike.bike3Materials = Materials("Bike3Skin", 3);
		selectBike.bikes = new GameObject[3];
		// Each bike starts inactive and is stored at its index, Bike1 at 0. The first two get a
		// back wheel and AnimacionMoto; the third, where i is 2, gets AnimacionMotoNieve and no
		// wheel.
		for (int i = 0; i < 3; i++)
		{
			GameObject b = Make("Bike" + (i + 1), selectBike.gameObject, 5, 0, 5);
			b.SetActive(false);
			b.AddComponent<RotatorY>();
			Make("Body", b).AddComponent<MeshRenderer>();
			ParticleSystem smoke = Make("Smoke", b).AddComponent<ParticleSystem>();
			if (i < 2)
			{
				GameObject wheel = Make("BackWheel", b);
				wheel.AddComponent<MeshRenderer>();
				AnimacionMoto anim = b.AddComponent<AnimacionMoto>();
				anim.bikePanel = bike; anim.backWheel = wheel; anim.smokeEffect = smoke;
			}
			else
			{
				AnimacionMotoNieve anim = b.AddComponent<AnimacionMotoNieve>();
				anim.bikePanel = bike; anim.smokeEffect = smoke;
			}
			selectBike.bikes[i] = b;
		}
		// The last argument sets isSkinControl: the Bike pair leave it false and the Skin pair set
		// it, while Next and Back set tipo.
		BikeButton("NextBike", bike, selectBike, ButtonBike.Dir.Next, false);
		BikeButton("LastBike", bike, selectBike, ButtonBike.Dir.Back, false);
		BikeButton("NextSkin", bike, selectBike, ButtonBike.Dir.Next, true);
		BikeButton("LastSkin", bike, selectBike, ButtonBike.Dir.Back, true);
		Button("Back", bike, ButtonGUI.Buttons.eBack);

		// Worlds and levels.
		Button("eGameMode", worlds, ButtonGUI.Buttons.eGameMode);
		// For each w from 1 to 5 this makes the world button Button_0w with its candado sprite. It
		// also makes a World0w object tagged Worlds at x = 100w, with its CamPos at (100w, 10,
		// -20), so World03 sits at x 300. Last comes a WorldLogo0w button on the levels panel
		// whose collider is off, so touches pass through it.
		for (int w = 1; w <= 5; w++)
		{
			Make("candado", Button("Button_0" + w, worlds, ButtonGUI.Buttons.eWorld)).AddComponent<UISprite>();
			GameObject world = Make("World0" + w, null, 100 * w, 0, 0);
			world.tag = "Worlds";
			Make("CamPos", world, 100 * w, 10, -20);
			Button("WorldLogo0" + w, levels, ButtonGUI.Buttons.eWorldLogo).GetComponent<BoxCollider>().enabled = false;
		}
		Button("Back", worlds, ButtonGUI.Buttons.eBack);
		// The level buttons reuse the names Button_01 to Button_04 of the world buttons, and only
		// their parent panel tells them apart.
		for (int l = 1; l <= 4; l++)
		{
			GameObject level = Button("Button_0" + l, levels, ButtonGUI.Buttons.eLevel);
			FillLevelStars stars = level.AddComponent<FillLevelStars>();
			stars.Stars = new GameObject[3];
			// The three stars go to FillLevelStars in order at depth 0, and the Lock sprite at
			// depth 5 is drawn over them.
			for (int s = 0; s < 3; s++) stars.Stars[s] = Sprite("Star" + (s + 1), level);
			Sprite("Lock", level, 5);
		}
		Button("Back", levels, ButtonGUI.Buttons.eBack);
		Make("WorldView", levels).AddComponent<CamaraWorld>();

		// Settings.
		foreach (ButtonGUI.Buttons option in new[] { ButtonGUI.Buttons.eOptionVolume, ButtonGUI.Buttons.eOptionVibration })
		{
			// The enum value picks the name, so eOptionVolume gives Volume and eOptionVibration
			// gives Vibration, each with an on sprite and an off sprite.
			GameObject b = Button(option == ButtonGUI.Buttons.eOptionVolume ? "Volume" : "Vibration", settings, option);
			Sprite("SpriteOn", b);
			Sprite("SpriteOff", b);
		}
		Sprite("Background", Button("Pad", settings, ButtonGUI.Buttons.eGamePadMode));
		Sprite("Background", Button("Tilt", settings, ButtonGUI.Buttons.eAccelerometerControl));
		Button("Back", settings, ButtonGUI.Buttons.eBack);

		// Multiplayer and lobby.
		PhotonLobby photonLobby = multiplayer.AddComponent<PhotonLobby>();
		// PhotonLobby and PhotonConn share the multiplayer panel, and PhotonConn is handed the
		// lobby component.
		multiplayer.AddComponent<PhotonConn>().myPhotonLobby = photonLobby;
		UIInput roomInput = Make("RoomName", multiplayer).AddComponent<UIInput>();
		UIInput userInput = Make("PlayerName", multiplayer).AddComponent<UIInput>();
		GameObject room = Make("PhotonRoom", lobby);
		// With ownerId left at 0 this is a scene view, and peers reach it by the fixed viewID 2.
		room.AddComponent<PhotonView>().viewID = 2;
		PhotonRoom photonRoom = room.AddComponent<PhotonRoom>();
		foreach (CreateRoom.ARoom kind in new[] { CreateRoom.ARoom.rCreate, CreateRoom.ARoom.rPlay, CreateRoom.ARoom.rRandom })
		{
			// Substring(1) drops the leading r, so rCreate, rPlay and rRandom make touchables
			// named Create, Play and Random. All three share the two inputs, the popup and the
			// lobby's PhotonRoom.
			CreateRoom create = Touchable(kind.ToString().Substring(1), multiplayer).AddComponent<CreateRoom>();
			create.tipo = kind; create.inputRoom = roomInput; create.inputUser = userInput;
			create.popup = popup; create.myPhotonRoom = photonRoom;
		}
		Button("Back", multiplayer, ButtonGUI.Buttons.eBack);
		Make("ServerTime", lobby).AddComponent<ServerTime>();
		// The lobby's Back is a scene change to eMultiplayer rather than an eBack button.
		Button("Back", lobby, ButtonGUI.Buttons.eGoToScene, GameManager.Scenes.eMultiplayer);

		Make("AndroidBackButton").AddComponent<AndroidBackButton>()._indiceDeEscenaAIr = GameManager.Scenes.eNone;
		Make("Adpos").AddComponent<Adpos>().posicion = TextAnchor.UpperCenter;
	}

	/// <summary>
	/// Registers the clip on the Animation under its own name and returns it so that callers can
	/// keep it in a field; the length defaults to 1.
	/// </summary>
	static AnimationClip Clip(Animation animation, string name, float length = 1)
	{
		AnimationClip clip = new AnimationClip(name, length);
		animation.AddClip(clip, name);
		return clip;
	}

	/// <summary>
	/// Makes a touchable on the panel with a ButtonBike wired to the shared SelectBike.
	/// </summary>
	static void BikeButton(string name, GameObject panel, SelectBike select, ButtonBike.Dir dir, bool skin)
	{
		ButtonBike b = Touchable(name, panel).AddComponent<ButtonBike>();
		b.select = select; b.tipo = dir; b.isSkinControl = skin;
	}
}
