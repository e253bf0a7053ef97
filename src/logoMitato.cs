using UnityEngine;

/// <summary>
/// Counts down the inspector-set delay, then loads the main menu and starts the GameManager audio.
/// </summary>
public class logoMitato : MonoBehaviour {

    public float _timeStamp = 0;

    void Update()
    {
        _timeStamp -= Time.deltaTime;
        // Disabled once the load is requested, so the load and the Play call run only once.
        if (_timeStamp <= 0)
        {
            enabled = false;
            Application.LoadLevel((int)GameManager.Scenes.eMainMenu);
            GameObject.Find("GameManager").GetComponent<AudioSource>().Play();
        }
    }
}
