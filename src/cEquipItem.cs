/*
 * Holds the player, interval and manager given by init. resetPos hands its own object back to that
 * manager, so init must run first.
 */
using UnityEngine;

public class cEquipItem : MonoBehaviour
{
    GameObject m_goPlayer;
    int m_iInterval;
    cEquipManager m_Manager;

    public void init(GameObject _player, int _interval, cEquipManager _manager)
    {
        m_goPlayer = _player;
        m_iInterval = _interval;
        m_Manager = _manager;
    }

    // 被吃掉後交回管理器：移除或重新擺放
    public void resetPos()
    {
        m_Manager.Item_getBack(gameObject);
    }
}
