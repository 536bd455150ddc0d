// The host example: plays Unity's part. Reads commands from standard input, one a line:
//   wait SECONDS | tap NAME | key R | pinch PIXELS | focus | screen [NAME] | quit
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.Reset();
        Scenes.Register();
        Host.Loaded += name => Console.WriteLine("scene " + name);
        Host.Open(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#")) continue;
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "wait": Host.Wait(float.Parse(arg)); break;
                // instantiated objects (customers) are named "NAME(Clone)"
                case "tap": if (!Host.Tap(arg) && !Host.Tap(arg + "(Clone)")) Console.WriteLine("no " + arg); break;
                case "key": if (Enum.TryParse(arg, true, out KeyCode key)) { Host.Key(key); Host.Frame(); } else Console.WriteLine("no key " + arg); break;
                case "pinch": Pinch(float.Parse(arg)); break;
                case "focus": Host.Focus(true); break;
                case "screen": Show(arg); break;
                case "quit": PlayerPrefs.Save(); return;
                default: Console.WriteLine("unknown command " + line); break;
            }
        }
        PlayerPrefs.Save();
    }

    // Two touches 200 px apart that move apart by `pixels` (together when negative) in one frame.
    public static void Pinch(float pixels)
    {
        float cx = Screen.width / 2f, cy = Screen.height / 2f, half = 100 + pixels / 2;
        Host.Touches(
            new Touch { position = new Vector2(cx - half, cy), deltaPosition = new Vector2(-pixels / 2, 0) },
            new Touch { position = new Vector2(cx + half, cy), deltaPosition = new Vector2(pixels / 2, 0) });
        Host.Frame();
    }

    // What shows: every active object with a Text, a sprite or a tinted renderer, and the camera's size (only those under NAME when given).
    static void Show(string under)
    {
        GameObject root = null;
        if (under != "" && (root = Host.Find(under)) == null) { Console.WriteLine("no " + under); return; }
        foreach (var go in Host.Objects.Where(g => g.activeInHierarchy))
        {
            int depth = 0;
            bool inside = root == null;
            for (var t = go.transform; t != null; t = t.parent, depth++) inside |= root != null && t == root.transform;
            if (!inside) continue;
            var text = go.GetComponent<Text>();
            var image = go.GetComponent<Image>();
            var renderer = go.GetComponent<Renderer>();
            Sprite sprite = image != null ? image.sprite : (renderer as SpriteRenderer)?.sprite;
            bool tinted = renderer != null && renderer.material.color != Color.white;
            var cam = go.GetComponent<Camera>();
            if (text == null && sprite == null && !tinted && cam == null) continue;
            var p = go.transform.localPosition;
            var scale = go.transform.localScale;
            Console.WriteLine(new string(' ', 2 * (depth - 1)) + go.name
                + (text != null ? " \"" + text.text + "\"" : "")
                + (sprite != null ? " [" + sprite.name + "]" : "")
                + (tinted ? " " + renderer.material.color : "")
                + (cam != null ? " size " + cam.orthographicSize : "")
                + $" at ({p.x:0.##}, {p.y:0.##})"
                + (scale != Vector3.one ? $" scale ({scale.x:0.##}, {scale.y:0.##})" : ""));
        }
    }
}
