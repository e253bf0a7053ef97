/*
 * Makes sure one persistent PunSupportLogger object exists. The first Start creates it, keeps it
 * across scene loads and copies LogTrafficStats to its SupportLogging. Later instances find the
 * object and change nothing.
 */
using UnityEngine;


public class SupportLogger : MonoBehaviour
{
    public bool LogTrafficStats = true;

    public void Start()
    {
        GameObject logger = GameObject.Find("PunSupportLogger");
        if (logger == null)
        {
            logger = new GameObject("PunSupportLogger");
            DontDestroyOnLoad(logger);
            SupportLogging log = logger.AddComponent<SupportLogging>();
            log.LogTrafficStats = this.LogTrafficStats;
        }
    }

}
