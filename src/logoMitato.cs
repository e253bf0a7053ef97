using UnityEngine;

/// <summary>
/// Counts down the inspector-set delay, then loads scene index 1 and starts the GameManager audio.
/// </summary>
public class logoMitato : MonoBehaviour {

    public float _timeStamp = 0;

    void Update()
    {
        _timeStamp -= Time.deltaTime;
        // Update keeps running until the new scene replaces this object, so the load and the Play
        // call can repeat on the frames in between.
        if (_timeStamp <= 0)
        {
            Application.LoadLevel(1);
            GameObject.Find("GameManager").GetComponent<AudioSource>().Play();
        }
    }
}
