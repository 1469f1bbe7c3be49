/*
 * Zeroes this object's world rotation every frame, cancelling any inherited rotation.
 */
using UnityEngine;

public class lockSky : MonoBehaviour 
{
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		transform.eulerAngles = new Vector3 (0 , 0 , 0);
	}
}
