/*
 * Loads the stage scene after showing a loading object. Clicks are ignored while the exit prompt
 * is open and after the first click.
 */
using UnityEngine;
using System.Collections;

public class StartButton : MonoBehaviour
{
	public int stage;
	public GameObject loading;

	bool bClick;
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
	public void OnClick()
	{
		if (null != GameObject.Find("UI Exit"))
		{
			return;
		}

		if (bClick)
		{
			return;
		}

		bClick = true;

		loading.SetActive(true);

		StartCoroutine(LoadLevel());
	}

	IEnumerator LoadLevel()
	{
		// The half-second wait lets the loading object appear before the scene load starts.
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(stage);
	}
}
