 /*
  * Holds one persistent game state across scenes: menu choices, unlock progress and per-level best
  * results kept in PlayerPrefs. Awake loads the saved data. Results then arrive through
  * levelComplete, which keeps the best values per slot, may unlock a level or a world, saves,
  * submits a Google Play score and schedules ShowPubli. Every per-level array uses the slot
  * (world-1)*levelsPerWorld+level with index 0 unused, and the getters read the quick or
  * championship set according to the chosen mode. Each scene load swaps the music clip, and the
  * main menu drops any Photon connection.
  */
 using UnityEngine;

public class GameManager : MonoBehaviour {
		/// <summary>
		/// This is the number of a world's first level; levels count from 1, which the slot formula
		/// relies on.
		/// </summary>
		private const int baseLevel=1;
		public AudioClip musicaIngame;
		/// <summary>
		/// Set in Awake from the AudioSource's starting clip and put back whenever the main menu
		/// loads.
		/// </summary>
		private AudioClip musicaMenu;

		/// <summary>
		/// These are unlock counters; a 0 in any of them after loading counts as missing save data
		/// and triggers resetSaveData.
		/// </summary>
		private int _bikesUnlocked;
		public int _worldUnlocked;
		public int _levelUnlocked;
		/// <summary>
		/// Per-level results, one slot each at (world-1)*_levelsPerWorld+level. With 5 worlds of 4
		/// levels the arrays hold 21 entries, and world 2 level 3 lands in slot 7. loadData
		/// rebuilds them, so inspector values are replaced at startup.
		/// </summary>
		public int[] _raceSuccess;
		public int[] _raceSuccessChampionship;
		public int[] _raceSuccessTime;
		public int[] _raceSuccessChampionshipTime;
		public int[] _raceSuccessStars;
		public int[] _raceSuccessChampionshipStars;
		/// <summary>
		/// Holds which of a level's three stars the last recorded run picked up; loadData gives
		/// every entry an instance.
		/// </summary>
		public StarsCatched[] _raceStarsCatched;
		public StarsCatched[] _raceChampionshipStarsCatched;

		/// <summary>
		/// Serializable, so the flag arrays show up in the inspector.
		/// </summary>
		[System.Serializable]
		public class StarsCatched
		{
			public bool star1=false;
			public bool star2=false;
			public bool star3=false;
			
		}

		/// <summary>
		/// loadData sets these straight from PlayerPrefs; only setVolume also pushes the value to
		/// AudioListener.volume.
		/// </summary>
		private bool _volume;
		private bool _vibration;

		/// <summary>
		/// These size the result arrays and drive every slot and scene-number formula. loadData
		/// reads them when it builds the arrays, so changing them later resizes nothing.
		/// </summary>
		public int _numWorlds=5;
		public int _levelsPerWorld=4;

		public int _bikeSelected=1;
		public int _worldSelected;
		public int _levelSelected;
		public int _bikeSkinSelected;
		public int _characterSelected;
		public string _roomName;
		/// <summary>
		/// eChampionship selects the championship arrays in the getters, while levelComplete treats
		/// every mode other than eQuickGame as championship.
		/// </summary>
		private ButtonGUI.Buttons _modeChoosed;

		public int _otherBike=1;


		public bool _accelerometerMode;

		/// <summary>
		/// Read once in Awake: _allLevels raises the unlock counters, and _deleteSaveData wipes
		/// PlayerPrefs and resets progress.
		/// </summary>
		public bool _allLevels;

		public bool _deleteSaveData;

		//enum para simplificar el manejo de las escenas
		public enum Scenes
		{
			/// <summary>
			/// These values match scene build indices: OnLevelWasLoaded casts its level number to
			/// this type, and getNextScene returns eMainMenu as a scene number.
			/// </summary>
			eNone=0,
			eMainMenu,
			eSelectWorld,
			eSelectLevel,
			eSettings,
			eSelectBike,
			eMultiplayer,
			eLobby,
			eGame,
			ePersonalize,
			eSelectCharacter,


		}
		// Mantainer the instance.
		private static GameManager _instance;
		
