/*
 * Plays the story pictures for the selected stage before the run. init loads the textures under
 * Resources/StoryBoard, copies the stage's slice into m_StoryBase, shows the first picture and
 * adds click handlers to the picture and the Run button. Update then turns a page every half
 * second, and a click on the picture turns one at once; both share iPag. After the last page the
 * picture's tween plays and the Run button appears. Stage 4 skips the pictures and shows the Run
 * button at once.
 */
using UnityEngine;

public class cStoryBoardManager : MonoBehaviour
{
    public class cStoryBase
    {
        public Texture2D[] m_Tex;
        public string[] m_strInfo;
    }

    const float fconstTime = 0.5f;
    Texture2D[] storyTex;
    string[] storyStr;
    UITexture m_uiTex;
    TweenPosition m_twnPos;
    GameObject m_btnRun;
    public cStoryBase m_StoryBase;
    public int iPag;
    public float fPagTimer;

    // Use this for initialization
    public void init()
    {
        // The slices in SetStoryData read indices up to 13, so this needs at least 14 textures.
        storyTex = Resources.LoadAll<Texture2D>("StoryBoard");
        if (storyTex == null)
        {
            return;
        }

        storyStr = SetStoryInfo();
        if (storyStr == null)
        {
            return;
        }

        m_btnRun = GameObject.Find("Panel (Story)/Button (Run)");
        // Index 1 makes a click on the Run button hide that button.
        m_btnRun.AddComponent<cStoryItem>().init(this, 1);
        m_btnRun.SetActive(false);

        // 關卡事件
        // 最終關不撥放劇情圖片
        if (cLevelManager.passType.Index == 4)
        {
            m_uiTex = GameObject.Find("Panel (Story)/Texture").GetComponent<UITexture>();
            m_uiTex.enabled = false;
            m_btnRun.SetActive(true);
            return;
        }

        // 讀取劇情圖片到GameResource
        SetStoryData(cLevelManager.passType.Index);

        // Tex圖
        m_uiTex = GameObject.Find("Panel (Story)/Texture").GetComponent<UITexture>();
        if (null != m_uiTex)
        {
            m_uiTex.mainTexture = m_StoryBase.m_Tex[0];
        }

        // Index 0 makes a click on the picture call addTex; the collider gives it a 1280 by 720
        // clickable area.
        m_uiTex.gameObject.AddComponent<cStoryItem>().init(this, 0);
        m_uiTex.gameObject.AddComponent<BoxCollider>().size = new Vector3(1280, 720, 0);
        m_uiTex.gameObject.transform.localPosition = new Vector3(0, 0, -1);

        m_twnPos = m_uiTex.GetComponent<TweenPosition>();
        // Setting the timer starts automatic paging in chageTex.
        fPagTimer = fconstTime;
    }

    void Start()
    {
        init();
    }

    // Update is called once per frame
    void Update()
    {
        if (cLevelManager.passType.Index == 4)
        {
            return;
        }

        chageTex();
    }

    public void addTex()
    {
        iPag++;
        // iPag keeps growing on further clicks, so every click after the end repeats this branch.
        if (iPag >= m_StoryBase.m_Tex.Length)
        {
            m_twnPos.Play(true);
            m_btnRun.SetActive(true);
            return;
        }

        m_uiTex.mainTexture = m_StoryBase.m_Tex[iPag];
    }

    /// <summary>
    /// 自動撥放
    /// </summary>
    public bool chageTex()
    {
        bool isPlayInFinish = false;
        // The timer is not reset once the last page passes, so it soon goes negative and later
        // calls return here at once.
        if (fPagTimer < 0)
        {
            return isPlayInFinish;
        }

        fPagTimer -= Time.deltaTime;
        if (fPagTimer > 0)
        {
            return isPlayInFinish;
        }

        // With stage 0's five pages, pages 1 to 4 appear at 0.5 s steps, and iPag reaches 5 and
        // ends the sequence about 2.5 s in.
        iPag++;
        if (iPag >= m_StoryBase.m_Tex.Length)
        {
            m_twnPos.Play(true);
            m_btnRun.SetActive(true);
            isPlayInFinish = true;
        }
        else
        {
            m_uiTex.mainTexture = m_StoryBase.m_Tex[iPag];
            fPagTimer = fconstTime;
        }

        return isPlayInFinish;
    }

    private void SetStoryData(int stage)
    {
        m_StoryBase = new cStoryBase();

        // Each stage takes a run of consecutive textures and labels: stage 0 indices 0-4, stage 1
        // 5-8, stage 2 9-11, stage 3 12-13. Any other stage leaves both arrays null.
        switch (stage)
        {
            case 0:
                m_StoryBase.m_Tex = new Texture2D[5];
                m_StoryBase.m_strInfo = new string[5];

                for (int i = 0; i < m_StoryBase.m_Tex.Length; i++)
                {
                    m_StoryBase.m_Tex[i] = storyTex[i];
                    m_StoryBase.m_strInfo[i] = storyStr[i];
                }
                break;
            case 1:
                m_StoryBase.m_Tex = new Texture2D[4];
                m_StoryBase.m_strInfo = new string[4];

                for (int i = 0; i < m_StoryBase.m_Tex.Length; i++)
                {
                    m_StoryBase.m_Tex[i] = storyTex[(i + 5)]; 
                    m_StoryBase.m_strInfo[i] = storyStr[i + 5];
                }
                break;
            case 2:
                m_StoryBase.m_Tex = new Texture2D[3];
                m_StoryBase.m_strInfo = new string[3];

                for (int i = 0; i < m_StoryBase.m_Tex.Length; i++)
                {
                    m_StoryBase.m_Tex[i] = storyTex[(i + 9)];
                    m_StoryBase.m_strInfo[i] = storyStr[i + 9];
                }
                break;
            case 3:
                m_StoryBase.m_Tex = new Texture2D[2];
                m_StoryBase.m_strInfo = new string[2];

                for (int i = 0; i < m_StoryBase.m_Tex.Length; i++)
                {
                    m_StoryBase.m_Tex[i] = storyTex[(i + 12)];
                    m_StoryBase.m_strInfo[i] = storyStr[i + 12];
                }
                break;
        }
    }

    private string[] SetStoryInfo()
    {
        // One label per texture slot, in the same order as the slices in SetStoryData.
        string[] strStory = new string[14];
        strStory[0]    = "0-0";
        strStory[1]    = "0-1";
        strStory[2]    = "0-2";
        strStory[3]    = "0-3";
        strStory[4]    = "0-4";
        strStory[5]    = "1-0";
        strStory[6]    = "1-1";
        strStory[7]    = "1-2";
        strStory[8]    = "1-3";
        strStory[9]    = "2-0";
        strStory[10]   = "2-1";
        strStory[11]   = "2-2";
        strStory[12]   = "3-0";
        strStory[13]   = "3-1";

        return strStory;
    }
}
