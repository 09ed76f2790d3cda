/*
 * In builds whose build_type is "screenshot", activates unlockObjects and deactivates lockObjects
 * once at Start, skipping unassigned entries; other builds are left as they are.
 */
using UnityEngine;

public class QaUnlocker : MonoBehaviour
{
    [SerializeField] private GameObject[] unlockObjects;
	[SerializeField] private GameObject[] lockObjects;

	void Start()
	{
		if (AMConfigsParser.AMBuildParamsInside.build_type == "screenshot")
		{
			foreach (GameObject t in unlockObjects)
			{
				if(t)
					t.SetActive(true);
			}

			foreach (GameObject t in lockObjects)
			{
				if(t)
					t.SetActive(false);
			}
		}
	}
}
