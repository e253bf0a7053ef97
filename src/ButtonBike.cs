/*
 * A UI button that steps through choices on a SelectBike. isSkinControl decides whether it moves
 * through skins or bikes, and tipo decides whether it goes forward or back.
 */
using UnityEngine;

public class ButtonBike : MonoBehaviour {

    public enum Dir { Next, Back };
    public Dir tipo;
    public bool isSkinControl;
    public SelectBike select;
    void OnPress(bool isDown)
    {
        // Only the release counts; the press-down call is ignored.
        if (isDown) return;

        if (isSkinControl)
        {
            switch (tipo)
            {
                case Dir.Next:
                    select.NextSkin();
                    break;
                case Dir.Back:
                    select.LastSkin();
                    break;
            }
        }
        else
        {
            switch (tipo)
            {
                case Dir.Next:
                    select.NextBike();
                break;
                case Dir.Back:
                    select.LastBike();
                break;
            }
        }


    }
}
