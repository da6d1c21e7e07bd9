/*
 * Shows the saved count stored under the key playerPref on quantityText, at Start and each time
 * updateQuantity is called.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class bombWeapon : MonoBehaviour 
{
	public TextMesh quantityText;
	public string playerPref;

	void Start()
	{
		updateQuantity();
	}
	
	void Update()
	{
	
	}

	public void updateQuantity()
	{
		int current = saveManager.GetInt(playerPref);
		quantityText.text = current.ToString();

	}
}
