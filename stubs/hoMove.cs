// Stand-in for the waypoint mover hoMove: only the members that the game's scripts and the example
// use.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public Transform[] waypoints;
	public float speed = 5;
	int next;
	bool paused;

	/// <summary>Moves toward the next waypoint, round the path, unless paused.</summary>
	void Update()
	{
		if (paused)
			return;
		Vector3 way = waypoints[next].position - transform.position;
		float step = speed * Time.deltaTime;
		if (way.magnitude <= step)
		{
			transform.position = waypoints[next].position;
			next = (next + 1) % waypoints.Length;
		}
		else
			transform.position = transform.position + way * (step / way.magnitude);
	}

	public void Pause()
	{
		paused = true;
	}

	public void Resume()
	{
		paused = false;
	}
}
