/*
 * Each frame, this component copies two values onto every shared material of its renderer. It
 * reapplies the render queues captured at Start to the first two material slots. It also sets each
 * slot's color to the color read at Start, with the alpha replaced by Alpha. Because these are
 * shared materials, every renderer that uses them sees the change.
 */
using UnityEngine;

public class AplhaTest : MonoBehaviour
{

    int RenderQue;
    public float Alpha = 0.5f;
    public int TestMode = 0;
    public int RenderQueue1;
    public int RenderQueue2;

    void Start()
    {
        // CurrentColor is read from the first material only, and Update later copies its RGB onto
        // every slot.
        CurrentColor = GetComponent<Renderer>().sharedMaterial.color;
        GetComponent<Renderer>().sharedMaterial.color = new Color(CurrentColor.r, CurrentColor.g, CurrentColor.b, CurrentColor.a);
        // Only slots 0 and 1 are captured into the inspector fields, so a third or later slot
        // keeps whatever queue it already has.
        for (int a = 0; a < GetComponent<Renderer>().sharedMaterials.Length; a++)
        {
            if (a == 0)
                RenderQueue1 = GetComponent<Renderer>().sharedMaterials[a].renderQueue;

            if (a == 1)
                RenderQueue2 = GetComponent<Renderer>().sharedMaterials[a].renderQueue;
            RenderQue = GetComponent<Renderer>().sharedMaterials[a].renderQueue;
        }
    }

    Color CurrentColor;
    void Update()
    {
        for (int a = 0; a < GetComponent<Renderer>().sharedMaterials.Length; a++)
        {
            if (a == 0)
                GetComponent<Renderer>().sharedMaterials[a].renderQueue = RenderQueue1;

            if (a == 1)
                GetComponent<Renderer>().sharedMaterials[a].renderQueue = RenderQueue2;


            GetComponent<Renderer>().sharedMaterials[a].color = new Color(CurrentColor.r, CurrentColor.g, CurrentColor.b, Alpha);
        }
    }
}
