/*
 * Sets up a networked player rig in Awake, depending on whether its PhotonView belongs to this
 * client. The local copy keeps its movement controller, hides the motoSpriteMP renderer, and loses
 * NetworkController scripts, child PhotonViews and colliders under hips, plus network components
 * under bikeComponents. A remote copy has movement disabled, its HUD children destroyed, and its
 * joints, rigidbodies, colliders and network components removed from both hierarchies. The
 * recursive helpers walk every descendant depth-first but never touch the parent passed in.
 * Finally the view ID is appended to the object's name.
 */
using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class AwakeController : MonoBehaviour {

    public Transform hips;
    public Transform bikeComponents;
    public GameObject motoSpriteMP;
    // Use this for initialization
    void Awake () {

        Motorcycle_Controller myPlayerMovement = GetComponent<Motorcycle_Controller>();
        PhotonView myPhotonView = GetComponent<PhotonView>();

        // isMine is true only on the client that owns this PhotonView, so each player's own bike
        // takes the first branch and every other player's copy takes the second.
        if (myPhotonView.isMine)
        {
            myPlayerMovement.enabled = true;
            motoSpriteMP.renderer.enabled = false;
            // Both branches run this body cleanup; only the remote branch also strips joints and
            // rigidbodies.
            DisableOthers(hips);
            DisableMotorCycleNetworkComponents(bikeComponents);
        }
        else
        {
            myPlayerMovement.enabled = false;
            GameObject aux;

            aux = transform.FindChild("ButtonHud").gameObject;
            if (aux)
                Destroy(aux);

            aux = transform.FindChild("EasyTouch").gameObject;
            if (aux)
                Destroy(aux);

            // Unity's Destroy takes effect after the current update, so each later helper still
            // finds the components queued by the earlier calls.
            DisableJoints(hips);
            DisableBodys(hips);
            DisableOthers(hips);
            DisableMotorCycleNetworkComponents(bikeComponents);
            DisableMotorCycleComponents(bikeComponents);
        }
 
        // Appending the view ID gives each instance a distinct name, e.g. view 1001 turns "Bike"
        // into "Bike1001".
        gameObject.name += myPhotonView.viewID;
	}

 

    /// <summary>
    /// Recurses over every descendant of parent, but not parent itself, removing each
    /// CharacterJoint it finds.
    /// </summary>
    void DisableJoints(Transform parent)
    {
        foreach (Transform child in parent)
        {
            CharacterJoint part = child.GetComponent<CharacterJoint>();
            if (part != null)
            {
                Destroy(part);
            }
            DisableJoints(child);
        }
    }

    /// <summary>
    /// Same traversal as DisableJoints, removing each descendant's Rigidbody.
    /// </summary>
    void DisableBodys(Transform parent)
    {
        foreach (Transform child in parent)
        {

            if (child.rigidbody != null)
            {
                
                Destroy(child.rigidbody);
            }
            DisableBodys(child);
        }
    }

    /// <summary>
    /// Besides rigidbodies, also removes ConfigurableJoint and HingeJoint from every bike
    /// descendant.
    /// </summary>
    void DisableMotorCycleComponents(Transform parent)
    {
        foreach (Transform child in parent)
        {
            ConfigurableJoint part = child.GetComponent<ConfigurableJoint>();
            if (part != null)
            {
                Destroy(part);
            }
            HingeJoint hingePart = child.GetComponent<HingeJoint>();
            if (hingePart != null)
            {
                
                Destroy(hingePart);
            }
            if (child.rigidbody != null)
            {
                Destroy(child.rigidbody);
            }
            DisableMotorCycleComponents(child);
        }
    }

    /// <summary>
    /// Same network cleanup as DisableOthers, but colliders are left in place, so the bike keeps
    /// its collision shapes.
    /// </summary>
    void DisableMotorCycleNetworkComponents(Transform parent)
    {
        foreach (Transform child in parent)
        {
            NetworkController netPart = child.GetComponent<NetworkController>();
            if (netPart != null)
                Destroy(netPart);

            PhotonView childView = child.GetComponent<PhotonView>();
            if (childView != null)
                Destroy(childView);
                
            DisableMotorCycleNetworkComponents(child);
        }
    }

    void DisableOthers(Transform parent)
    {

        foreach (Transform child in parent)
        {

            NetworkController part = child.GetComponent<NetworkController>();
            if (part != null)
            {
                Destroy(part);
            }

            PhotonView childView = child.GetComponent<PhotonView>();
            if (childView != null)
            {
                Destroy(childView);
            }

            if (child.collider)
            {
                Destroy(child.collider);
            }

            DisableOthers(child);
           
        }

    }
    
}
