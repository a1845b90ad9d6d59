// Stands in for NGUI's NGUITools: helpers for objects and cameras.
using UnityEngine;

public static class NGUITools
{
    /// <summary>Destroys the object, taking it out of its parent at once as NGUI does.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    /// <summary>The camera that draws the layer: the UI camera on it.</summary>
    public static Camera FindCameraForLayer(int layer) { return UICamera.FindCameraForLayer(layer); }
}
