/*
 * Holds the stage settings table and the current stage in a static field that other scripts read
 * through passType. Start builds the five-row table, creates an empty default selection if none
 * exists, and attaches a cLevelItem to each stage button found by name. Clicking a button makes
 * that table row the static selection, which is shared across instances and scene loads.
 */
using UnityEngine;

public class cLevelManager : MonoBehaviour
{
    public class cPassType
    {
        int m_iIndex;
        public int iRadius;     // 產生隨機道具的範圍
        public int iMaxType;    // 隨機產生道具的最大值，注意：依據所提供的資料夾裡的Prefab數量來決定最大值
        public int iItemMax;    // 總計產生多少物品
        public bool bReSet;     // 是否在完成一輪所有物品的添加後再重頭來一次類似無限循環(bReset==true)，否則直接關卡結束(bReSet==false)

        public int Index { get { return m_iIndex; } }

        public void init(int _index, int _radius, int _maxType, int _itemMax, bool reSet)
        {
            m_iIndex    = _index;
			iRadius     = _radius;
			iMaxType    = _maxType;
			iItemMax    = _itemMax;
			bReSet      = reSet;
		}
    }

    public cPassType[] PassType_Data;
    /// <summary>
    /// The default made in init has zero radius, type count and item total until a stage button is
    /// clicked.
    /// </summary>
    static cPassType m_passType = null;
    static public cPassType passType
    {
        get { return m_passType; }
    }

	// Use this for initialization
	void Start ()
    {
        init();
	}

    public void init()
    {
        if (PassType_Data == null)
        {
            PassType_Data = SetPassData();
        }

        if (m_passType == null)
        {
            m_passType = new cPassType();
        }

        // 初始化
        GameObject go = null;
        string name = null;
        cLevelItem itemScript = null;

        // 掛載按鈕腳本
        for (int i = 0; i < 5; i++)
        {
            // Buttons are looked up as "Button 0(Stage)" to "Button 4(Stage)" and missing ones are
            // skipped; index i is the table row that button selects.
            name = string.Format("Button {0}(Stage)", i);
            go = GameObject.Find(name);

            if (null == go)
            {
                continue;
            }

            itemScript = go.AddComponent<cLevelItem>();
            if (null != itemScript)
            {
                itemScript.init(this, i);
            }
        }
    }

    public void select_ItemIndex(int _Index)
    {
        if (PassType_Data == null)
        {
            return;
        }

        // The selection is the table row itself, not a copy. _Index must be 0 to 4.
        m_passType = PassType_Data[_Index];
    }


    private cPassType[] SetPassData()
    {
        const int xMax = 5;
        int index = 0;

        cLevelManager.cPassType w1_level = null;
        cLevelManager.cPassType[] passType = new cLevelManager.cPassType[xMax];

        w1_level = new cLevelManager.cPassType();
        // Arguments are index, spawn radius, prefab type count, item total and the recycle flag;
        // only the last stage recycles its items.
        w1_level.init(0, 20, 2, 20, false);
        passType[index] = w1_level;
        index++;

        w1_level = new cLevelManager.cPassType();
        w1_level.init(1, 30, 3, 40, false);
        passType[index] = w1_level;
        index++;

        w1_level = new cLevelManager.cPassType();
        w1_level.init(2, 60, 3, 20, false);
        passType[index] = w1_level;
        index++;

        w1_level = new cLevelManager.cPassType();
        w1_level.init(3, 120, 3, 20, false);
        passType[index] = w1_level;
        index++;

        w1_level = new cLevelManager.cPassType();
        w1_level.init(4, 250, 3, 200, true);
        passType[index] = w1_level;
        index++;

        return passType;
    }
}
