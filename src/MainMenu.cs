/*
 * Hides both menu panels and downloads config. It then shows the main panel, or the notice panel
 * through ExitAd when config gives a notice url.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public GameObject main ;
	public GameObject notice ;
	
	public void OnClickExit()
	{
		// Closing the notice hides both panels before reopening the main one.
		Hide() ;
		main.SetActive(true) ;
	}
	
	public void FinishedDownload( string error )
	{
		if (error == null || error.Length == 0) 
		{
			string url = Config.GetValue ("Notice", "url");
			string link = Config.GetValue ("Notice", "link");
			if( url == null || url.Length == 0 )
			{
				Hide() ;
				main.SetActive(true) ;
			}else{
				notice.SetActive(true) ;
				ExitAd exitAd = notice.GetComponent<ExitAd>() ;
				exitAd.Show (url, link) ;
			}
		}
		else
		{
			// A failed download still shows the main panel, so the menu stays usable.
			main.SetActive(true) ;
			// error
			print ("Config download fail : " + error) ;
		}
	}

	void Hide()
	{
		main.SetActive(false) ;
		notice.SetActive(false) ;
	}
	
	// Use this for initialization
	void Start () {
		Hide() ;
		Config config = GetComponent<Config> () ;
		StartCoroutine (config.Download (FinishedDownload)) ;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
