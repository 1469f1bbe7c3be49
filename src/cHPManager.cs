/*
 * Holds a hunger value shown on a UISlider. A repeating timer drains it by 0.05 every two seconds,
 * and the eat calls raise or lower it by the same step. FixedUpdate caps it at 1, and at zero it
 * plays the death animation and opens the menu after 1.5 s. A second timer counts whole seconds of
 * play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cHPmanager : MonoBehaviour
{
    public UISlider slider;
    public Animator animator;
    float f_HP = 1.0f;
    float f_hunger = 0.05f;
    private int stopDead;
	public GameObject backMenu;

	public int my_GameTime ;

    void Awake()
    {
        slider = GetComponent<UISlider>();
        slider.value = f_HP;
		backMenu.SetActive(false);
    }
    void Start()
    {
        trueStart();
    }
	void trueStart()
	{
		animator.SetBool("startRun", true);
		InvokeRepeating("hunger", 2, 2);
		InvokeRepeating("mygametime", 1, 1);
	}

	void mygametime()
	{
		my_GameTime += 1;

	}


    void hunger()
    {
        f_HP -= f_hunger;
    }

    public void EatO()
    {
        f_HP += f_hunger ;
    }
    public void EatX()        
    {
        f_HP -= f_hunger;
    }

    public void Dead(int dead)
    {
        animator.SetBool("Dead", true);
		StartCoroutine("showMenu");
    }

	IEnumerator showMenu()
	{
		yield return new WaitForSeconds(1.5f);
		backMenu.SetActive(true);
	}

    // Update is called once per frame
    void FixedUpdate()
    {
        slider.value = f_HP;
        // stopDead caps the Dead calls. While HP stays at or below zero, Dead and its menu
        // coroutine run on each of the first 50 fixed steps.
        if (f_HP <= 0.0f && stopDead < 50)
        {
            Dead(stopDead);
            stopDead++;
        }
		       
        if (f_HP > 1.0f)
        {
            f_HP = 1.0f;
        }
    }
    void Update()
    {
    }
}
