/*
 * Draws the waypoints in the Scene view as cyan spheres joined by red lines, with a line closing
 * the loop from last to first.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankWaypointsContainer : MonoBehaviour
{
	public Transform target;//目标
	public List<Transform> waypoints = new List<Transform>();

	void OnDrawGizmos()
	{
		for (int i = 0; i < waypoints.Count; i++)
		{
			if (waypoints[i] == null)
				continue;
			Gizmos.color = new Color(0, 1, 1, 0.3f);
			Gizmos.DrawSphere(waypoints[i].transform.position, 1f);
			Gizmos.DrawWireSphere(waypoints[i].transform.position, 1f);

			if (i < waypoints.Count - 1 && waypoints[i] != null && waypoints[i + 1] != null && waypoints.Count > 0)
			{
				Gizmos.color = Color.red;

				if (i < waypoints.Count - 1)
					Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);

				// The closing line needs at least three waypoints, since it is drawn only while i
				// is below Count - 2.
				if (i < waypoints.Count - 2)
					Gizmos.DrawLine(waypoints[waypoints.Count - 1].position, waypoints[0].position);
			}
		}
	}
}
