/*
 * Shows a number as a floating label. Score sets the text, colour and local position of the
 * UILabel on the same object. Each frame, Update then raises the label 50 units per second and
 * destroys its object once one second has passed.
 */
using UnityEngine;

public class PropBloodShow : MonoBehaviour
{
    const float fLifeTime = 1.0f;
    const float fRiseSpeed = 50.0f;
    float fElaspTime;

    /// <summary>
    /// 在指定位置以 r, g, b (0~255) 顏色顯示數值
    /// </summary>
    public void Score(Vector3 _pos, int _value, int r, int g, int b)
    {
        UILabel label = GetComponent<UILabel>();
        label.text = _value.ToString();
        label.color = new Color(r / 255.0f, g / 255.0f, b / 255.0f);
        transform.localPosition = _pos;
    }

    void Update()
    {
        // 往上飄，一秒後消失
        fElaspTime += Time.deltaTime;
        Vector3 v3 = transform.localPosition;
        v3.y += fRiseSpeed * Time.deltaTime;
        transform.localPosition = v3;

        if (fElaspTime >= fLifeTime)
        {
            Destroy(gameObject);
        }
    }
}
