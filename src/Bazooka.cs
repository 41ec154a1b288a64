/*
 * Keeps one projectile loaded at the muzzle and launches it along the main camera's view when
 * fired. Ready creates the projectile as a child of the muzzle. Shot detaches it, hands it to the
 * Force coroutine and clears the slot, so the next Ready loads a new one.
 */
using UnityEngine;

public class Bazooka : Gun {

	GameObject shotInstance ;

	public override void Ready()
	{
		base.Ready ();
		if (shotInstance == null) 
		{
			GameObject inst = (GameObject) Instantiate( shot ) ;
			inst.transform.position = muzzle.position;
			inst.transform.rotation = muzzle.rotation;
			inst.transform.parent = muzzle ;
			
			
			shotInstance = inst ;
		}
	}

	public override void Shot () {
		if (shot == null) {
			MessageManager.ShowMessage("shot is null.") ;
			return ;
		}
		if (isReady == false)
			return;

		if (bulletCount <= 0)
						return;

		if (shotInstance == null) 
		{
			Debug.LogError ("shotInstance is null");
			Ready ();
		}

		GameObject inst = shotInstance ;
		GameObject cam = GameObject.Find("_Main Camera") ;
		Vector3 vec = cam.transform.forward ;
		StartCoroutine (Force(inst, vec * force, delay));
		inst.transform.parent = null ;
		Shot shotComp = inst.GetComponent<Shot> ();
		shotComp.ShowEffect ();
		
		// A fired projectile is removed four seconds later, whether or not it hit anything.
		Destroy( inst, 4 ) ;

		shotInstance = null ;
		
		print("Shot!!!!" ) ;
		
		ShowEffect() ;
		
		audio.Play () ;
		
		if( 0 < shotDelay ){
			StartCoroutine(Ready (shotDelay) ); 					
			if( fillAmount != null )
			{
				fillAmount.Go (shotDelay);
			}
		}
		
		// The count is checked after ChangeBulletCount, so the shot that uses the last bullet also
		// starts ChangeDefault.
		ChangeBulletCount (bulletCount - 1) ;
		if (bulletCount <= 0)
			StartCoroutine (ChangeDefault ()) ;
	}



	// Use this for initialization
	void Start () {
		Init ();
		Ready ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
