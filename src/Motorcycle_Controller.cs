using UnityEngine;

/// <summary>
/// The bike a player rides: gas and brake move it along +x, leaning past fallAngle is a fall, the
/// distance ridden is the score, and checkpoints passed go to LevelManager. A disabled copy (a
/// remote player's) never starts.
/// </summary>
public class Motorcycle_Controller : MonoBehaviour {

	public float maxSpeed = 12f;
	public float acceleration = 6f;
	public float leanSpeed = 90f;
	public float fallAngle = 60f;
	public float scorePerUnit = 10f;
	public AudioClip starSound;

	private float _speed;
	private float _lean;
	private float _score;
	private bool _crashed;
	private bool _finished;

	void Start() {
		LevelManager.getPtr().setMotorCycle(this);
		transform.position = LevelManager.getPtr().getRespawnPosition();
	}

	void Update() {
		// The bike rides only while the race's HUD shows: a pause, a fall and the results hide it.
		if (_crashed || _finished || !LevelManager.getPtr().getPanelHUD().gameObject.activeSelf) {
			_speed = 0;
			return;
		}
		float dt = Time.deltaTime;
		if (Input.GetKey(KeyCode.UpArrow)) {
			_speed = Mathf.Clamp(_speed + acceleration * dt, 0, maxSpeed);
		} else if (Input.GetKey(KeyCode.DownArrow)) {
			_speed = Mathf.Clamp(_speed - 2 * acceleration * dt, 0, maxSpeed);
		} else {
			_speed = Mathf.Clamp(_speed - acceleration * 0.25f * dt, 0, maxSpeed);
		}

		float tilt;
		if (GameManager.getPtr().getAccelerometerMode()) {
			tilt = Input.acceleration.x;
		} else {
			tilt = (Input.GetKey(KeyCode.RightArrow) ? 1 : 0) - (Input.GetKey(KeyCode.LeftArrow) ? 1 : 0);
		}
		// With no lean asked for, the rider brings the bike upright again.
		if (tilt != 0) {
			_lean += tilt * leanSpeed * dt;
		} else {
			float step = leanSpeed * dt;
			_lean = Mathf.Abs(_lean) <= step ? 0 : _lean - Mathf.Sign(_lean) * step;
		}
		transform.rotation = Quaternion.Euler(0, 0, -_lean);
		if (Mathf.Abs(_lean) > fallAngle) {
			Fall();
			return;
		}

		transform.position += Vector3.right * _speed * dt;
		_score += _speed * dt * scorePerUnit;
		LevelManager.getPtr().setCurrentScore((int)_score);
	}

	/// <summary>
	/// The bike stops, the crash is counted, the phone vibrates if allowed, and the fall panel
	/// replaces the HUD; offline, time stops as the pause stops it.
	/// </summary>
	void Fall() {
		_crashed = true;
		_speed = 0;
		LevelManager levelManager = LevelManager.getPtr();
		levelManager._crashCount++;
		if (GameManager.getPtr().getVibration()) {
			Handheld.Vibrate();
		}
		levelManager.getPanelHUD().gameObject.SetActive(false);
		levelManager.getPanelButton().SetActive(false);
		levelManager.getPanelFall().gameObject.SetActive(true);
		if (!PhotonNetwork.connected) {
			Time.timeScale = 0;
		}
	}

	void OnTriggerEnter(Collider other) {
		// Only the player's own bike passes checkpoints, and one already passed (the one respawned
		// at, or a copy of it) is not passed again.
		if (enabled && other.tag == "CheckPoint" && System.Convert.ToInt32(other.name.Substring(10, 2)) > LevelManager.getPtr()._currentCheckPoint) {
			LevelManager.getPtr().setCheckPointPass(other.gameObject);
		}
	}

	public void SetScore(int score) {
		_score = score;
	}

	public void levelComplete() {
		_finished = true;
		_speed = 0;
	}

	public void Respawn() {
		if (PhotonNetwork.connected) {
			LevelManager.getPtr().Spawn(gameObject);
			return;
		}
		transform.position = LevelManager.getPtr().getRespawnPosition();
		transform.rotation = Quaternion.identity;
		_speed = 0;
		_lean = 0;
		_crashed = false;
	}

	void PlayStarSound() {
		audio.clip = starSound;
		audio.Play();
	}
}
