/*
 * Fades a UISprite's alpha from fromAlpha to toAlpha over duration seconds after Show. It then
 * fades the alpha back over the same duration by switching itself to Hide.
 */
using UnityEngine;

public class Demage : MonoBehaviour
{
	enum State
	{
		Stop,
		Show,
		Hide,
	}

	public float fromAlpha;
	public float toAlpha;
	public float duration;

	private float playTime;

	State state;

	public void Show()
	{
		playTime = 0;
		state = State.Show;
	}

	public void Hide()
	{
		state = State.Hide;
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (state == State.Show)
		{
			if (playTime < duration)
			{
				playTime += Time.deltaTime;
				// This is a linear blend. For example, going from 0 to 0.8 over 0.5 s gives 0.4
				// when playTime is 0.25.
				float alpha = fromAlpha + (toAlpha - fromAlpha) * playTime / duration;
				UISprite sprite = GetComponent<UISprite>();
				sprite.alpha = alpha;
			}
			else
			{
				// Resetting playTime lets the Hide phase run its own fade from zero.
				playTime = 0;
				Hide();
			}
		}
		else if (state == State.Hide)
		{
			if (playTime < duration)
			{
				playTime += Time.deltaTime;
				float alpha = fromAlpha + (toAlpha - fromAlpha) * (1 - playTime / duration);
				UISprite sprite = GetComponent<UISprite>();
				sprite.alpha = alpha;
			}
		}

	}
}
