/*
 * Each frame, moves the camera to the target's x and y while keeping its own z, so its depth never
 * changes.
 */
using UnityEngine;

public class CameraFollow2D : MonoBehaviour
{
    public Transform target;     
    private Transform cam;       

    void Start()
    {
        cam = transform;
    }

    void Update()
    {
        cam.position = new Vector3(target.position.x, target.position.y, cam.position.z);
    }
}
