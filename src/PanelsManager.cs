/*
 * Holds inspector references to the menu panel objects and to the animation clips for moving to
 * the personalize, character, bike and play views; it has no methods of its own.
 */
using UnityEngine;

public class PanelsManager : MonoBehaviour
{
    public GameObject PanelMainmenu;
    public GameObject PanelPersonalize;
    public GameObject PanelSelectCharacter;
    public GameObject PanelSelectBike;
    public GameObject PanelSelectWorld;
    public GameObject PanelSelectLevel;
    public GameObject PanelSettings;
    public GameObject PanelMultiplayer;
    public GameObject PanelLobby;

    public AnimationClip moveToPersonalize;
    public AnimationClip moveToSelectCharacter;
    public AnimationClip moveToSelectBike;
    public AnimationClip moveToPlayGame;
}
