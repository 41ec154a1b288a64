using UnityEngine;

/// <summary>
/// Waits 5 seconds, plays the wind sound for 7.8 seconds, then pauses for a random 3 to 5 seconds
/// and loops.
/// </summary>
public class WindSoundManager : MonoBehaviour {
    public AudioSource m_pSound;
    enum PLAYSTATE
    {
        STOP, START, PLAY
    }
    PLAYSTATE m_ePlayState;
    float m_fDelayTime = 0f;
    float m_fLimitTime = 5f;        // 최초 5초 후 사운드 재생

	// Use this for initialization
	void Start () {
        m_pSound.Stop();
	}
	
	// Update is called once per frame
	void Update () {
        switch ( m_ePlayState )
        {
            case PLAYSTATE.STOP:            // 정지 상태
                m_fDelayTime += Time.deltaTime;
                if ( m_fDelayTime >= m_fLimitTime )
                {
                    m_fDelayTime = 0f;
                    m_ePlayState = PLAYSTATE.START;
                }
                break;

            // This state lasts a single frame, so Play is called only once per cycle.
            case PLAYSTATE.START:           // 재생 시작
                m_pSound.Play();
                m_fLimitTime = 7.8f;        // 사운드 재생 시간 7.8.
                m_ePlayState = PLAYSTATE.PLAY;
                break;

            case PLAYSTATE.PLAY:            // 재생 중
                m_fDelayTime += Time.deltaTime;
                if ( m_fDelayTime >= m_fLimitTime )
                {
                    m_fDelayTime = 0f;
                    m_pSound.Stop();
                    m_fLimitTime = UnityEngine.Random.Range( 3f, 5f );    // 사운드 재생 시간 3 ~ 5초 후 재생
                    m_ePlayState = PLAYSTATE.STOP;
                }
                break;
        }
	}
}
