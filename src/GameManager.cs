/*
 * Starts a play session: it loads best scores, downloads config, sets up ads and a timed banner,
 * and runs an endless loop that drops a random supply at a random spawn point. Restart stops every
 * coroutine before it reruns Start, which ends the supply loop and the banner timer. OnFire passes
 * the fire input to whichever gun WeaponManager reports as current.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	public GameObject[] supplies ;
	public Transform[] positions ;

	public float interval = 0;

	public float bannerTime ;

	static GameObject _mainCamera;
	/// <summary>
	/// The camera is looked up by name on first use and then cached. It is searched for again only
	/// after the cached object has been destroyed.
	/// </summary>
	public static GameObject mainCamera
	{
		get {
			if( _mainCamera == null ){
				_mainCamera = GameObject.Find("_Main Camera");
			}
			return _mainCamera;
		}
	}

	public IEnumerator Supply( float delay ){
		yield return new WaitForSeconds( delay );

			int index = Random.Range(0, supplies.Length);
			int indexPosition = Random.Range(0, positions.Length);
			
			Instantiate (supplies[index], positions[indexPosition].position, Quaternion.identity);
		
		// Each run schedules the next, so supplies keep arriving every interval seconds until
		// StopAllCoroutines.
		StartCoroutine( this.Supply (interval) );
	}

	/// <summary>
	/// Start runs again as a whole, after the running supply loop and banner timer are stopped.
	/// </summary>
	public void Restart()
	{
		StopAllCoroutines() ;
		Start() ;
	}

	public void OnFire()
	{
		WeaponManager weaponManager = GetComponent<WeaponManager> (); 
		if (weaponManager == null) 
		{
			Debug.Log ("WeaponManager is null");
			return; 
		}

		Gun gun = weaponManager.GetCurrWeapon ();
		if (gun != null) 
		{
			gun.Shot ();
		}
	}

	string text ;

	public void Print( string text )
	{
		this.text = text ;
	}

	IEnumerator HideBanner( float delay )
	{
		print ("HideBanner") ;
		yield return new WaitForSeconds( delay );
		NGAdmob.Hide () ;
	}

	void ShowBanner()
	{
		int showTime = Config.GetInt ("AdMob", "bannerTime");
		// A bannerTime below 1 skips the banner. Otherwise the banner hides after that many
		// seconds.
		if (showTime < 1)
			return;
		NGAdmob.Show ();
		text = "ShowBanner : " + showTime ;
		StartCoroutine (HideBanner (showTime));
	}

	void OnGUI()
	{
	}

	void Start() {

		print("GameManager:Start") ;


		// rank
		Score.Init ();
		
		Config config = GetComponent<Config> () ;
		StartCoroutine (config.Download (null)) ;

		NGAdmob.Init ();
		NGAdmob.RequestInterstitial ();

		ShowBanner ();
		StartCoroutine( this.Supply (interval) );

		GameNetwork.PlayLog (SystemInfo.deviceUniqueIdentifier, null) ;
	}

	
	// Update is called once per frame
	void Update () {
	    
	}
}
