/*
 * Shows one of three head shapes and reacts to items tagged item0 to item2 entering the trigger. A
 * tag that matches the current head raises HP through cHPmanager, counts a combo and spawns a
 * floating combo number. A different tag lowers HP, resets the combo, sets the hurt flag and swaps
 * the visible head after a delay. Update clears the hurt flag about half a second after it is set.
 * The touched item is then told to reset its position.
 */
using UnityEngine;
using System.Collections;

public class tmpPlayer : MonoBehaviour 
{
    public int selectHead;
    public GameObject[] head = new GameObject[3];
    public float timer;
    public Animator animator;
    int score = 1;
    public GameObject Panel;
    public GameObject goScore;

    cHPmanager HPmanager;

    int combo = 0;
	
    void Awake () 
    {
        // Random.Range(0, 3) returns 0, 1 or 2, the index of the head left visible.
        selectHead = Random.Range(0, 3);
       
        head[0] = GameObject.Find("Pyramid_head");
        head[1] = GameObject.Find("Sphere_head");
        head[2] = GameObject.Find("cube_head");

        for (int i = 0; i < 3; i++)
        {
            if (i != selectHead)
            {
                head[i].SetActive(false);
            }
        }
    }
	
    void Start() 
    {
        HPmanager = Panel.GetComponent<cHPmanager>() ;
    }

    void SelectHead(int select)
    {
        if (select != selectHead)
        {
            StartCoroutine("chacgeHead", select);
            HPmanager.EatX();
            // selectHead changes at once, but the visible head changes only 1.7 s later, so an
            // item touched in that gap is judged against the new head.
            selectHead = select;
            animator.SetBool("hurt", true);
            combo = 0;
            animator.SetInteger("RunLevel", 1);
        }
        else
        {
            HPmanager.EatO();
            GameObject go =  Instantiate(goScore, new Vector3(0, 150, 0), Quaternion.identity) as GameObject; 
            combo++;
            go.transform.parent = Panel.transform;
            go.AddComponent<PropBloodShow>().Score(new Vector3(0, 150, 0), combo, 255, 69, 69);


            // combo is incremented first, so 1-4 gives level 1, 5-19 level 2, 20-49 level 3, 50-99
            // level 4 and 100 or more level 5.
            if (combo >= 100)
            {
                animator.SetInteger("RunLevel", 5);
            }
            else if (combo >= 50)
            {
                animator.SetInteger("RunLevel", 4);
            }
            else if (combo >= 20)
            {
                animator.SetInteger("RunLevel", 3);
            }
            else if (combo >= 5)
            {
                animator.SetInteger("RunLevel", 2);
            }
			else
			{
				animator.SetInteger("RunLevel", 1);
			}
        }
    }

    IEnumerator chacgeHead(int select)
    {
        yield return new WaitForSeconds(1.7f);
        for (int i = 0; i < 3; i++)
        {
             // Hiding all three before showing the chosen one leaves one head visible even when
             // swaps overlap; the last coroutine to finish decides which.
             head[i].SetActive(false);
        }
        head[select].SetActive(true);
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.LogWarning(other.tag);

        if (other.tag == "item0")
        {
            SelectHead(0);
        }

        if (other.tag == "item1" )
        {
			
            SelectHead(1);
        }

        if (other.tag == "item2")
        {
            SelectHead(2);
        }

        // Every collider reaching this point, whatever its tag, gets resetPos called on its
        // cEquipItem.
        other.GetComponent<cEquipItem>().resetPos();
    }
	
    void Update() 
    {
        if (animator.GetBool("hurt") == true)
        {
            timer += Time.deltaTime;
        }

        // timer grows only while hurt is set, so the flag clears after just over 0.5 s, for
        // example about 30 frames at 60 fps.
        if (timer > 0.5)
        {
            animator.SetBool("hurt", false);
            timer = 0;
        }
    }   
}
