using UnityEngine;

public class Exit : MonoBehaviour {

	public enum BUTTONSTATE
	{
		OK, 
		CANCEL,
		LAST,
	}
	public BUTTONSTATE m_eState = BUTTONSTATE.LAST;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Called by NGUI on click: OK quits the app, CANCEL removes the whole dialog by destroying its
	/// root.
	/// </summary>
	private void OnClick()
	{
		switch( m_eState )
		{
		case BUTTONSTATE.OK:
			Application.Quit() ;
			break;
		case BUTTONSTATE.CANCEL:
			DestroyObject( transform.root.gameObject) ;
			break;
		}
	}
}
