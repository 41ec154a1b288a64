/*
 * Keeps the best score for each stage in a static array indexed by stage minus one. The array is
 * backed by the PlayerPrefs keys stage1, stage2 and so on, and by the server. Init fills it once
 * from local storage and then requests stages 1 to 3 from the server. Each reply sets its entry to
 * the larger of the server value and the stored local one.
 */
using UnityEngine;

public class Score : MonoBehaviour {

	static bool init ;
	public static int[] bestScore = null ;

	// Use this for initialization
	public static void Init () {
		if( init )
			return ;

		init = true ;
		bestScore = new int[Game.TotalStage] ;
		for( int i=0; i<Game.TotalStage; ++i )
		{
			bestScore[i] = PlayerPrefs.GetInt ("stage" + (i + 1)) ;
			Debug.Log ("bestScore[i] : " + bestScore[i]) ;
		}
		
		BestScoreFromServer (1) ;
		BestScoreFromServer (2) ;
		BestScoreFromServer (3) ;
	}

	public static int GetBestScore( int stage )
	{
		if( stage < 1 || Game.TotalStage < stage )
		{
			Debug.Log ("GetBestScore : Not valid value. stage = " + stage) ;
			return 0 ;
		}
		return bestScore[stage-1] ;
	}

	public static void SetBestScore( int stage, int score )
	{
		if( stage < 1 || Game.TotalStage < stage )
			return ;
		// An equal score passes this check and is written again, locally and to the server.
		if( score < bestScore[stage-1] )
			return ;

		bestScore[stage-1] = score ;
		// local
		string key = "stage" + stage ;
		PlayerPrefs.SetInt (key, score) ;
		// gameNetwork
		GameNetwork.SetData (SystemInfo.deviceUniqueIdentifier, key, score, null) ;
	}

	static void BestScoreFromServer( int stage )
	{
		GameNetwork.GetData (SystemInfo.deviceUniqueIdentifier, "stage" + stage, RecvGetData) ;
	}

	static void RecvGetData( string result )
	{
		if( result == null )
			return ;
		NGJson json = new NGJson(result) ;
		if( json.GetData(0, "r") == "y" )
		{
			string key = json.GetData(0, "key") ;
			string value = json.GetData(0, "value") ;
			// Skips the five letters of "stage", so the key stage2 gives stage 2.
			int stage = int.Parse(key.Substring (5)) ;
			int score = int.Parse (value) ;
			if( 0< stage && stage <= Game.TotalStage )
			{
				score = Mathf.Max (score, PlayerPrefs.GetInt (key)) ;
				bestScore[stage-1] = score ;
			}
		}
	}

	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