		// Initialize variables.
		void Awake() {
			// Keeps the manager and its AudioSource across scene loads; _instance then points at
			// whichever copy ran Awake last.
			DontDestroyOnLoad(gameObject);
			// Set the static instance.
			_instance = this;
			// When the Google Play manager raises this event, OnScoreSubmited opens the current
			// level's leaderboard.
			SA_Singleton<GooglePlayManager>.instance.addEventListener("score_submited", OnScoreSubmited);
			
			// Runs before the reset below because it builds the arrays that resetSaveData writes
			// into.
			loadData();
			// These raised counts live only in memory until the next saveData writes them to
			// PlayerPrefs.
			if (_allLevels) {
				_bikesUnlocked=4;
				_worldUnlocked=10;
				_levelUnlocked=10;
			}
			if(_deleteSaveData)
			{
				PlayerPrefs.DeleteAll();
				resetSaveData();
			}
			// Whatever clip the AudioSource holds at startup becomes the menu music.
			musicaMenu= audio.clip;
		}
		/// <summary>
		/// Gets a pointer to the current instance.
		/// </summary>
		public static GameManager getPtr() {
			return _instance;
		}

		public void setVibration(bool vibration){
			_vibration= vibration;	
		}

		public bool getVibration(){
			return _vibration;
		}

		public void changeVibration()
		{
			setVibration(!_vibration);
		}

		public void setVolume(bool volume){
			_volume= volume;
			// Volume is all or nothing: the global listener goes to either 0 or 1.
			if(!_volume){
				AudioListener.volume = 0;
			}else{
				AudioListener.volume = 1;
			}
		}

		public bool getVolume(){
			return _volume;
		}

		public void changeVolume()
		{
			setVolume(!_volume);
			
		}
		
		public bool getAccelerometerMode()
		{
			return _accelerometerMode;
		}
		
		public void setAccelerometerMode(bool mode)
		{
			_accelerometerMode=mode;	
		}

		public ButtonGUI.Buttons getMode()
		{
			return _modeChoosed;	
		}

		public void setMode(ButtonGUI.Buttons mode)
		{
			_modeChoosed=mode;	
		}
		
		public void setSelectedWorld(int worldSelected){
			_worldSelected= worldSelected;
		}

		public void setOtherBike(int b){
			_otherBike= b;
		}

		public int getOtherBike(){
			return _otherBike;
		}
		
		public int getSelectedWorld(){
			return _worldSelected;
		}
		public void setSelectedLevel(int levelSelected){
			_levelSelected=levelSelected;
		}
		
		public int getSelectedLevel()
		{
			return _levelSelected;	
		}
		
		public void setSelectedBike(int bike){
			_bikeSelected= bike;
		}
		
		public int getSelectedBike(){
			return _bikeSelected;
		}

		public void setSelectedBikeSkin(int skin){
			_bikeSkinSelected= skin;
		}

		public int getSelectedBikeSkin(){
			return _bikeSkinSelected;
		}

		public void setSelectedCharacter(int character){
			_characterSelected= character;
		}
		
		public int getSelectedCharacter(){
			return _characterSelected;
		}
		
		public int getWorld(){
			return _worldUnlocked;
		}
		
		public int getLevel(){
			return _levelUnlocked;
		}
		
		
		/// <summary>
		/// Maps a level of the selected world to a scene number one past its slot; with 4 levels
		/// per world, world 2 level 3 gives 4+4 = 8.
		/// </summary>
		public int getNumSceneByLevel(int level)
		{
			return (_worldSelected-1)*_levelsPerWorld+(level+1);
			
		}
		
		public int getNextScene()
		{
			// The selection moves forward before any unlock check, so it has already advanced even
			// when eMainMenu is returned.
			_levelSelected++;
			if(_levelSelected>_levelUnlocked){
				return (int)GameManager.Scenes.eMainMenu;
			}else{
				// Past a world's last level, play moves on to level 1 of the next world, which
				// must already be unlocked.
				if(_levelSelected>_levelsPerWorld){
					_levelSelected=baseLevel;
					_worldSelected++;
					if(_worldSelected>_worldUnlocked){
						return (int)GameManager.Scenes.eMainMenu;
					}
				}
			}
			// From world 1 level 2 with _levelUnlocked 4, the level becomes 3 and this returns
			// 0*4+4 = 4.
			return (_worldSelected-1)*_levelsPerWorld+(_levelSelected+1);
		}
		
		/// <summary>
		/// Reads the stored stars for a given level of the selected world, from the set that
		/// matches the current mode.
		/// </summary>
		public int getLevelStars(int level)
		{
			if(_modeChoosed== ButtonGUI.Buttons.eChampionship)
				return _raceSuccessChampionshipStars[(_worldSelected-1)*_levelsPerWorld+(level)];
			else
				return _raceSuccessStars[(_worldSelected-1)*_levelsPerWorld+(level)];
		}
		
