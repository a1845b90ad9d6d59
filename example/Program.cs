// The host's part: the first scene's object, the frame loop, and the user's input.
// Input lines: "click NAME" (OnClick to the named control, as NGUI sends it, none while its collider
// is off; else a tap on the GUI button of that text drawn last frame), "click LABEL@TEXT" (a touch
// on TEXT where the named label prints it, e.g. a chat line's name link), "type NAME TEXT" (the named input's text), "choose NAME
// VALUE" (the named popup list's choice), "touch NAME" (a tap where the main camera sees the named world
// object), "screen" (what the screen shows), "quit". A NAME may end in "#N": the Nth active object of
// that name (rows of a grid share one), e.g. "click g9_1_2_1_1_2_Price#2".
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        var lines = new BlockingCollection<string>();
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.Add("quit"); }) { IsBackground = true }.Start();

        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        while (true)
        {
            double now = clock.Elapsed.TotalSeconds;
            EngineLoop.Step((float)(now - last));
            last = now;
            while (lines.TryTake(out string line))
            {
                string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                GameObject target = words.Length > 1 ? Find(words[1]) : null;
                switch (words[0])
                {
                    case "quit": return;
                    case "screen": Console.Write(ScreenView.Describe()); break;
                    case "click" when target == null && words.Length > 1 && words[1].Contains('@') && TapText(line.Trim().Substring(5).Trim()): break;
                    case "click" when target != null: UICamera.Click(target); break;
                    case "click" when GUI.Press(line.Trim().Substring(5).Trim()): break;
                    case "touch" when target != null && Camera.main != null: Input.Tap(Camera.main.WorldToScreenPoint(target.transform.position)); break;
                    // "drag NAME TARGET": a touch drags the named object and is lifted over the target (NGUI's drag and drop).
                    case "drag" when target != null && words.Length > 2 && Find(words[2]) != null:
                        UICamera.Drag(target, Find(words[2])); break;
                    case "type" when target != null && target.GetComponent<UIInput>() != null:
                        target.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : ""; break;
                    case "choose" when target != null && target.GetComponent<UIPopupList>() != null:
                        target.GetComponent<UIPopupList>().value = words.Length > 2 ? words[2] : ""; break;
                    default: Console.WriteLine("? " + line); break;
                }
            }
            Thread.Sleep(16);
        }
    }

    // "NAME#N": the Nth active object of that name, in the order they were made; else GameObject.Find.
    private static GameObject Find(string name)
    {
        int hash = name.LastIndexOf('#');
        if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out int n) || n < 1) return GameObject.Find(name);
        string plain = name.Substring(0, hash);
        return UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.name == plain).Skip(n - 1).FirstOrDefault();
    }

    // "LABEL@TEXT": a touch on TEXT as the named label prints it (a chat line's name link).
    private static bool TapText(string word)
    {
        int at = word.IndexOf('@');
        UILabel label = Find(word.Substring(0, at))?.GetComponent<UILabel>();
        return label != null && UICamera.Tap(label, word.Substring(at + 1));
    }
}
