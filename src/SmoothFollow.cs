/*
 * Places the camera in each LateUpdate on an orbit around a target. Its direction comes from a
 * pitch angle and a yaw offset added to the target's yaw, and its distance eases toward
 * wantedDistance. It looks at a point height plus targetHeight above the target. Drag, Rotate and
 * ChangeDistance only change these values, and LateUpdate applies them after the target has moved
 * that frame.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	
	public UnityEngine.GUIText textDebug ;
	
	public Transform target;
	private float distance = 15.0f;
	public float height = 2.0f;
	public float targetHeight = 1.0f ;
	public float rotationX ;
	public float rotationY ;
	private float angle = 45.0f ;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	private float maxDistance = 24.0f ;
	private float minDistance = 15.0f ;
	private float wantedDistance ;
	public float distanceSpeed = 15.0f ;

	private float dragSpeedX = 10.0f ;
	private float dragSpeedY = 10.0f ;
	
	private bool enablePanning = false ;
	private Vector2 oldPosition ;
	
	public float GetMaxDistance()
	{
		return maxDistance ;
	}
	public float GetMinDistance()
	{
		return minDistance ;
	}
	public void ChangeDistance( float dist )
	{
		print ("ChangeDistanceChangeDistanceChangeDistanceChangeDistance " + dist) ;
		// The requested distance is not clamped to the limits that GetMinDistance and
		// GetMaxDistance report.
		wantedDistance = dist ;
	}

	public void StartPan( Vector2 position )
	{
		oldPosition = position ;
	}

	public void DragStart( Vector2 position )
	{
		oldPosition = position ;
		enablePanning = true ;
	}
	public void Drag( Vector2 position ){
		if( enablePanning == false )
			return ;

		Vector2 delta = position - oldPosition ;
		oldPosition = position ;

		float dx = delta.x ;
		float dy = delta.y ;

		rotationY	+= dx * dragSpeedX * Time.deltaTime; 
		angle 		+= dy * dragSpeedY * Time.deltaTime;
		// Pitch stays between 20 and 80 degrees during drags.
		angle = Mathf.Min (Mathf.Max (20, angle), 80) ;

	}
	public void DragEnd()
	{
		enablePanning = false ;
	}

	public void Rotate( float x, float y )
	{
		// Unlike Drag, this sets yaw outright while still adding to pitch, and it clamps neither.
		rotationY 		= x ; 
		angle 		+= y;
	}

	void Start () {
		wantedDistance = distance ;
	}

	public void EnablePanning( bool enable )
	{
		enablePanning = enable ;
	}

	void DebugPrint( string text )
	{
		if( textDebug )
			textDebug.text = text ;
	}

	void Update () {
	}

	void LateUpdate () {
		if (!target)
			return;

		float wantedRotationAngle = target.eulerAngles.y + rotationY ;
		float wantedHeight = target.position.y + height ;
		
		if( wantedDistance != distance )
		{
			// Distance moves distanceSpeed units per second and snaps to the goal once it passes
			// it. Going from 15 toward 24 with speed 15 and deltaTime 0.02, it gains 0.3 per
			// frame.
			float sign = Mathf.Sign ( wantedDistance - distance );
			distance += Time.deltaTime * distanceSpeed * sign ; 
			if( sign != Mathf.Sign ( wantedDistance - distance ) )
			{
				distance = wantedDistance ;
			}
		}

		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (angle, wantedRotationAngle, 0);
	
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position ;

		// Always look at the target
		Vector3 lookPoint = target.transform.position ;
		lookPoint.y = wantedHeight + targetHeight ;

		transform.position -= (currentRotation * Vector3.forward * distance );
		transform.LookAt (lookPoint); 
	}
}
