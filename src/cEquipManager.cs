/*
 * Scatters collectable items around the player at stage start and handles each item that comes
 * back through Item_getBack. On non-looping stages it removes and counts the item; on looping
 * stages it moves the item to a new random spot. Stage settings come from cLevelManager.passType,
 * so a stage must be selected before Start runs init. Each spawned item gets a trigger collider
 * and a cEquipItem that is handed this manager. Update opens the end menu when the removal count
 * reaches the stage's item total.
 */
using UnityEngine;
using System.Collections.Generic;

public class cEquipManager : MonoBehaviour 
{
    public List<GameObject> m_PrefabEquip = new List<GameObject>();
    private int eatCount;
    private int score_eat;
    public const int m_iRadius = 0;
    public const int m_iEMax = 3;
	public GameObject m_goPlayer;
    public GameObject[] m_goEquip;
    public List<GameObject> m_RecoverEquip;
    public Transform m_goFather;
	public GameObject backMenu;
    cScoremanager Scoremanager;


    public void init()
    {
		m_goPlayer = GameObject.Find("RM");
		Scoremanager = m_goPlayer.GetComponent<cScoremanager>() ;

		if (null == m_goPlayer)
		{
			return;
		}

        Vector3 v3Ply = m_goPlayer.transform.localPosition;

        m_goFather = GameObject.Find("father").transform;
        if (null == m_goFather)
        {
            return;
        }

        int nRndX, nRndZ, i, col;
        // Passed unchanged to every item's init; its use lies inside cEquipItem.
        int nItemInterval = 350;
        GameObject spwObj = null;
        cEquipItem ItemScript = null;

        int iType       = cLevelManager.passType.iMaxType;
        int iRadius     = cLevelManager.passType.iRadius;
        int iItemMax    = cLevelManager.passType.iItemMax;

        Debug.Log(string.Format("typeMax:{0}, radius:{1}, itemMax:{2}", iType, iRadius, iItemMax));

        for (col = 0; col < iItemMax; ++col)
        {
            // Random.Range with int bounds excludes the max. So i picks one of the first iType
            // prefabs in m_goEquip, which must hold at least that many, and the offsets fall in
            // [-iRadius, iRadius - 1].
            i = Random.Range(0, iType);
            nRndX = Random.Range(-iRadius, iRadius);
            nRndZ = Random.Range(-iRadius, iRadius);

            // 隨機產生道具
            spwObj = (GameObject)Instantiate(m_goEquip[i], new Vector3(v3Ply.x + nRndX, v3Ply.y - 5, v3Ply.z + nRndZ), Quaternion.identity);
            spwObj.transform.parent = m_goFather;

            // 新增碰撞器
            BoxCollider box = spwObj.AddComponent<BoxCollider>();
            box.isTrigger = true;

            // 新增腳本
            ItemScript = spwObj.AddComponent<cEquipItem>();
            ItemScript.init(m_goPlayer, nItemInterval, this);

            m_PrefabEquip.Add(spwObj);
        }
    }

    public void Item_getBack(GameObject go)
    {
        if (null == go)
        {
            return;
        }

        // On non-looping stages the item leaves the list and is destroyed. The count it adds is
        // what Update compares with the stage total.
        if (false == cLevelManager.passType.bReSet)
        {
            m_PrefabEquip.Remove(go);
            Destroy(go);
            eatCount++;
            return;
        }

        // On looping stages the same object is reused: it is moved to a new random offset around
        // the player's current position, and nothing is counted.
        Vector3 v3Ply = m_goPlayer.transform.localPosition;
        int iRadius = cLevelManager.passType.iRadius;
        v3Ply.x += Random.Range(-iRadius, iRadius);
        v3Ply.z += Random.Range(-iRadius, iRadius);

        go.transform.localPosition = v3Ply;
    }

    // Use this for initialization
    void Start()
    {
        init();
    }

	void showScroe()
	{
		eatCount ++;
		score_eat = eatCount -1 ;
		// The collected count goes in as the second of the three values; the other two are random
		// numbers in [1234, 3332].
		Scoremanager.ScoreCalculate(Random.Range(1234,3333),score_eat,Random.Range(1234,3333));
		//输入三个int 类型的值 计算成绩

	}
    // Update is called once per frame
    void Update()
    {
        // The end menu opens when the stage's item total has been eaten.
        if (eatCount == cLevelManager.passType.iItemMax)
        {
            // showScroe increments eatCount, so this block runs for one frame. With 20 items,
            // eatCount goes from 20 to 21 and the check fails on the next frame.
            backMenu.SetActive(true);
			showScroe();

        }
    }
}
