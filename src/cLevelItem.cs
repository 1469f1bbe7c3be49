/*
 * Attached to stage buttons by cLevelManager; a click hands this button's stored index back to
 * that manager, which selects the matching stage.
 */
using UnityEngine;

public class cLevelItem : MonoBehaviour 
{
    public cLevelManager script;
    int m_iItemIndex = -1;
    public int itemIndex
    {
        get { return m_iItemIndex; }
        set { m_iItemIndex = value; }
    }

    public void init(cLevelManager _levelManager, int Index)
	{
        script = _levelManager;
        m_iItemIndex = Index;
	}

    void OnClick()
    {
        if (null == script)
        {
            return;
        }

        script.select_ItemIndex(itemIndex);
    }
}
