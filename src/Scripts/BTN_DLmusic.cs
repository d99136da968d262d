/*
 * Hidden unless Brazil mode is on. The button is centred horizontally on screen via the
 * grandparent's camera, keeping its y and z, and opens a link on click.
 */
using UnityEngine;

public class BTN_DLmusic : MonoBehaviour
{
	void Start()
	{
		if(!Automata.I.is_BrazilMode)
			gameObject.SetActive(false);
		float x = Screen.width/2f;
		Vector3 bottom_middle = transform.parent.parent.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(x, 0, 0));
		transform.position = new Vector3(bottom_middle.x, transform.position.y, transform.position.z);
	}

	void Update()
	{

	}

	void OnClick()
	{
		Application.OpenURL("https://music.example/download");
	}
}
