/*
 * Shows hit points as a row of bar instances, one per point, and turns bars on or off when
 * ChangeHP sets the static hp. fullHP must be set before Start.
 */
using UnityEngine;

public class HP : MonoBehaviour
{
	public GameObject bar;

	public static int hp;
	public static int fullHP;

	static GameObject[] bars;

	// Use this for initialization
	void Start()
	{
        bars = new GameObject[fullHP];

		for (int i = 0; i < fullHP; i++)
		{
			bars[i] = (GameObject)Instantiate(bar);
			bars[i].transform.parent = transform;
			// Bars sit 12 units apart starting at x = -123, so the third bar is at -99.
			bars[i].transform.localPosition = new Vector3(-123 + i * 12, 0, 0);
			bars[i].transform.localScale = new Vector3(1, 1, 1);
		}

		hp = fullHP;
	}

	// Update is called once per frame
	void Update()
	{

	}

	public static void ChangeHP(int p)
	{
		hp = p;
		// For example, hp 3 of 5 shows bars 0 to 2 and hides bars 3 and 4.
		for (int i = 0; i < fullHP; i++)
		{
			if (i < hp)
			{
				bars[i].SetActive(true);
			}
			else
			{
				bars[i].SetActive(false);
			}
		}
	}
}
