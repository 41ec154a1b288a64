/*
 * Keeps the camera at the fixed offset from the Player-tagged object that it had at start.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	private GameObject player; //플레이어 정보를 받음		
	private Vector3 offset; //처음 위치 값을 이용
	// Use this for initialization
	void Start()
	{
		player = GameObject.FindWithTag("Player"); //플레이어 위치
		offset = player.transform.position - transform.position;
	}

	// Update is called once per frame
	void Update()
	{
	}

	void LateUpdate()
	{
		// This runs in LateUpdate, so the player has already moved this frame before the camera
		// follows.
		transform.position = player.transform.position - offset;
	}
}
