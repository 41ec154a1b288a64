/*
 * Spawns the bullet prefab at firePos again and again, waiting a random time between minTime and
 * maxTime before each shot.
 */
using UnityEngine;
using System.Collections;

public class FireBullet : MonoBehaviour
{
	public GameObject bullet; //총알 프리팹
	public Transform firePos; //총알 발사 위치
	public float speed = 2.5f; //나가는 속도 + 이동시 계산됨
	public float delay = 1f; //나가는 시간간격
	public float minTime = 1f;
	public float maxTime = 3f;

	// Use this for initialization
	void Start()
	{
		StartCoroutine(CreateBullet());
	}

	IEnumerator CreateBullet()
	{
		float waitTime = Random.Range(minTime, maxTime);
		yield return new WaitForSeconds(waitTime);

		Instantiate(bullet, firePos.position, firePos.rotation);
		// Each coroutine starts the next one, so firing goes on until the object is destroyed.
		StartCoroutine(CreateBullet());
	}
}
