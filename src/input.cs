/*
 * Each T press spawns the score prefab under the object named "Panel" and starts a PropBloodShow
 * on it. It passes a random value from 100 to 99999 and the fixed arguments 255, 69, 69.
 */
using UnityEngine;

public class input : MonoBehaviour 
{
    public GameObject goScore;
    GameObject Panel;
	// Use this for initialization
	void Awake () 
    {
        Panel = GameObject.Find("Panel");
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            GameObject go = Instantiate(goScore, new Vector3(0, 150, 0), Quaternion.identity) as GameObject; 
            go.transform.parent = Panel.transform;
            go.AddComponent<PropBloodShow>().Score(new Vector3(0, 150, 0), Random.Range(100, 100000), 255, 69, 69);
        }
	}
}
