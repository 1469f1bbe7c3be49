/*
 * Drains a life value at 10 units per second and shows it as a fraction of the maximum on a slider
 * found by name. Pressing A adds 100 times that frame's delta time.
 */
using UnityEngine;

public class cLifeManager : MonoBehaviour {

    public UISlider slider;
    public float fLifeNow;
    public float fLifeMax = 100;

	// Use this for initialization
	void Start ()
    {
        GameObject go = GameObject.Find("Sprite (up)");

        if (null != go)
        {
            slider = go.GetComponent<UISlider>();
        }

        fLifeNow = fLifeMax = 100;
    }
	
	// Update is called once per frame
	void Update ()
    {
        life_update();

        if(Input.GetKeyDown(KeyCode.A))
        {
            fLifeNow += Time.deltaTime * 100;
			
        }
	}

    public void life_update()
    {
        // When the slider reads exactly zero the drain stops, and nothing in this script changes
        // slider.value again.
        if (slider.value == 0)
        {
            return;
        }

        fLifeNow -= Time.deltaTime * 10;

        float fPercent = fLifeNow / fLifeMax;
        slider.value = fPercent;
    }
}
