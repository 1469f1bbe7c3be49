/*
 * Runs in the editor as well as in play mode, and each frame sets the sibling UIRoot's
 * manualHeight from the screen aspect. The 720-unit design height grows when the screen is
 * narrower than the design ratio. Start first widens the root's minimum and maximum height limits.
 */
using UnityEngine;
/// <summary>
/// 調整大小改變，UI上的物件位置
/// </summary>
[ExecuteInEditMode]
public class initUI : MonoBehaviour
{
    float          m_fDesignRatio;
    private UIRoot m_UIRoot;
    /// <summary>
    /// 初始化設定
    /// </summary>
    void Awake()
    {
        m_fDesignRatio = 1.0f;
    }

    void Start()
    {
        m_UIRoot = (UIRoot)GetComponent(typeof(UIRoot));
        if (m_UIRoot)
        {
            m_UIRoot.minimumHeight = 2;
            m_UIRoot.maximumHeight = 8192;
        }

        updateManualHeight();
    }

    void Update()
    {
        updateManualHeight();
    }

    /// <summary>
    /// 更新UIRoot
    /// </summary>
    void updateManualHeight()
    {
        if (m_UIRoot)
        {
            m_UIRoot.manualHeight = getManualHeight();
        }
    }
    /// <summary>
    /// 回傳ManualHeight
    /// </summary>
    /// <returns>回傳ManualHeight</returns>
    int getManualHeight()
    {
        float fScreenW = Screen.width;
        float fScreenH = Screen.height;

        float fScreenRatio = fScreenW / fScreenH;

        // With design ratio 1.0, an 600 by 800 portrait screen (ratio 0.75) gives 1.0 × 720 / 0.75
        // + 0.5 = 960.5, truncated to 960. Any screen at least as wide as it is tall keeps 720.
        if (m_fDesignRatio > fScreenRatio)
        {
            return (int)(m_fDesignRatio * 720.0f / fScreenRatio + 0.5f);
        }
        else
        {
            return 720;
        }
    }
    /// <summary>
    /// 更新UIRoot的長寬
    /// </summary>
    void updateUIRootScale()
    {
        float fScreenW = Screen.width;
        float fScreenH = Screen.height;

        float fScreenRatio = fScreenW / fScreenH;

        float fBase = 1.0f;
        // Landscape screens scale by height and portrait ones by width divided by 1.777778. For
        // example, 1920 by 1080 gives a scale of 1/1080.
        if (fScreenRatio >= 1.0f)
        {
            fBase = Screen.height;
        }
        else
        {
            fBase = Screen.width / 1.777778f;
        }

        // 修正所有page layer 尺寸
        float fScale = 1.0f / fBase;
        transform.localScale = new Vector3(fScale, fScale, fScale);
    }
}