		public int getStars()
		{
			if(_modeChoosed== ButtonGUI.Buttons.eChampionship)
				return _raceSuccessChampionshipStars[(_worldSelected-1)*_levelsPerWorld+_levelSelected];
			else
				return _raceSuccessStars[(_worldSelected-1)*_levelsPerWorld+_levelSelected];
		}

		/// <summary>
		/// Returns the live flag object from the array, so changes made through it change the
		/// stored result.
		/// </summary>
		public StarsCatched getCatchedStars()
		{
			if(_modeChoosed== ButtonGUI.Buttons.eChampionship)
				return _raceChampionshipStarsCatched[((_worldSelected-1)*_levelsPerWorld)+_levelSelected];
			else
				return _raceStarsCatched[((_worldSelected-1)*_levelsPerWorld)+_levelSelected];
		}
		
		
		/// <summary>
		/// A level counts as complete once its stored time is nonzero in the current mode's time
		/// array.
		/// </summary>
		public bool getIsLevelComplete(int level)
		{
			if(_modeChoosed== ButtonGUI.Buttons.eChampionship)
				return (_raceSuccessChampionshipTime[(_worldSelected-1)*_levelsPerWorld+(level)]!=0);
			else
				return (_raceSuccessTime[(_worldSelected-1)*_levelsPerWorld+(level)]!=0);
		}

		/// <summary>
		/// Records a finished run only while not connected to Photon. Score, time and stars each
		/// keep the larger of the stored and the new value. The star flags take the new run's
		/// values outright.
		/// </summary>
		public void levelComplete(int puntuation, int time, int stars, StarsCatched starsCatched)
		{
			if (PhotonNetwork.connected) {
			    return;
			}
			int[] raceSuccessList;
			int[] raceSuccessTimeList;
			int[] raceSuccessStarsList;
			StarsCatched[] raceSuccessStarsCatched;

			// Any mode other than eQuickGame takes the championship branch.
			if (_modeChoosed == ButtonGUI.Buttons.eQuickGame) {
				Debug.Log ("LevelComplete QuickGame");
				raceSuccessList = _raceSuccess;
				raceSuccessTimeList = _raceSuccessTime;
				raceSuccessStarsList = _raceSuccessStars;
				raceSuccessStarsCatched= _raceStarsCatched;
			} else {
				Debug.Log ("LevelComplete ChampionShip");

			    // Championship wins in the reached world unlock the next level, never lowering it, held
			    // to 1..levelsPerWorld so it never passes the world's end.
			    if (_worldSelected == _worldUnlocked)
			        _levelUnlocked = Mathf.Max (_levelUnlocked, _levelSelected + 1);
			    _levelUnlocked = Mathf.Clamp (_levelUnlocked, baseLevel, _levelsPerWorld);

				raceSuccessList = _raceSuccessChampionship;
				raceSuccessTimeList = _raceSuccessChampionshipTime;
				raceSuccessStarsList = _raceSuccessChampionshipStars;
				raceSuccessStarsCatched= _raceChampionshipStarsCatched;

			} 

			// Uses the same slot formula as the getters: world 1 level 3 writes slot 3, and a new
			// score of 50 over a stored 80 leaves 80.
			raceSuccessList [(_worldSelected - 1) * _levelsPerWorld + _levelSelected] = Mathf.Max (raceSuccessList [(_worldSelected - 1) * _levelsPerWorld + _levelSelected], puntuation);
		   
			raceSuccessTimeList [(_worldSelected - 1) * _levelsPerWorld + _levelSelected] = Mathf.Max (raceSuccessTimeList [(_worldSelected - 1) * _levelsPerWorld + _levelSelected], time);
			raceSuccessStarsList [(_worldSelected - 1) * _levelsPerWorld + _levelSelected] = Mathf.Max (raceSuccessStarsList [(_worldSelected - 1) * _levelsPerWorld + _levelSelected], stars);
			// The flags are copied rather than merged, so a star picked up before but missed now
			// gets cleared.
			raceSuccessStarsCatched [(_worldSelected - 1) * _levelsPerWorld + _levelSelected].star1=starsCatched.star1;
			raceSuccessStarsCatched [(_worldSelected - 1) * _levelsPerWorld + _levelSelected].star2=starsCatched.star2;
			raceSuccessStarsCatched [(_worldSelected - 1) * _levelsPerWorld + _levelSelected].star3=starsCatched.star3;
			
			if (!PhotonNetwork.connected) {
				// Runs before saveData so that a newly unlocked world is written in the same save.
				checkWorldUnlocked ();
			}
			saveData ();
			// The time is scaled by 1000 first, so a time of 42 is submitted as 42000.
			SubmitScoreGooglePlayAndroid(time*1000);
			if (!PhotonNetwork.connected) {
				// ShowPubli is called by name one second later, so renaming it breaks this call.
				Invoke ("ShowPubli", 1);
			}
		}

