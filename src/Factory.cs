/*
 * Spawns enemies on a timeline. Each FactoryData entry gives a spawn time and a prefab, and
 * entries that share a time spawn together. Each enemy follows this object's waypoints and is
 * parented under the Enemy object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FactoryData
{
	public float time ; 
	public GameObject enermy ;
}

public class Factory : MonoBehaviour {
	
	public GameObject attackArea ;



	public FactoryData[] datas ;

	int index ;
	float currTime ;

	public void CreateWithIndex(int index)
	{
		FactoryData data = datas [index];
		if (data == null) 
		{
			Debug.Log ("CreateWithIndex : index = " + index + " name = " + name);
		}
		GameObject g = (GameObject)Instantiate(data.enermy);
		WPControler wpCon = g.GetComponent<WPControler>();
		wpCon.wp = transform ;
		
		GameObject p = GameObject.Find ("Enemy");
		
		g.transform.parent = p.transform ;

		if (attackArea != null) 
		{
			Enemy enemy = g.GetComponent<Enemy>(); 
			enemy.attackArea = attackArea ; 
		}
	}

	IEnumerator CreateObject( float delay ){
		yield return new WaitForSeconds( delay );
		// Entries are read as sorted by time. With times 2, 2 and 5, the first wait is 2 seconds
		// and entries 0 and 1 spawn in one pass. The coroutine then restarts with a 3 second wait.
		do {
			CreateWithIndex( index ) ;
			index ++;
			if( datas.Length <= index )
				break ;
		} while ( datas[index].time <= datas[index-1].time );
	
		if( index < datas.Length )
		{
			float nextDelay = datas[index].time - datas[index-1].time;
			StartCoroutine( CreateObject(nextDelay) ) ; 
		}
	}
	
	// Use this for initialization
	void Start () {
		if (0 < datas.Length) {
			StartCoroutine (CreateObject (datas [0].time)) ;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
