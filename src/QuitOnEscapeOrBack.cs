/*
 * Quits the application when Escape is pressed, which includes the Android Back key.
 */
using UnityEngine;


public class QuitOnEscapeOrBack : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
