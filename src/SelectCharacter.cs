/*
 * Cycles the material on the first SkinnedMeshRenderer found in the scene and saves the chosen
 * index to GameManager.
 */
using UnityEngine;

public class SelectCharacter : MonoBehaviour
{

    int i;
    public Material[] characterMaterials;
    SkinnedMeshRenderer characterSkin;

    void Start()
    {
        characterSkin = FindObjectOfType<SkinnedMeshRenderer>();

        i = GameManager.getPtr().getSelectedCharacter();

        Refresh(0);
    }

    public void Next()
    {
        Refresh(1);
    }

    public void Last()
    {
        Refresh(-1);
    }

    void Refresh(int b)
    {
        // Wraps in both directions: with 4 materials, Next from 3 gives 0 and Last from 0 gives 3.
        // Start calls Refresh(0) to apply the stored index.
        i += b;

        if (i >= characterMaterials.Length)
        {
            i = 0;
        }
        else if (i < 0)
        {
            i = characterMaterials.Length - 1;
        }

        characterSkin.material = characterMaterials[i];
        GameManager.getPtr().setSelectedCharacter(i);
    }
}
