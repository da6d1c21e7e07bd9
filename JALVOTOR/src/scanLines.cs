/*
 * Colours the line images blue when the element is selected, white when it is used, and hides them
 * and disables the button when it is unused.
 */
using UnityEngine;
using UnityEngine.UI;

public class scanLines : MonoBehaviour {

	public Button button;
	public Image[] lines;

	public void updateSelected(bool selected, bool used){

		// The button state is set inside the loop, so with an empty lines array the button is left
		// as it was.
		for(int i=0;i<lines.Length;i++){
			if(used){
				button.enabled = true;
				if(selected){
					lines[i].color = new Vector4(0,0.5f,1,1);
				}else{
					lines[i].color = Color.white;
				}
			}else{
				button.enabled = false;
				lines[i].color = Color.clear;
			}
		}
	}
}
