/*
 * Switches the in-game UI between the game, pause, game-over and result panels, sets the main
 * camera's zoom, and handles the Escape key. Start finds the panels by name and keeps them in
 * static fields, so the static Show methods only work after Start has run in the scene. Each Show
 * method hides all four panels, then activates one. Timer and KillPoint are looked up by name on
 * first use and cached in statics.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{
	public float zoomInFOV;
	public float zoomOutFOV;

	public GameObject goZoomIn;
	public GameObject goZoomOut;

	static bool zoomIn;

	public static GameObject goGamePanel;
	public static GameObject goResultPanel;
	public static GameObject goPausePanel;
	public static GameObject goGameOver;

	// Use this for initialization
	void Start()
	{
        goGamePanel = GameObject.Find("Panel Game");
		goResultPanel = GameObject.Find("Panel Result");
		goPausePanel = GameObject.Find("Panel Pause");
		goGameOver = GameObject.Find("Sprite GaemOver");

		ZoomOut();
		ShowGame();
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// The first Escape press creates the exit prompt from Resources. A second press while
			// the prompt exists quits the application.
			if (null == GameObject.Find("UI Exit"))
			{
				GameObject Exit = Instantiate(Resources.Load("Prefabs/UI Exit")) as GameObject;
				Exit.name = "UI Exit";
			}
			else
			{
				Application.Quit();
			}
		}
	}

	static UILabel _lbKillPoint;

	static Timer _timer;
	public static Timer timer
	{
		get
		{
			if (_timer == null)
			{
				_timer = GameObject.Find("Label time").GetComponent<Timer>();
			}

			return _timer;
		}
	}

	static KillPoint _killPoint;
	public static KillPoint GetKillPoint()
	{
		if (_killPoint == null)
		{
			_killPoint = GameObject.Find("UI Root").GetComponent<KillPoint>();
		}

		return _killPoint;
	}

    public void OnClickGameOverOK()
    {
       ShowResult();              

    }

	public static void ShowGame()
	{
		HidePanel();

		goGamePanel.SetActive(true);
		// Each screen change is logged to analytics as the scene name plus a suffix.
		GoogleAnalytics.instance.LogScreen(Application.loadedLevelName + " - Play");

	}

	public static void ShowGameOver()
	{
		HidePanel();

		goGameOver.SetActive(true);
		GoogleAnalytics.instance.LogScreen(Application.loadedLevelName + " - GameOver");
	}

	public static void ShowResult()
	{
		HidePanel();

		goResultPanel.SetActive(true);
		GoogleAnalytics.instance.LogScreen(Application.loadedLevelName + " - Result");

	}

	public static void ShowPause()
	{
		HidePanel();

		goPausePanel.SetActive(true);
	}

	public void GoMain()
	{
		Application.LoadLevel("Main");
	}

	public void OnClickPause()
	{
		ShowPause();
		// A timeScale of 0 freezes time-based updates until Resume or Restart sets it back to 1.
		Time.timeScale = 0;
	}

	public void OnClickStage()
	{
		Application.LoadLevel(0);
		Time.timeScale = 1;
	}

	public void Resume()
	{
		ShowGame();
		Time.timeScale = 1;
	}

	public void Restart()
	{
		Time.timeScale = 1;
		// This loads the scene named "Game" followed by the current scene's build index, so scene
		// names must match their indices.
		Application.LoadLevel("Game" + Application.loadedLevel);
	}

	public void ZoomIn()
	{
		GameObject go;
		go = GameObject.Find("_Main Camera");

		// Only one of the two zoom buttons is active at a time, and it offers the opposite zoom.
		go.camera.fieldOfView = zoomInFOV;

		goZoomIn.SetActive(false);
		goZoomOut.SetActive(true);
		zoomIn = true;
	}

	public void ZoomOut()
	{
		GameObject go;
		go = GameObject.Find("_Main Camera");

		go.camera.fieldOfView = zoomOutFOV;

		goZoomIn.SetActive(true);
		goZoomOut.SetActive(false);
		zoomIn = false;
	}

	public static bool IsZoomIn()
	{
		return zoomIn;
	}

	static void HidePanel()
	{
		goGamePanel.SetActive(false);
		goResultPanel.SetActive(false);
		goPausePanel.SetActive(false);
		goGameOver.SetActive(false);
	}

	public static void ShowDemageEffect()
	{
		GameObject go = GameObject.Find("Sprite Demage");
		if (go == null)
		{
			return;
		}

		go.GetComponent<Demage>().Show();
	}
}
