// The host's commands: each turns into the input the engine would deliver (touches, virtual
// buttons, UI pointer events), then a frame runs. After each, Output gives the new log lines and
// the text of every active text component (the renderer's stand-in).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Count of Debug.lines already handed out by Output; Boot sets it back to 0.
    /// </summary>
    static int shown;

    /// <summary>
    /// Order matters: Engine.Reset comes first, then the screen size that touch positions derive
    /// from, then Register so scene names resolve, then Build with Scenes.Game so the GameManager
    /// exists. Only after that is the named scene loaded.
    /// </summary>
    public static void Boot(string scene, string prefs)
    {
        Engine.Reset();
        shown = 0;
        PlayerPrefs.path = prefs;
        // With 800 by 480, tap lands at x 400, touch left at x 200 and touch right at x 600, all
        // at y 240.
        Screen.width = 800;
        Screen.height = 480;
        Scenes.Register();
        Engine.Build(Scenes.Game);
        Do("load " + scene);
    }

    public static void Do(string line)
    {
        // Splits on spaces and drops empty entries, so "  wait   2 " gives ["wait", "2"]; a blank
        // line does nothing.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // A missing second word becomes "", but w[2] and later are indexed directly, so a short
        // drag or move throws and the catch below logs it.
        string arg = w.Length > 1 ? w[1] : "";
        try
        {
            switch (w[0])
            {
                case "load": Application.LoadLevel(arg); Engine.Frame(); Engine.Frame(); break;
                case "wait": Engine.Run(F(arg)); break;
                case "tap": Touch(Find(arg), Screen.width / 2f, 0, true); break;
                // Any word other than left means the right quarter; the optional third word is the
                // horizontal delta. With tap false only On_TouchDown is raised, like a finger held
                // down; tap raises start, down and up in one frame.
                case "touch": Touch(null, arg == "left" ? Screen.width / 4f : Screen.width * 3 / 4f, w.Length > 2 ? F(w[2]) : 0, false); break;
                case "press": Press(arg, true); break;
                case "release": Press(arg, false); break;
                case "drag": Drag(Find(arg), Find(w[2])); break;
                case "click": Click(Find(arg)); break;
                case "move": Find(arg).transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4])); Engine.Frame(); break;
                // All words after anim are joined back with single spaces, so a state name may
                // contain spaces.
                case "anim": easy.me.meca.Play(string.Join(" ", w.Skip(1))); Engine.Frame(); break;
                // Spawns by name only from the current scene's prefabs, at the position of the
                // named active object.
                case "spawn": UnityEngine.Object.Instantiate(Scenes.prefabs[arg], Find(w[2]).transform.position, Quaternion.identity); Engine.Frame(); break;
                default: Debug.Log("host: unknown command " + w[0]); break;
            }
        }
        catch (Exception e)
        {
            // Any failing command, including a bad number or a missing object, ends as one log
            // line, and the host keeps reading.
            Debug.Log("host: " + line + ": " + e.Message);
        }
    }

    /// <summary>
    /// Uses the invariant culture, so "1.5" parses whatever the machine's locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// GameObject.Find returns only active objects; a null result becomes an ArgumentException,
    /// which Do logs.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    static void Touch(GameObject picked, float x, float dx, bool tap)
    {
        Gesture g = new Gesture { pickedObject = picked, position = new Vector2(x, Screen.height / 2f), deltaPosition = new Vector2(dx, 0) };
        Engine.Frame(() => EasyTouch.Touch(g, tap, true, tap));
    }

    static void Press(string button, bool down)
    {
        // SetButton marks the change for frame Engine.frame + 1, the next frame. GetButtonDown or
        // GetButtonUp therefore answer true only inside the frame run here.
        ETCInput.SetButton(button, down);
        Engine.Frame(() =>
        {
            // ToArray takes a snapshot first, so receivers that create or destroy objects don't
            // change the sequence being walked.
            foreach (GameObject g in Engine.scene.Where(o => o.activeInHierarchy).ToArray())
            {
                if (down)
                {
                    // A press sends On_ButtonDown and then On_ButtonPress in the same frame; a
                    // release sends only On_ButtonUp. DontRequireReceiver skips objects that lack
                    // the method.
                    g.SendMessage("On_ButtonDown", button, SendMessageOptions.DontRequireReceiver);
                    g.SendMessage("On_ButtonPress", button, SendMessageOptions.DontRequireReceiver);
                }
                else g.SendMessage("On_ButtonUp", button, SendMessageOptions.DontRequireReceiver);
            }
        });
    }

    /// <summary>A card onto a zone lands at its end; onto a card, just before it.</summary>
    static void Drag(GameObject card, GameObject target)
    {
        // The target counts as a card when it has an IBeginDragHandler, and otherwise as a zone.
        // The pointer goes 1 unit left of a card, or 100000 units right of a zone, beyond its last
        // child.
        bool onCard = target.GetComponent<IBeginDragHandler>() != null;
        Vector3 at = target.transform.position + new Vector3(onCard ? -1 : 100000, 0, 0);
        PointerEventData e = new PointerEventData { pointerDrag = card, position = at };
        Engine.Frame(() =>
        {
            // The same event object is used throughout, in the order a real drag delivers: begin,
            // enter, drag, drop, end, exit.
            Send<IBeginDragHandler>(card, h => h.OnBeginDrag(e));
            Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(e));
            Send<IDragHandler>(card, h => h.OnDrag(e));
            Send<IDropHandler>(target, h => h.OnDrop(e));
            Send<IEndDragHandler>(card, h => h.OnEndDrag(e));
            Send<IPointerExitHandler>(target, h => h.OnPointerExit(e));
        });
    }

    static void Click(GameObject g)
    {
        // Clicks at the object's own position: down, up, then click, each sent to the first
        // handling object up the parents.
        PointerEventData e = new PointerEventData { position = g.transform.position };
        Engine.Frame(() =>
        {
            Send<IPointerDownHandler>(g, h => h.OnPointerDown(e));
            Send<IPointerUpHandler>(g, h => h.OnPointerUp(e));
            Send<IPointerClickHandler>(g, h => h.OnPointerClick(e));
        });
    }

    /// <summary>To the first object, from g up its parents, that handles the event.</summary>
    static void Send<T>(GameObject g, Action<T> call)
    {
        // Climbs from g through its parents. The first object with any T calls every T handler it
        // holds, and then the walk stops. A throwing handler is logged and the remaining handlers
        // still run.
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            T[] handlers = t.gameObject.GetComponents<T>();
            if (handlers.Length == 0) continue;
            foreach (T h in handlers)
            {
                try { call(h); } catch (Exception x) { Debug.LogException(x); }
            }
            return;
        }
    }

    public static string Output()
    {
        StringBuilder sb = new StringBuilder();
        // Takes only the log lines added since the last call, and advances shown past them.
        for (; shown < Debug.lines.Count; shown++) sb.AppendLine(Debug.lines[shown]);
        foreach (GameObject g in Engine.scene.Where(o => o.activeInHierarchy).ToArray())
            foreach (Component c in g.GetComponents<Component>())
            {
                // A Text counts only while enabled; TextMesh and EasyFontTextMesh always count.
                // Each gives one "name: text" line, in scene order and then component order.
                string t = c is Text x ? (x.enabled ? x.text : null) : c is TextMesh m ? m.text : c is EasyFontTextMesh f ? f.Text : null;
                if (t != null) sb.AppendLine(g.name + ": " + t);
            }
        return sb.ToString();
    }
}
