/*
 * Counts frames per second of level time and draws the latest count as a label. The object
 * survives scene loads.
 */
using UnityEngine;

public class FPSDisplayScript : MonoBehaviour {

private float timeA; //체크용 시간
public int fps;  // 표시용 fps
public int lastFPS; // 최근  fps
public GUIStyle textStyle; // ui 폰트및 배경색 변수
	void Start () {
		timeA = Time.timeSinceLevelLoad;
		
		//씬 이동시 초기화 문제로  씬 이동해도 파괴 되지 않게 ..
		DontDestroyOnLoad(this);
	}
	
	void Update () {
		
		// 지난 시간이 1초 보다 작을시 
		if(Time.timeSinceLevelLoad - timeA <= 1){
		
			fps++; // 프레임 추가
		}

		else // 초과시 
		{
		// The frame that crosses the one-second mark was not counted above, so it is added here.
		lastFPS = (fps + 1);   //프레임 변수에 +1 해서 한번에 표시
		timeA = Time.timeSinceLevelLoad; // 체크 시간 다시 갱신 
		fps = 0; //프레임 초기화

		}

	}
	
	void OnGUI () { //텍스 표시

		GUI.Label(new Rect(450, 5, 30, 30), "" + lastFPS , textStyle);
	}
}
