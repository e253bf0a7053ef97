/*
 * Sets up a networked bike when Photon instantiates it. The owning client reads the bike,
 * bike-skin and character indices from the instantiation data, in the order PhotonPlay.SpawnMyBike
 * packs them, and applies the matching materials. Every other client hides the character renderer
 * and every bike renderer except those named SpriteMP_Remote.
 */
using UnityEngine;

public class NetworkBike : Photon.MonoBehaviour {

    int i;
    public Material[] characterMaterials;
    SkinnedMeshRenderer characterSkin;

    public Material[] bike1Materials;
    public Material[] bike2Materials;
    public Material[] bike3Materials;
    MeshRenderer[] bikeRenderers;

    void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        if (photonView.isMine)
        {
            object[] instantiationData = photonView.instantiationData;

            // With no instantiation data, the bike keeps the materials it has in the prefab.
            if(instantiationData == null)
            {
                Debug.LogWarning("warning - data null");
                return;
            }

            // Each cast needs a boxed int at indices 0 to 2; any other type makes the cast throw.
            int selectedBike = (int)instantiationData[0];
            Debug.Log("selectedBike is: " + selectedBike);

            int selectedBikeSkin = (int)instantiationData[1];
            Debug.Log("selectedBikeSkin is: " + selectedBikeSkin);

            int selectedCharacter = (int)instantiationData[2];
            Debug.Log("selectedCharacter is: " + selectedCharacter);

            RefreshPilotSkin(selectedCharacter);
            RefreshBikeSkin(selectedBike, selectedBikeSkin);
        }
        else
        {
            DeactivateRenderers();
        }
    }

    void DeactivateRenderers()
    {
        characterSkin = transform.GetComponentInChildren<SkinnedMeshRenderer>();
        characterSkin.enabled = false;

        bikeRenderers = transform.GetComponentsInChildren<MeshRenderer>();

        foreach (MeshRenderer r in bikeRenderers)
        {
            // Renderers named SpriteMP_Remote stay visible, so that is all a remote bike shows.
            if (r.name != "SpriteMP_Remote")
            {
                r.enabled = false;
            }
        }
    }

    void RefreshPilotSkin(int i)
    {
        characterSkin = transform.GetComponentInChildren<SkinnedMeshRenderer>();

        Debug.Log("CharacterSkin name: " + characterSkin.name);

        // i has to be a valid index into characterMaterials.
        characterSkin.material = characterMaterials[i];
    }

    void RefreshBikeSkin(int i, int j)
    {
        bikeRenderers = transform.GetComponentsInChildren<MeshRenderer>();

        Debug.Log("bikeRenderers NUM: " + bikeRenderers.Length);

        // Every MeshRenderer under the bike gets the same material: i picks the array (0, 1 or 2)
        // and j picks the entry in it. For example, i = 1 and j = 2 gives bike2Materials[2]. Any
        // other value of i leaves the materials unchanged.
        foreach (MeshRenderer r in bikeRenderers)
        {
            switch (i)
            {
                case 0:

                    r.material = bike1Materials[j];

                    break;

                case 1:
                    
                    r.material = bike2Materials[j];

                    break;

                case 2:

                    
                    r.material = bike3Materials[j];
                    
                    break;
            }
        }
    }

}
