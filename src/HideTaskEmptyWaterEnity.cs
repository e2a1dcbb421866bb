using UnityEngine;

public class HideTaskEmptyWaterEnity : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Touching the dry water spot starts the SecretWater task, only if it has not started yet.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.CompareTag (Tags.Player)) {
			if (HideTaskManager.instance.GetTaskEnd (HideTask.SecretWater) == 0) {
				HideTaskManager.instance.SetTaskToEndWithPoint (HideTask.SecretWater, 1);
			}
		}
	}
}