		public void ShowPubli()
		{
			Singletone<PubliMngr_Neatplug>.instance.ShowInterstitialPubli();
		}

		/// <summary>
		/// Unlocks one more world and resets level unlocks to 1 once every championship level of
		/// the selected world has a time, when that world is the one reached.
		/// </summary>
		private void checkWorldUnlocked()
		{
			
			bool complete = true;
			// Stops at the first level without a championship time. Levels 1 to levelsPerWorld map
			// to the world's slots, so world 2 with 4 levels checks slots 5 to 8.
			for (int i = 0; i < _levelsPerWorld && complete; i++) {
				if(_raceSuccessChampionshipTime[(_worldSelected-1)*_levelsPerWorld+(i+1)]==0)
					complete=false;
			}

			if (complete && _worldSelected == _worldUnlocked) {
				_worldUnlocked++;
				_levelUnlocked = baseLevel;
				// Reports for the world just finished; ReportAchievement has cases for worlds 1 to
				// 3 only.
				ReportAchievement (_worldSelected);

			}
			
		}



		void SubmitScoreGooglePlayAndroid(int scoreTime)
		{
			Debug.Log("Submitting Score: "+scoreTime+" World: "+_worldSelected +" Level: "+_levelSelected);

			// Nothing is submitted unless the Google Play connection check passes, and world and
			// level pairs outside the cases below submit nothing.
			if(GooglePlayConnection.CheckState()){
				switch(_worldSelected)
					{
					case 1:
						switch(_levelSelected)
						{
						case 1:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_01__01",scoreTime);
							break;
						case 2:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_01__02",scoreTime);
							break;
						case 3:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_01__03",scoreTime);
							break;
						case 4:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_01__04",scoreTime);
							break;
						case 5:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_01__05",scoreTime);
							break;
						}
						break;
					case 2:
						switch(_levelSelected)
						{
						case 1:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_02__01",scoreTime);
							break;
						case 2:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_02__02",scoreTime);
							break;
						case 3:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_02__03",scoreTime);
							break;
						case 4:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_02__04",scoreTime);
							break;
						case 5:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_02__05",scoreTime);
							break;
						}
						break;
					case 3:
						switch(_levelSelected)
						{
						case 1:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_03__01",scoreTime);
							break;
						case 2:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_03__02",scoreTime);
							break;
						case 3:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_03__03",scoreTime);
							break;
						case 4:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_03__04",scoreTime);
							break;
						case 5:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_03__05",scoreTime);
							break;
						}
						break;
					case 4:
						switch(_levelSelected)
						{
						case 1:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_04__01",scoreTime);
							break;
						case 2:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_04__02",scoreTime);
							break;
						case 3:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_04__03",scoreTime);
							break;
						case 4:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_04__04",scoreTime);
							break;
						case 5:
							SA_Singleton<GooglePlayManager>.instance.submitScore("leaderboard_base_camp_04__05",scoreTime);
							break;
						}
						break;

					}
			}
		}

		void SubmitScoreGooglePlayIOS(int scoreTime)
		{
			scoreTime/=1000;
		}

		void ReportAchievement(int world)
		{
			// The log prints world+1, the world whose unlock is being reported.
			Debug.Log("Reportando logro a GooglePlay. World: "+(world+1));
			
			
			switch(world)
			{
			case 1:
				SA_Singleton<GooglePlayManager>.instance.reportAchievement("achievement_base_camp_02_unlocked");
				break;
			case 2:
				SA_Singleton<GooglePlayManager>.instance.reportAchievement("achievement_base_camp_03_unlocked");
				break;
			case 3:
				SA_Singleton<GooglePlayManager>.instance.reportAchievement("achievement_base_camp_04_unlocked");
				break;
				
			}
		}
		
