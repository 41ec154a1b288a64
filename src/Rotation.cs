/*
 * Turns this object from touch drags each frame. Drag distance, as a fraction of screen size,
 * builds a pending angle that is paid out at a fixed speed. The result is kept within a yaw and
 * pitch window. Zoom quarters both the speed and the drag angle, and Space fires the object named
 * Gun.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
	public float rotAngle ;
	public string text ; 
	public float rotateSpeedEditor = 30.0f ;
	public float rotateSpeed = 10.0f ;
	public bool useMouse = true ;
    bool bStart;

    void Start(){
	}
    Vector2 lastPosition;
    float wantedAngleX,wantedAngleY;
    void OnGUI(){
    }
    void Update(){
    	
		float speed = rotateSpeed ;
		float angle = rotAngle ;
		if( GUIManager.IsZoomIn() )
		{
			speed *= 0.25f ;
			angle *= 0.25f ;
		}

		float dx = speed * Time.deltaTime * Input.GetAxis("Horizontal");
		float dy = speed * Time.deltaTime * -Input.GetAxis("Vertical");
	
		if(Input.touchCount > 0 ){
			bStart = true;
			for(int i=0; i< Input.touchCount; i++){
				if( Input.GetTouch(i).phase == TouchPhase.Moved){
					Vector2 delta = Input.GetTouch(i).deltaPosition;
					dx = speed * Time.deltaTime * delta.x / Screen.width;
					dy = speed * Time.deltaTime * -delta.y / Screen.height;

					wantedAngleX += angle * delta.x / Screen.width;
					wantedAngleY -= angle * delta.y / Screen.height;
				}
			}
		}

		// Each frame moves at most speed times deltaTime toward zeroing the pending angle. With
		// speed 10 and deltaTime 0.02 the step is 0.2, so a pending 0.1 is paid out whole.
		dx = speed * Time.deltaTime * Mathf.Sign( wantedAngleX) ;
		dy = speed * Time.deltaTime * Mathf.Sign( wantedAngleY) ;
		if( Mathf.Abs( wantedAngleX) < Mathf.Abs(dx) ){
			dx = wantedAngleX;
		}
		wantedAngleX -= dx;
		if( Mathf.Abs( wantedAngleY) < Mathf.Abs(dy) ){
			dy = wantedAngleY;
		}
		wantedAngleY -= dy;

		// camera angle
		if ( dx < 0 ){
			// Yaw is kept out of the band between 60 and 300 degrees. At yaw 302, a step of -5
			// would land on 297, so dx becomes -2 and yaw stops at 300.
			if( 60 < camera.transform.eulerAngles.y + dx && camera.transform.eulerAngles.y + dx < 300 ){
				dx = 300 - camera.transform.eulerAngles.y ;
			}
		}else if ( 0 < dx ){
			if( 60 < camera.transform.eulerAngles.y + dx && camera.transform.eulerAngles.y + dx < 300 ){
				dx = 60 - camera.transform.eulerAngles.y  ;
			}
		}

		// Pitch is limited the same way, outside 50 to 330 degrees.
		if ( dy < 0 ){
			if( 50 < camera.transform.eulerAngles.x + dy && camera.transform.eulerAngles.x + dy < 330 ){
				dy = 330 - camera.transform.eulerAngles.x ;
			}
		}else if ( 0 < dy ){
			if( 50 < camera.transform.eulerAngles.x + dy && camera.transform.eulerAngles.x + dy < 330 ){
				dy = 50 - camera.transform.eulerAngles.x ;
			}
		}
	
		//Rotate 
		transform.RotateAround (transform.position, new Vector3(0,1,0), dx);
		transform.Rotate (dy, 0, 0);	

		if( Input.GetKeyDown("space") )
		{
			GameObject obj = GameObject.Find("Gun") ;
			if( obj == null )
			{
				Debug.LogError ("gun is null.") ;
			}
			else
			{
				Gun gun = obj.GetComponent<Gun>() ;
				if( gun != null )
				{
					gun.Shot () ;
				}
			}
		}
    }
}
