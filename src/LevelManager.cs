/*
 * Keeps one level controller that persists across scene loads, counts play time, score and
 * collected helmet stars, snapshots them at each checkpoint and rolls them back on respawn. Awake
 * makes the first instance the singleton; a later copy has the survivor remove extra checkpoints
 * and then destroys itself. Panels and the motorcycle are handed in through setters and read back
 * by the pause and end screens. Passing the last checkpoint ends the level, through the victory
 * panel offline or End online, and freezes time.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	/// <summary>
	/// Checkpoint numbers are 1-based and taken from each checkpoint's name, so checkpoint N sits
	/// at _checkPoints[N-1].
	/// </summary>
	public int _currentCheckPoint = 1;
	/// <summary>
	/// Progress counter for the ...Two methods, kept apart from _currentCheckPoint.
	/// </summary>
	public int _currentCP2 = 1;
	public GameObject[] _checkPoints;
	public int _checkPoint;
	
	/// <summary>
	/// Snapshot taken at the last passed checkpoint, copied back into the _current fields by
	/// getRespawnPosition.
	/// </summary>
	private int _scoreInCheckPoint;
	private float _timeInCheckPoint;
	private int _starsInCheckPoint;
	private GameManager.StarsCatched _starsCatchedInCheckPoint;
	
	private float _currentSpeed;
	private float _currentTime;
	private int _currentScore;
	private int _currentStars;
	private GameManager.StarsCatched _currentStarsCatched;

	private bool _chartOrAdmod=true;
	private Motorcycle_Controller _motorCycle;
	private UIPanel _panelHUD;
	private GameObject _panelButton;	
	private UIPanel _panelPause;
	private UIPanel _panelVictory;
	private UIPanel _panelFall;
	private UIPanel _panelOnline;
	private static LevelManager _instance;

	public int _crashCount=1;
	public PhotonPlay phoplay;

	void Awake() {
		// The existing instance removes checkpoints that are not in its own list before this copy
		// destroys itself, so the kept checkpoints stay in force.
		if (getPtr()!=null) {
			getPtr().deleteRestantCheckPoint();
			Destroy (this.gameObject);
		} else {
			_instance = this;
			Init();
		}
	}
	
	public static LevelManager getPtr() {
		return _instance;
	}

	/// <summary>
	/// Replaces the local networked bike: the current one is removed through Photon, then
	/// PhotonPlay spawns a fresh one.
	/// </summary>
	public void Spawn(GameObject me){
		PhotonNetwork.Destroy (me);
		phoplay.SpawnMyBike ();
	}

	private void Init() {
        
		// DontDestroyOnLoad only applies to root objects, so the object is unparented first.
		transform.parent = null;
		DontDestroyOnLoad(gameObject);
		// _instance is already set here, so sortCheckPoint can reparent each checkpoint under this
		// object, and the checkpoints persist with it.
		_checkPoints = sortCheckPoint(GameObject.FindGameObjectsWithTag("CheckPoint"));
		_currentTime = 0;
		_currentScore = 0;
		_crashCount = 1;
		_currentStars = GameManager.getPtr().getStars();
        Debug.Log("Init. Stars: " + _currentStars);
		// These are fresh objects with copied flags, so current progress, the snapshot and
		// GameManager's record never share one instance.
		_currentStarsCatched = new GameManager.StarsCatched();
        GameManager.StarsCatched starsAux = GameManager.getPtr().getCatchedStars();
		_currentStarsCatched.star1 = starsAux.star1;
		_currentStarsCatched.star2 = starsAux.star2;
		_currentStarsCatched.star3 = starsAux.star3;

		_scoreInCheckPoint = _currentScore;
		_timeInCheckPoint = _currentTime;
		_starsInCheckPoint = _currentStars;

		_starsCatchedInCheckPoint = new GameManager.StarsCatched();
		_starsCatchedInCheckPoint.star1 = _currentStarsCatched.star1;
		_starsCatchedInCheckPoint.star2 = _currentStarsCatched.star2;
		_starsCatchedInCheckPoint.star3 = _currentStarsCatched.star3;

        Debug.Log("Desactivando Cascos Oro");
		// Helmets whose caught flag is already set start hidden.
		GameObject.Find("CascoOro1").SetActive(!_currentStarsCatched.star1);
		GameObject.Find("CascoOro2").SetActive(!_currentStarsCatched.star2);
		GameObject.Find("CascoOro3").SetActive(!_currentStarsCatched.star3);
        
	}

	void Update() {
		_currentTime +=  Time.deltaTime;
	}

	void Start () {
        Debug.Log("World Selected: " + GameManager.getPtr().getSelectedWorld() + " - Level Selected:" + GameManager.getPtr().getSelectedLevel());
	}
    
    //GET SETS
	public int getCurrentScore() {
		return _currentScore;
	}
	public void setCurrentScore(int currentScore) {
		_currentScore = currentScore;
	}

	public void setPanelOnline(UIPanel panelOnline){
		_panelOnline = panelOnline;
	}
	public UIPanel getPanelOnline(){
		return _panelOnline;
	}

	/// <summary>
	/// Formats elapsed time as minutes and seconds, each padded to two digits. For example, 125.7
	/// seconds gives 2 and 5, returned as "02: 05".
	/// </summary>
	public string getCurrentTime() {
		int currentTimeInt = 0;
		string currentTimeString = string.Empty;
		
		//Minuto
		currentTimeInt = (int)(_currentTime/60);
		currentTimeString += (currentTimeInt<10?"0"+currentTimeInt:currentTimeInt.ToString()) + ": " ;
		
		//Segundo
		currentTimeInt = (int)(_currentTime%60);
		currentTimeString += (currentTimeInt<10?"0"+currentTimeInt:currentTimeInt.ToString());
		
		return currentTimeString;
	}

	public int getCurrentStars() {
		return _currentStars;
	}
	public void setCurrentStars(int currentStars) {
		_currentStars = currentStars;
	}
	public void IncreaseCurrentStars(string starName){
        // The count stops at 3, but the matching caught flag is still set. A name other than the
        // three helmets only raises the count.
        if (_currentStars < 3) {
            _currentStars++;
            Debug.Log("Current Stars: " + _currentStars);
        }
        
        Debug.Log("Star Name: " + starName);
		switch (starName) {
            case "CascoOro1":
				_currentStarsCatched.star1 = true;
				break;
			case "CascoOro2":
				_currentStarsCatched.star2 = true;
				break;
			case "CascoOro3":
				_currentStarsCatched.star3 = true;
				break;
		}
	}	
	public Motorcycle_Controller getMotorCycle() {
		return _motorCycle;
	}
	public void setMotorCycle(Motorcycle_Controller motorCycle) {
		_motorCycle = motorCycle;
	}
    
    /* DELETE CHECKPOINTS */
	public void deleteRestantCheckPoint() {
		int i;
		foreach(GameObject go in GameObject.FindGameObjectsWithTag("CheckPoint")) {
			for (i = 0;i<_checkPoints.Length;i++) {
				if (_checkPoints[i].GetInstanceID()==go.GetInstanceID()) {
					break;
				}
			}
			if (i>=_checkPoints.Length) {
				Destroy(go.transform.parent.gameObject);
				return;
			}
		}
	}
	private GameObject[] sortCheckPoint(GameObject[] checks) {
		GameObject[] checkPointsArray = new GameObject[checks.Length];
		
		foreach(GameObject go in checks) {
			// Characters 10 and 11 of the name are read as a two-digit number, so "03" there puts
			// the checkpoint at index 2. Names must number 1..count with no gaps or repeats, or a
			// slot is left null or out of range.
			checkPointsArray[System.Convert.ToInt32(go.name.Substring(10,2))-1] = go;
			go.transform.parent = getPtr().transform;
		}

		return checkPointsArray;
	}
    
    /* CHECKPOINTS */
	public void setCheckPointPass(GameObject checkPoint) {
		// Uses the same name parsing as sortCheckPoint; the lines below then record the state at
		// this checkpoint.
		_currentCheckPoint = System.Convert.ToInt32(checkPoint.name.Substring(10,2));
		_scoreInCheckPoint = _currentScore;
		_timeInCheckPoint = _currentTime;
		_starsInCheckPoint = _currentStars;
        Debug.Log("setCheckPointPass. Stars: " + _currentStars);
		_starsCatchedInCheckPoint.star1 = _currentStarsCatched.star1;
		_starsCatchedInCheckPoint.star2 = _currentStarsCatched.star2;
		_starsCatchedInCheckPoint.star3 = _currentStarsCatched.star3;
		
		// Because numbering is 1-based, the checkpoint number equals the array length only at the
		// last checkpoint.
		if (_currentCheckPoint == _checkPoints.Length) {
			//Si completó el último checkpoint, se guarda la info y se muesta la pantalla de Victoria.
			GameManager.getPtr().levelComplete(_currentScore, (int)_currentTime, _currentStars, _currentStarsCatched);
			getPtr().getPanelHUD().gameObject.SetActive(false);
			getPtr().getPanelButton().gameObject.SetActive(false);

			// Online, the level ends through End(false), which shows the online panel and reports
			// the win.
			if (PhotonNetwork.connected){
				getPtr().End(false);
			}else{
				getPtr().getPanelVictory().gameObject.SetActive(true);
			}

			_motorCycle.levelComplete();	
            // Shown at once: Invoke runs on scaled time, and the timeScale of 0 set just below
            // would hold the call back until the scale is raised again.
            ShowPubli();

			Time.timeScale = 0;
		}
	}
	/// <summary>
	/// Calling this rewinds time, score, star count and caught flags to the last snapshot and
	/// pushes the score back to the motorcycle, then returns that checkpoint's position.
	/// </summary>
	public Vector3 getRespawnPosition() {
		_currentTime = _timeInCheckPoint;
		_currentScore = _scoreInCheckPoint;
		if (_motorCycle != null) {
			_motorCycle.SetScore(_currentScore);
		}
		_currentStars = _starsInCheckPoint;
        Debug.Log("getRespawnPosition. Stars: " + _currentStars);
		_currentStarsCatched.star1 = _starsCatchedInCheckPoint.star1;
		_currentStarsCatched.star2 = _starsCatchedInCheckPoint.star2;
		_currentStarsCatched.star3 = _starsCatchedInCheckPoint.star3;
        Debug.Log("Desactivando Cascos Oro");
		if (_currentStarsCatched!=null) {
			// GameObject.Find only finds active objects, so a helmet that is already hidden is
			// skipped here rather than shown again.
			if (GameObject.Find("CascoOro1")!=null){
				GameObject.Find("CascoOro1").SetActive(!_currentStarsCatched.star1);
			}
			
			if (GameObject.Find("CascoOro2")!=null){
				GameObject.Find("CascoOro2").SetActive(!_currentStarsCatched.star2);
			}
			
			if (GameObject.Find("CascoOro3")!=null){
				GameObject.Find("CascoOro3").SetActive(!_currentStarsCatched.star3);
			}
		}
		// Because _currentCheckPoint starts at 1, a respawn before any checkpoint returns the
		// first one.
		return _checkPoints[_currentCheckPoint-1].transform.position;
	}
    public void ShowPubli() {
        Singletone<PubliMngr_Neatplug>.instance.ShowInterstitialPubli();
    }

	public void setPanelHUD(UIPanel panelHUD) {
		_panelHUD = panelHUD;
	}
	public UIPanel getPanelHUD() {
		return _panelHUD;
	}
	public void setPanelPause(UIPanel panelPause) {
		_panelPause = panelPause;
	}
	public UIPanel getPanelPause() {
		return _panelPause;
	}
	public void setPanelVictory(UIPanel panelVictory) {
		_panelVictory = panelVictory;
	}	
	public UIPanel getPanelVictory() {
		return _panelVictory;
	}
	public void setPanelButton(GameObject panelButton) {
		_panelButton = panelButton;
	}
	public GameObject getPanelButton() {
		return _panelButton;
	}
	public void setPanelFall(UIPanel panelFall) {
		_panelFall = panelFall;
	}
	public UIPanel getPanelFall() {
		return _panelFall;
	}


    
    public Vector3 getRespawnPositionTwo() {
		return _checkPoints[_currentCP2-1].transform.position;
	}
	
	public void setCheckPointPassTwo(GameObject checkPoint) {
		_currentCP2 = System.Convert.ToInt32(checkPoint.name.Substring(10,2));
				
		// End is called with its default, so this path always takes the win branch.
		if (_currentCP2 == _checkPoints.Length) {

			End();
			
			//Disable work motorcycle in complete the level
			_motorCycle.levelComplete();	
			
			Time.timeScale = 0;
		}
		
		_timeInCheckPoint = _currentTime;
		_scoreInCheckPoint = _currentScore;
	}

	/// <summary>
	/// Hides the HUD and buttons and shows the online panel, which must already be set through
	/// setPanelOnline. A loss writes "YOU LOSE" into its Result label; a win goes to PhotonPlay.
	/// </summary>
	public void End(bool lose = false){
		LevelManager.getPtr().getPanelHUD().gameObject.SetActive(false);
		if (LevelManager.getPtr().getPanelButton().gameObject!=null){
			LevelManager.getPtr().getPanelButton().gameObject.SetActive(false);
		}
		LevelManager.getPtr().getPanelOnline().gameObject.SetActive(true);

		if (lose){
			LevelManager.getPtr().getPanelOnline().transform.FindChild("Result").GetComponent<UILabel>().text = "YOU LOSE";
		}else{
			phoplay.YouWin();
		}
	}
}
