/*
 * When a press is released, steps both the character selector and its animation controller forward
 * or back together, ignoring the press-down event.
 */
using UnityEngine;

public class ButtonCharacter : MonoBehaviour
{
	public enum Dir
	{
		Next,
		Back
		
	}
	public Dir tipo;
	public SelectCharacter select;
	public ControlCharacter selectAnim;
	
	private void OnPress (bool isDown)
	{
		if (isDown) 
			return;
		switch (tipo) {
		case Dir.Next:
			select.Next ();
			selectAnim.Next ();
			break;
		case Dir.Back:
			select.Last ();
			selectAnim.Last ();
			break;
		}
	}
}