		public void loadData()
		{
			
			// GetInt yields 0 for keys never written, and the check at the end uses that to spot a
			// first run.
			_worldUnlocked= PlayerPrefs.GetInt("_worldUnlocked");
			_bikesUnlocked= PlayerPrefs.GetInt("_bikesUnlocked");
			_levelUnlocked= PlayerPrefs.GetInt("_levelUnlocked");
			_volume= PlayerPrefs.GetInt("_volume")==0? false: true;
			_vibration= PlayerPrefs.GetInt("_vibration")==0? false: true;
			
			// Each array gets one extra entry so slots can start at 1. They are rebuilt on every
			// call, which drops any in-memory results not yet saved.
			_raceSuccess= new int[_numWorlds*_levelsPerWorld+1];
			_raceSuccessChampionship= new int[_numWorlds*_levelsPerWorld+1];
			_raceSuccessTime= new int[_numWorlds*_levelsPerWorld+1];
			_raceSuccessChampionshipTime= new int[_numWorlds*_levelsPerWorld+1];
			_raceSuccessStars= new int[_numWorlds*_levelsPerWorld+1];
			_raceSuccessChampionshipStars= new int[_numWorlds*_levelsPerWorld+1];
			
			_raceStarsCatched=new StarsCatched[_numWorlds*_levelsPerWorld+1];
			_raceChampionshipStarsCatched=new StarsCatched[_numWorlds*_levelsPerWorld+1];
			
			// Fills every entry, slot 0 included, so later lookups and the loop below never meet
			// null.
			for(int i=0;i<_raceStarsCatched.Length;i++)
			{
				_raceStarsCatched[i]= new StarsCatched();
				_raceChampionshipStarsCatched[i]= new StarsCatched();
			}

			for(int i=1;i<=(_levelsPerWorld*_numWorlds);i++)
			{
				
				_raceSuccess[i]= PlayerPrefs.GetInt("race_"+i);
				_raceSuccessChampionship[i]= PlayerPrefs.GetInt("raceChampionship_"+i);
				
				_raceSuccessTime[i]=  PlayerPrefs.GetInt("raceTime_"+i);
				_raceSuccessChampionshipTime[i]=  PlayerPrefs.GetInt("raceChampionshipTime_"+i);
				_raceSuccessStars[i]= PlayerPrefs.GetInt("raceStars_"+i);
				_raceSuccessChampionshipStars[i]= PlayerPrefs.GetInt("raceChampionshipStars_"+i);

				// The flags are stored as True or False text, and the default keeps bool.Parse
				// working when a key is missing.
				_raceStarsCatched[i].star1= bool.Parse(PlayerPrefs.GetString("raceStarsCatched_"+i+"_1","False"));
				_raceStarsCatched[i].star2= bool.Parse(PlayerPrefs.GetString("raceStarsCatched_"+i+"_2","False"));
				_raceStarsCatched[i].star3= bool.Parse(PlayerPrefs.GetString("raceStarsCatched_"+i+"_3","False"));

				_raceChampionshipStarsCatched[i].star1= bool.Parse(PlayerPrefs.GetString("raceChampionshipStarsCatched_"+i+"_1","False"));
				_raceChampionshipStarsCatched[i].star2= bool.Parse(PlayerPrefs.GetString("raceChampionshipStarsCatched_"+i+"_2","False"));
				_raceChampionshipStarsCatched[i].star3= bool.Parse(PlayerPrefs.GetString("raceChampionshipStarsCatched_"+i+"_3","False"));

			}
			// Any zero counter counts as having no save, so all results are wiped and the counters
			// go back to 1.
			if(	_worldUnlocked==0||_bikesUnlocked==0||_levelUnlocked==0){
				resetSaveData();
			}
			
		}

