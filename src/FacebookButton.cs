/*
 * Opens a fixed web page in the browser when the attached UI element is clicked.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnClick()
	{
		Application.OpenURL("http://www.facebook.com/examplegame");
	}
}
