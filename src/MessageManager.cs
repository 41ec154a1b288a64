/*
 * Stores the latest message in a static field and logs an error.
 */
using UnityEngine;

public class MessageManager {
	
	public static string text ;

	public static void ShowMessage( string t )
	{
		text = t;
		Debug.LogError ("shot is null");
	}

	void Start () {
	}
	
	void Update () {
	}
}
