/*
 * Animates a UISprite by cycling sprite names built from format with index 1 to count, at fps
 * frames per second. The cycle starts each time the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class SpriteArrow : MonoBehaviour {
	public string format;
	public float fps;

	public int count;

	int index = 1;

	void OnEnable()
	{
		Play();
	}
	// Starts the animation each time the component is enabled
	void Play ()
	{
		if (fps > 0)
		{
			StartCoroutine(ChangeSprite(1 / fps));
		}
	}

	IEnumerator ChangeSprite(float delay)
	{
		yield return new WaitForSeconds(delay);

		GetComponent<UISprite>().spriteName = string.Format(format, index);
		index++;
		// After count the index wraps back to 1, so count 3 gives 1, 2, 3, 1.
		if (count < index)
		{
			index = 1;
		}

		StartCoroutine(ChangeSprite(1 / fps));
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