		public void saveData()
		{
			PlayerPrefs.SetInt("_worldUnlocked",_worldUnlocked);
			PlayerPrefs.SetInt("_bikesUnlocked",_bikesUnlocked);
			PlayerPrefs.SetInt("_levelUnlocked",_levelUnlocked);
			PlayerPrefs.SetInt("_volume",_volume? 1: 0);
			PlayerPrefs.SetInt("_vibration",_vibration? 1: 0);
			
			// Covers slots 1 to levelsPerWorld*numWorlds, the same range loadData reads; slot 0 is
			// never stored.
			for(int i=1;i<=(_levelsPerWorld*_numWorlds);i++)
			{
				
				PlayerPrefs.SetInt("race_"+i, 
				                   _raceSuccess[i]
				                   );				
				PlayerPrefs.SetInt("raceChampionship_"+i, 
				                   _raceSuccessChampionship[i]
				                   );
				PlayerPrefs.SetInt("raceTime_"+i, 
				                   _raceSuccessTime[i]
				                   );				
				PlayerPrefs.SetInt("raceChampionshipTime_"+i, 
				                   _raceSuccessChampionshipTime[i]
				                   );
				
				PlayerPrefs.SetInt("raceStars_"+i, 
				                   _raceSuccessStars[i]
				                   );
				PlayerPrefs.SetInt("raceChampionshipStars_"+i, 
				                   _raceSuccessChampionshipStars[i]
				                   );


				PlayerPrefs.SetString("raceStarsCatched_"+i+"_1", 
				                   _raceStarsCatched[i].star1.ToString()
				                   );
				PlayerPrefs.SetString("raceStarsCatched_"+i+"_2", 
				                   _raceStarsCatched[i].star2.ToString()
				                   );
				PlayerPrefs.SetString("raceStarsCatched_"+i+"_3", 
				                   _raceStarsCatched[i].star3.ToString()
				                   );
				PlayerPrefs.SetString("raceChampionshipStarsCatched_"+i+"_1", 
				                   _raceChampionshipStarsCatched[i].star1.ToString()
				                   );
				PlayerPrefs.SetString("raceChampionshipStarsCatched_"+i+"_2", 
				                   _raceChampionshipStarsCatched[i].star2.ToString()
				                   );
				PlayerPrefs.SetString("raceChampionshipStarsCatched_"+i+"_3", 
				                   _raceChampionshipStarsCatched[i].star3.ToString()
				                   );
			}
		}
		
		public void resetSaveData()
		{
			// The counters start at 1 so that loadData's zero check doesn't fire again on the next
			// launch.
			_worldUnlocked=1;
			_bikesUnlocked=1;
			_levelUnlocked=baseLevel;
			_volume=true;
			_vibration=true;
			for(int i=1;i<=(_levelsPerWorld*_numWorlds);i++)
			{
				
				PlayerPrefs.SetInt("race_"+i, 
				                   0
				                   );				
				PlayerPrefs.SetInt("raceTournament_"+i, 
				                   0
				                   );
				PlayerPrefs.SetInt("raceTime_"+i, 
				                   0
				                   );				
				PlayerPrefs.SetInt("raceTournamentTime_"+i, 
				                   0
				                   );
				
				PlayerPrefs.SetInt("raceStars_"+i, 
				                   0
				                   );
				PlayerPrefs.SetInt("raceChampionshipStars_"+i, 
				                   0
				                   );
				
				
				_raceSuccess[i]=0;
				_raceSuccessChampionship[i]=0;
				
				_raceSuccessTime[i]=0;
				_raceSuccessChampionshipTime[i]=0;
				_raceSuccessStars[i]=0;
				_raceSuccessChampionshipStars[i]=0;


				_raceStarsCatched[i].star1=false;
				_raceStarsCatched[i].star2=false;
				_raceStarsCatched[i].star3=false;
				_raceChampionshipStarsCatched[i].star1=false;
				_raceChampionshipStarsCatched[i].star2=false;
				_raceChampionshipStarsCatched[i].star3=false;
			}
			// Writes the zeroed arrays and counters under the keys loadData reads, so the reset
			// persists.
			saveData();
		}

		void OnLevelWasLoaded(int level)
		{
			// level is the loaded scene's build index, and only the main menu gets the menu clip.
			// Reassigning the clip and then playing restarts the music on each load.
			if(level==(int)Scenes.eMainMenu){
				audio.clip= musicaMenu;
			}else{
				audio.clip= musicaIngame;
			}
			audio.Play();
			GameManager.Scenes myScene =(GameManager.Scenes) level;
			switch (myScene) {
			case Scenes.eNone:
			case Scenes.eMainMenu:
				// Returning to scene 0 or the main menu drops any Photon connection, which lets
				// levelComplete record results again.
				if(PhotonNetwork.connected){
					Debug.Log("CONETADO?");
					PhotonNetwork.Disconnect();
				}

				break;
			case Scenes.eSelectWorld:
			case Scenes.eSelectLevel:
			case Scenes.eSettings:
				if(!audio.isPlaying){
					audio.Play();
				}
				
				
				break;
			default:
				if(!audio.isPlaying){
					audio.Play();
				}
				
				
				break;
			
			
			}
		}
		
		
		void OnScoreSubmited (CEvent e) {
			string lb;
			// Builds the leaderboard id from the current selection; world 2 level 3 gives w2r3.
			lb = "w"+_worldSelected+"r"+_levelSelected;
			SA_Singleton<GooglePlayManager>.instance.showLeaderBoard(lb);
		}
		
		public string getRoomName(){
			return _roomName;
		}
		
		public void setRoomName(string name){
			_roomName= name;
		}


}
