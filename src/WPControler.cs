/*
 * Moves an object along a chain of child transforms under wp named WP_1, WP_2 and so on. Start
 * places it at WP_1 and aims it at WP_2. Update walks toward each waypoint in turn, turning at up
 * to rotSpeed. At the end of the route it destroys the object and, when suicide is set, damages
 * the player.
 */
using UnityEngine;

public class WPControler : MonoBehaviour {
	
	public int demage ;
	public float speed ;
	public float rotSpeed ;
	
	public Transform wp ;
	int index = 1 ;
	
	Transform GetNextWP()
	{
		// Pre-increments, so with index 1 the first call returns WP_2. A name that is not found
		// returns null, which ends the route.
		return wp.FindChild ("WP_" + (++index)) ;
	}
	
	public Transform nextWP ;
	
	bool isStop ;
	
	public bool suicide = true ;
	
	public void Stop()
	{
		isStop = true ; 
	}
	public void Go()
	{
		isStop = false ;
	}
	
	// Use this for initialization
	void Start () {
		if( wp != null )
		{
			// set zero wp
			Transform zeroWP =  wp.FindChild ("WP_"+index).transform ;
			transform.position = zeroWP.position ;
			
			// set rotation
			nextWP = GetNextWP();
			Vector3 vec = nextWP.position - zeroWP.position ;
			transform.Rotate (new Vector3(0, NGMath.ContAngle180( transform.forward, vec ), 0)) ;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( isStop == true )
			return ;

		if( nextWP != null )
		{
			
			Vector3 targetVec = nextWP.position - transform.position;
			float sqrDist = targetVec.sqrMagnitude; 
			targetVec.Normalize () ;
			Vector3 speedVec = targetVec * speed * Time.deltaTime ;
			
			// If this frame's step would pass the waypoint, the object snaps onto it and targets
			// the next one instead.
			if( sqrDist < speedVec.sqrMagnitude ){
				transform.position = nextWP.position ;
				nextWP = GetNextWP();
				if( nextWP == null ){
					Destroy (gameObject) ;
					if( suicide == true )
					{
						LifeManager lifeManager = GameObject.Find ("Life Manager").GetComponent<LifeManager>() ;
						lifeManager.Demage( demage ) ;
					}
				}
			}else{
				transform.position += targetVec * speed * Time.deltaTime ;
			}
			
			float diff = NGMath.ContAngle180( transform.forward, targetVec);
			if( diff < -0.05f || 0.05f < diff )
			{
				float dx = Mathf.Sign ( diff ) * rotSpeed * Time.deltaTime ;
				if( Mathf.Abs ( diff ) < Mathf.Abs ( dx ) )
				{
					dx = diff ;
				}
				transform.Rotate ( new Vector3(0, 1,0), dx ) ;
			}
		}
	}
}
