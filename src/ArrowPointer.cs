/*
 * Keeps the "Arrow" object aimed at the current entry of the active level's ArrowTargetList, and
 * moves on to the next entry each time a GreenPointer trigger is entered.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrowPointer : MonoBehaviour {

	List<GameObject> ArrowtargetList;

	private LevelManager levelManager;

	int localCounter;

	void Start () 
	{
		levelManager=FindObjectOfType<LevelManager>();

		// LevelManager sets currlevel in its OnEnable, so the list must already be set by the time
		// Start runs here.
		ArrowtargetList	=levelManager.currlevel.ArrowTargetList;

		arrowPointer = GameObject.FindGameObjectWithTag ("Arrow");
	}

	public GameObject arrowPointer;

	void Update () 
	{
		if(ArrowtargetList[localCounter] !=null)
		arrowPointer.transform.LookAt (ArrowtargetList[localCounter].transform);


	}
	void OnTriggerEnter(Collider coll)
	{
		if(coll.gameObject.tag.Equals("GreenPointer"))
		{
			// The counter stops at the last index, so after the final point the arrow keeps aiming
			// at the last target.
			if(localCounter!=ArrowtargetList.Count-1)
			{
				localCounter++;
				print("cllidername   :"+coll.name);
				print("local counter      "+localCounter);
				Destroy(coll.gameObject);
			}


			Destroy(coll.gameObject);
			print("Player pass through one point");

		}
	}
}
