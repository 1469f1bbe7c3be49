/*
 * A click arms a two-second run that pushes two scene objects, found by name in Awake, forward
 * along z each frame, and then the play scene is loaded.
 */
using UnityEngine;

public class btnFight : MonoBehaviour
{
    float fElaspTime;
    float fElaspTime2;
    bool bActive;
    float fDuraTime = 2;

    GameObject m_Char;
    GameObject m_Chars;
	// Use this for initialization
    void Awake()
    {
        m_Char = GameObject.Find("RM@run");
        m_Chars = GameObject.Find("run");
    }

	void Start ()
    {
	
	}

    void OnClick()
    {
        bActive = true;

        fElaspTime = 0;
        fElaspTime2 = 0;
    }

    void Update()
    {
        if (bActive == false)
        {
            return;
        }
        
        if (fElaspTime < fDuraTime)
        {
            fElaspTime += Time.deltaTime;
            Vector3 v3 = m_Char.gameObject.transform.localPosition;
            // The step grows with elapsed time, so the motion speeds up. At 0.5 s the character
            // moves 2 units that frame and the second object 0.5 units, a quarter of the rate.
            v3.z += fElaspTime * 4;
            m_Char.gameObject.transform.localPosition = v3;

            fElaspTime2 += Time.deltaTime;
            Vector3 v32 = m_Chars.gameObject.transform.localPosition;
            v32.z += fElaspTime2 * 1;
            m_Chars.gameObject.transform.localPosition = v32;
        }
        else
        {
            // bActive is never cleared, so once the duration passes the load is requested on every
            // frame.
            Application.LoadLevel("scencePlay");
			Debug.Log("123");
        }
    }
}
