/*
 * Each time the object is enabled, initialises Score and then shows the best saved score for stage
 * in the attached label.
 */
using UnityEngine;

public class StageScore : MonoBehaviour
{
    public int stage;
    public int score;
    void OnEnable()
    {
        Score.Init();
        UILabel lb = GetComponent<UILabel>();
        lb.text = Score.GetBestScore(stage).ToString();
        print("OnEnable " + lb.text);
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
