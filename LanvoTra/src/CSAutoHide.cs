/*
 * After delaytime seconds from Start, deactivates effect once if it is assigned and active.
 */
using UnityEngine;

public class CSAutoHide : MonoBehaviour {

	public GameObject effect;
	public float delaytime;
	
	void Start ()
	{
		Invoke("ActiveObject",delaytime);
	}

	private void ActiveObject()
	{
		if(effect != null)
		{
            if(effect.activeSelf)
		    effect.SetActive(false);
		}

	}
}
