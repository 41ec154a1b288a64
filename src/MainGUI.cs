/*
 * Drives the main menu by showing one panel per State. The state is kept in a static field, so it
 * persists when the scene is loaded again. The menu also downloads a Config to decide whether to
 * show a notice image. Escape opens an exit prompt, and the share button is hidden when the
 * Prefabs/ChinaVersion resource exists.
 */
using UnityEngine;

public class MainGUI : MonoBehaviour
{
	public enum State
	{
		Main,
		Stage,
	}

	public GameObject[] panels;
	public GameObject notice;

    public UISprite m_uspFacebook;

	public static State state;

	// Use this for initialization
	void Start()
	{
		Score.Init();
		// Show is called without ignore, so the stored state's panel is activated on every load.
		Show(state);

		Config config = GetComponent<Config>();
		StartCoroutine(config.Download(new Config.FinishDownload(FinishedDownload)));

        if (null != m_uspFacebook)
        {
            if(null == Resources.Load("Prefabs/ChinaVersion"))
            {
                m_uspFacebook.gameObject.SetActive(true);
            }
            else
            {
                m_uspFacebook.gameObject.SetActive(false);
            }
        }
    }
    

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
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

	public void FinishedDownload(string error)
	{
		if (error == null || error.Length == 0)
		{
			string url = Config.GetValue("Notice", "url");
			string link = Config.GetValue("Notice", "link");

			if (url == null || url.Length == 0)
			{
				Show(state, true);
			}
			else
			{
				notice.SetActive(true);
				ExitAd exit = notice.GetComponent<ExitAd>();
				exit.Show(url, link);
			}
		}
	}

	public void Show(State s, bool ignore = false)
	{
		// With ignore set, a request for the current state does nothing.
		if (ignore && state == s)
		{
			return;
		}

		state = s;
		Hide();
		// panels must follow the order of State, with Main at 0 and Stage at 1.
		panels[(int)s].SetActive(true);
		GoogleAnalytics.instance.LogScreen(Application.loadedLevelName + " - " + s.ToString());

	}

	void Hide()
	{
		foreach (GameObject go in panels)
		{
			go.SetActive(false);
		}
	}
}
