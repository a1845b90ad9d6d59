/*
 * When a collider leaves this trigger, its object is tweened 50 units toward this object, at its
 * own height so the push stays level, over half a second.
 */
using UnityEngine;

public class CSCameraBounding : MonoBehaviour {

	public void OnTriggerEnter (Collider other){
	}

	public void OnTriggerExit (Collider other)
	{
		Vector3 seaPos = other.gameObject.transform.position;
		Vector3 NextPos = this.transform.position;
		NextPos.y = seaPos.y;
		Vector3 Dir = (NextPos-seaPos).normalized;
		Vector3 DestPos = seaPos + Dir * 50f;
		LeanTween.move(other.gameObject,DestPos ,0.5f).setEase(LeanTweenType.easeSpring);
	}
}
