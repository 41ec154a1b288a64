/*
 * Shows level time counting up from zero as minutes, seconds and hundredths in a UILabel, updated
 * every frame.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
	bool isPlay;

	float gameTime;
	// Use this for initialization
	void Start()
	{
		gameTime = 0;
	}

	// Update is called once per frame
	void Update()
	{
		gameTime += Time.deltaTime;

		ChangeTime((int)(gameTime * 100));
	}

	public void ChangeTime(int milliSecond)
	{
		// The argument is in hundredths of a second, so 12345 gives 02:03.45.
		int Min = milliSecond / 100 / 60;
		int Sec = (milliSecond / 100) % 60;
		int MSec = milliSecond % 100;

		UILabel label = GetComponent<UILabel>();
		if (label == null)
		{
			Debug.LogError("UILabel is null");
			return;
		}

		label.text = string.Format("{0:00}:{1:00}.{2:00}", Min, Sec, MSec);
	}

	public void Play()
	{
		isPlay = true;
	}
}
