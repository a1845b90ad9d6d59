/*
 * After delaytime seconds from Start, activates effect once if it is assigned and inactive.
 */
using UnityEngine;

public class CSAutoDelay : MonoBehaviour {

	public float delaytime;
	public GameObject effect;
	
	void Start ()
	{
		Invoke("ActiveObject",delaytime);
	}

	private void ActiveObject()
	{
		if(effect != null)
		{
            if(!effect.activeSelf)
            effect.SetActive(true);
		}

	}
}
