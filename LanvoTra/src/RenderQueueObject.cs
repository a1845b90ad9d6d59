/*
 * At Start, copies m_queues into the render queue of each material on this Renderer.
 */
using UnityEngine;

public class RenderQueueObject : MonoBehaviour {

	[SerializeField] protected int m_queues = 2000;

	void Start () 
	{
		foreach(var material in this.GetComponent<Renderer>().materials)
		{
			material.renderQueue = m_queues;
		}
	}
}
