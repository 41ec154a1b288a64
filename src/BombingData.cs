/*
 * Serializable, so the inspector can edit its time, transform and sound flag.
 */
using UnityEngine;

[System.Serializable]
public class BombingData
{
	public float time ;
	public Transform transform ;
	public bool sound ;
};
