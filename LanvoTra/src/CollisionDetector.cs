/*
 * Reacts to physics collisions on its GameObject: logs contacts when debug is on, draws each
 * contact normal as a white editor ray, and adds an AddExplosion component only when none is
 * attached yet.
 */
using UnityEngine;

public class CollisionDetector : MonoBehaviour {
	void OnCollisionEnter(Collision collision) {
		if (CSUtils.IsDebug()) {
			Debug.Log ("OnCollisionEnter ");
		}

		foreach (ContactPoint contact in collision.contacts) {
			if (CSUtils.IsDebug()) {
				Debug.Log (contact.thisCollider.name + " hit " + contact.otherCollider.name);
			}
			Debug.DrawRay(contact.point, contact.normal, Color.white);
		}

		AddExplosion eAddExplosion = (AddExplosion)gameObject.GetComponent (typeof(AddExplosion));
		if (eAddExplosion == null) {
			gameObject.AddComponent (typeof(AddExplosion));
		} else {
			if (CSUtils.IsDebug()) {
				Debug.Log ("AddExplosion Î±ö»êÆ ÀÌ¹Ì Á¸Àç. ");
			}
		}
	}
}
