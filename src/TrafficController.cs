using UnityEngine;

public class TrafficController : MonoBehaviour {

	public hoMove ho_move;
	private SoundController soundController;
	int inside;

	void Start () {
		soundController=FindObjectOfType<SoundController>();
		// The hoMove path follower must be on the parent of this trigger object.
		ho_move = transform.parent.GetComponent<hoMove>();
	
	}

	void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("TrafficVehicle"))
		{
			print (" Traffic enter Collider with  Player");
			inside++;
			ho_move.Pause();
		}
		print (" Traffic enter Collider with ....");
			
	}
	void OnTriggerExit(Collider coll)
	{
		if (coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("TrafficVehicle"))
		{
	    	print (" Traffic exit collision with Player");
		// Movement resumes 2 s after the player or another vehicle leaves the trigger, if nothing
		// is left inside it then.
		inside--;
		Invoke ("Delay",2f);
		}
	}

	void Delay()
	{
		if (inside == 0)
			ho_move.Resume();
	}

}
