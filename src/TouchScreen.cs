/*
 * Turns the assigned camera from drag deltas scaled by rotateSpeed and frame time. Its yaw is kept
 * out of the 60 to 300 degree band and its pitch out of the 50 to 330 band.
 */
using UnityEngine;

public class TouchScreen : MonoBehaviour {

	public Transform camera ;
	public float rotateSpeed = 30.0f ;
	Vector2 oldMousePosition ;
	string text ;


	public void OnDrag( Vector2 delta )
	{
		print ("OnDrag") ;

		float dx = rotateSpeed * Time.deltaTime * delta.x ;
		float dy = rotateSpeed * Time.deltaTime * -delta.y ;
		
		// camera angle
		if ( dx < 0 ){
			if( 60 < camera.transform.eulerAngles.y + dx && camera.transform.eulerAngles.y + dx < 300 ){
				dx = 300 - camera.transform.eulerAngles.y ;
			}
		}else if ( 0 < dx ){
			// A step that would enter the band is shortened to stop at its edge. At yaw 55, a step
			// of 10 becomes 5 and ends at 60.
			if( 60 < camera.transform.eulerAngles.y + dx && camera.transform.eulerAngles.y + dx < 300 ){
				dx = 60 - camera.transform.eulerAngles.y  ;
			}
		}
		
		if ( dy < 0 ){
			if( 50 < camera.transform.eulerAngles.x + dy && camera.transform.eulerAngles.x + dy < 330 ){
				dy = 330 - camera.transform.eulerAngles.x ;
			}
		}else if ( 0 < dy ){
			if( 50 < camera.transform.eulerAngles.x + dy && camera.transform.eulerAngles.x + dy < 330 ){
				dy = 50 - camera.transform.eulerAngles.x ;
			}
		}
		
		camera.RotateAround (camera.position, new Vector3(0,1,0), dx);
		camera.Rotate (dy, 0, 0);	
		
		text = "OnDrag " + Time.realtimeSinceStartup ;
	}

	void OnGUI()
	{
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
