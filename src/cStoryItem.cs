/*
 * Click handler placed by cStoryBoardManager: index 0 turns the story one page, index 1 hides the
 * object it sits on, and any other index does nothing.
 */
using UnityEngine;

public class cStoryItem : MonoBehaviour 
{
    public cStoryBoardManager script;
    int m_iItemIndex = -1;
    public int itemIndex
    {
        get { return m_iItemIndex; }
        set { m_iItemIndex = value; }
    }

    public void init(cStoryBoardManager _storyBoardManager, int Index)
	{
        script = _storyBoardManager;
        m_iItemIndex = Index;
	}

    void OnClick()
    {
        if (itemIndex == 0)
        {
            script.addTex();
        }

        if (itemIndex == 1)
        {
            gameObject.SetActive(false);
        }
    }
}
