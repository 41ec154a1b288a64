/*
 * Tracks player health and ends the run when it runs out. Life is static, so every instance shares
 * it, and Start resets it to maxLife. Demage lowers it, pushes it to the HP display and calls
 * GameOver once it reaches zero. GameOver shows the game over screen and may show a full screen
 * ad. It also saves the stage's best score and asks the server for ranks, whose replies arrive
 * through the Recv callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic ;

public class LifeManager : MonoBehaviour {
	public GameObject bombEffect ;

	public bool noDemage = false ;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	static int maxLife = 25 ;
	static int life = maxLife ;


	public void EmptyLife()
	{
	}

	public static void AddHP( int add )
	{
		// Healing is capped at maxLife, so at 20 life, adding 10 gives 25.
		life = Mathf.Min (maxLife, life + add);
		HP.ChangeHP ( life );
	}

	public void Demage( int demage )
	{
		// With noDemage set, a hit still refreshes HP and plays the damage effect, only with zero
		// damage.
		if (noDemage)
			demage = 0;

		// Once life is at or below zero, further hits are ignored, so GameOver runs only once per
		// life.
		if (life <= 0)
			return;


		life -= demage ;
		
		HP.ChangeHP (life);


		GUIManager.ShowDemageEffect ();

		if( life <= 0)
		{
			GameOver ();

		}
	}

	public void ShowFullAd()
	{
		Debug.LogError ("ShowFullAd - GameOver");
		NGAdmob.RequestInterstitial ();
		StartCoroutine (DisplayInterstitial (0.5f) );
	}

	IEnumerator DisplayInterstitial( float delay )
	{
		yield return new WaitForSeconds( delay );
		if (NGAdmob.isInterstitialReady ()) 
		{
			NGAdmob.DisplayInterstitial () ;
		} else {
			// Polls again every 0.3 seconds until an interstitial is ready, with no limit on
			// retries.
			StartCoroutine (DisplayInterstitial (0.3f) );
		}
	}

	void GameOver()
	{
		GUIManager.ShowGameOver () ;


		// ads
		int fullRate = Config.GetInt ("AdMob", "fullRate");
		
		
		GameManager gameManager = GameObject.Find ("GameManager").GetComponent<GameManager>();
		
		// Range(0, 100) gives 0 to 99, so a fullRate of 0 never shows an ad and 100 always shows one.
		if (Random.Range (0, 100) < fullRate) 
		{
			ShowFullAd () ;	
		} 


		string deviceUID = SystemInfo.deviceUniqueIdentifier ;
		// rank
		if (PlayerPrefs.GetInt ("NewRank") != 1) {
			// The NewRank flag makes the server score fetch happen only once per device.
			GameNetwork.GetScore (deviceUID, RecvGetScore);
			PlayerPrefs.SetInt ("NewRank", 1);
		}

		// The loaded scene index serves as the stage number, and Score ignores stages outside 1 to
		// TotalStage.
		int stage = Application.loadedLevel ;
		string key = "stage" + stage ;
		int score = GUIManager.GetKillPoint().GetTotal() ;

		// BEST SCORE
		if( Score.GetBestScore( stage ) < score )
		{
			Score.SetBestScore (stage, score) ;
		}
		Rank rank = GameObject.Find ("UI Root").GetComponent<Rank>();
		rank.ChangeBest ( Score.GetBestScore( stage ).ToString() ) ;

		// RANK
		GameNetwork.GetDataRank (deviceUID, key, RecvGetRank);
		GameNetwork.GetDataTopRank (key, 1, RecvGetTopRank);
	}
	void RecvGetScore( string result )
	{
	if (result == null)
	return ;
	NGJson json = new NGJson(result) ;
	if( json.GetData(0, "r") == "y" )
	{
	int score = int.Parse( json.GetData(0, "score") ) ;
	// The server score is stored as the best score for stage 1.
	Score.SetBestScore (1, score) ;
	}
	}
	
	
	void RecvGetRank( string result)
	{
		if (result == null)
			return ;
		NGJson json = new NGJson(result) ;
		if( json.GetData(0, "r") == "y" )
		{
			Rank rank = GameObject.Find ("UI Root").GetComponent<Rank>();
			rank.ChangeRank( json.GetData(0, "rank") ) ;
		}
	}
	void RecvGetTopRank( string result)
	{
		if (result == null)
			return ;
		print ("RecvGetTopRank :" + result) ;
		NGJson json = new NGJson(result) ;
		if( json.GetData(0, "r") == "y" )
		{
			Rank rank = GameObject.Find ("UI Root").GetComponent<Rank>();
			rank.ChangeWorld( json.GetData(0, "value") ) ;
		}
	}


	void OnTriggerEnter ( Collider other ){
		if( other.tag == "EnemyShot" )
		{
			ShotEnemy shot = other.GetComponent<ShotEnemy>() ;
			if( shot != null )
			{
				Demage( shot.demage );
			}
		}
	}

	// Use this for initialization
	void Start () {
		life = maxLife ;
		HP.fullHP = maxLife ;
		
		print ("SystemInfo.deviceUniqueIdentifier = " + SystemInfo.deviceUniqueIdentifier) ;
	}
}
