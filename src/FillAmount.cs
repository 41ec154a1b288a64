/*
 * After Go is called, fills a UISprite from 0 to 1 over the given time, then holds it at 1.
 */
using UnityEngine;

public class FillAmount : MonoBehaviour
{
	public float time;

	float playTime;
	bool isPlay;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (isPlay == false)
		{
			return;
		}

		playTime += Time.deltaTime;

		// Once the elapsed time passes the duration, the fill is set to exactly 1 and updates
		// stop.
		if (time < playTime)
		{
			isPlay = false;
			GetComponent<UISprite>().fillAmount = 1;
		}
		else
		{
			GetComponent<UISprite>().fillAmount = playTime / time;
		}
	}

	public void Go(float t)
	{
		time = t;
		playTime = 0;
		isPlay = true;
	}
}
