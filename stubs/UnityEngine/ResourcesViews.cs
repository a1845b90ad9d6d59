// Stands in for the prefabs under Unity's Resources folders: builds a GameObject from a view file.
//
// A view is Resources/<path>.txt beside the program (Resources.Load("a/b") reads Resources/a/b.txt).
// One line per object: its path under the prefab's root ("." for the root itself), a colon, then the
// components on it by type name (found in the loaded assemblies):
//     .: CSMessageWindow_Type_1
//     9999_1_1/9999_1_1_4_Btn: UIButton UIContents
// After a component, "field=path" links its reference field to the object at that path ("." the
// root; or the object's component of the field's type), "field=value" sets a number, flag or text field (a
// toggle's group=2 or startsActive=true); "tag=NAME" before any component tags the object, "position=X,Y,Z" places it under its parent;
// "inactive" leaves the object hidden.
// Parents come before their children; '#' starts a comment line. A texture is loaded as its name; a
// TextAsset is the file Resources/<path>.txt itself.
// The loader is installed when the stand-in loads; ResourcesViews.Install() puts it back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class ResourcesViews
    {
        private static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        private static GameObject s_Holder;

#pragma warning disable CA2255 // installs the loader before any Resources.Load
        [ModuleInitializer]
#pragma warning restore CA2255
        public static void Install()
        {
            Resources.Loader = Load;
        }

        private static Object Load(string path, Type type)
        {
            if (typeof(Texture).IsAssignableFrom(type)) return type == typeof(Texture2D) ? new Texture2D { name = path } : new Texture { name = path };
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (type == typeof(TextAsset)) return File.Exists(file) ? new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) } : null;
            if (s_Prefabs.TryGetValue(path, out GameObject prefab) && prefab != null) return prefab;
            if (!File.Exists(file)) return null;
            return s_Prefabs[path] = Build(Path.GetFileName(path), File.ReadAllLines(file));
        }

        /// <summary>The prefab sits under an inactive holder, so it wakes nothing and is found by no
        /// search; Instantiate copies it out.</summary>
        private static GameObject Build(string name, string[] lines)
        {
            if (s_Holder == null)
            {
                s_Holder = new GameObject("Resources");
                s_Holder.SetActive(false);
                Object.DontDestroyOnLoad(s_Holder);
            }
            var root = new GameObject(name);
            root.transform.SetParent(s_Holder.transform, false);
            var links = new List<(Component, string, string)>();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                GameObject go = path == "." ? root : Child(root.transform, path);
                if (colon < 0) continue;
                Component last = null;
                foreach (string word in line.Substring(colon + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int equal = word.IndexOf('=');
                    if (word == "inactive") go.SetActive(false);
                    else if (last == null && word.StartsWith("tag=")) go.tag = word.Substring(4);
                    else if (last == null && word.StartsWith("position="))
                    {
                        float[] xyz = word.Substring(9).Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                        go.transform.localPosition = new Vector3(xyz[0], xyz[1], xyz[2]);
                    }
                    else if (equal > 0) links.Add((last, word.Substring(0, equal), word.Substring(equal + 1)));
                    else last = go.AddComponent(FindType(word));
                }
            }
            foreach (var (component, member, target) in links)
            {
                System.Reflection.FieldInfo field = component.GetType().GetField(member);
                if (field != null && (field.FieldType.IsPrimitive || field.FieldType == typeof(string)))
                    field.SetValue(component, Convert.ChangeType(target, field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                else
                    Link(component, member, target == "." ? root : Child(root.transform, target));
            }
            return root;
        }

        /// <summary>Sets a component's reference field to the object at a path of the view (or its
        /// component of the field's type), as the prefab's inspector links do.</summary>
        private static void Link(Component component, string member, GameObject target)
        {
            System.Reflection.FieldInfo field = component.GetType().GetField(member);
            if (field == null) throw new InvalidOperationException("No field " + member + " on " + component.GetType().Name);
            field.SetValue(component, field.FieldType == typeof(GameObject) ? target : (object)target.GetComponent(field.FieldType));
        }

        private static GameObject Child(Transform root, string path)
        {
            Transform t = root;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.Find(part);
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    next.SetParent(t, false);
                }
                t = next;
            }
            return t.gameObject;
        }

        private static Type FindType(string name)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            if (type == null) throw new InvalidOperationException("No component type " + name);
            return type;
        }
    }
}
