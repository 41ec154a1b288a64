/*
 * Holds the stage count and a cached lookup of the object named GameManager.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
	public const int TotalStage = 3;

	public static GameObject _gameManager;
	public static GameObject GameManager
	{
		get
		{
			// A destroyed Unity object compares equal to null, so after a scene load the new
			// GameManager is found again.
			if (_gameManager == null)
			{
				_gameManager = GameObject.Find("GameManager");
			}

			return _gameManager;
		}
	}
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

}
