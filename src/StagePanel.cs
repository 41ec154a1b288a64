/*
 * Back button handler on the stage panel; it returns the menu to the main panel.
 */
using UnityEngine;

public class StagePanel : MonoBehaviour
{
    public MainGUI main;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void OnClickBack()
	{
		main.Show(MainGUI.State.Main);
	}
}
