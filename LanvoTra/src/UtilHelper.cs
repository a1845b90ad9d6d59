// One window names it Framework.UtilHelper, the others just UtilHelper.
global using UtilHelper = Framework.UtilHelper;

using UnityEngine;

namespace Framework
{
    /// <summary>Short-hands for finding and adding components under a transform.</summary>
    public static class UtilHelper
    {
        /// <summary>The component T on the object at the path under a_Root ("a/b"), or null.</summary>
        public static T Find<T>(Transform a_Root, string a_Path) where T : Component
        {
            if (a_Root == null)
            {
                return null;
            }
            Transform t = a_Root.Find(a_Path);
            return t == null ? null : t.GetComponent<T>();
        }

        /// <summary>Adds T to the object, or returns the T it already has.</summary>
        public static T AddScript<T>(Transform a_Target) where T : Component
        {
            T script = a_Target.GetComponent<T>();
            return script != null ? script : a_Target.gameObject.AddComponent<T>();
        }
    }
}

/// <summary>UtilHelper.Find as a call on the transform (transform.Find&lt;UISprite&gt;("a/b")).</summary>
public static class UtilHelperExtensions
{
    public static T Find<T>(this Transform a_Root, string a_Path) where T : Component
    {
        return UtilHelper.Find<T>(a_Root, a_Path);
    }
}
