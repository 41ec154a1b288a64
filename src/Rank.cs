/*
 * Writes server result text into the rank, best and world labels. Each method copies its text into
 * one label unchanged.
 */
using UnityEngine;

public class Rank : MonoBehaviour
{
	public UILabel lbRank;
	public UILabel lbBest;
	public UILabel lbWorld;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void ChangeRank(string text)
	{
		print("ChangeRank " + text);
		lbRank.text = text;
	}

	public void ChangeBest(string text)
	{
		lbBest.text = text;
	}

	public void ChangeWorld(string text)
	{
		lbWorld.text = text;
	}
}
