/*
 * Start button handler on the main panel; it switches the menu to the stage panel.
 */
using UnityEngine;

public class MainPanel : MonoBehaviour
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

	public void OnClickStart()
	{
        main.Show(MainGUI.State.Stage);
	}
}
