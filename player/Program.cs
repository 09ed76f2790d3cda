using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Plays Unity's part: loads the first scene, runs frames and takes the player's input as typed
    /// commands, printing what the screen would show.
    /// </summary>
    public static class Program
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public const string Help =
            "commands: load <scene> | wait <seconds> | click <path> | swipe <path> <dx> [dy] |\n" +
            "          call <path> <Component>.<Method> [arg] |\n" +
            "          set <path> <value> | key <KeyCode> | hold <KeyCode> <seconds> | show [path] | prefs | help | quit\n" +
            "<path> is an object's path from its root, e.g. Canvas/RateUs/Star3";

        public static int Main(string[] args)
        {
            // Unity log messages go to the console, indented under the command that caused them.
            // For an exception only the first line of its stack is printed.
            Application.logMessageReceived += (text, stack, type) =>
            {
                var prefix = type == LogType.Log ? "log" : type.ToString().ToLowerInvariant();
                Console.WriteLine("  " + prefix + ": " + text);
                if (type == LogType.Exception && !string.IsNullOrEmpty(stack))
                    Console.WriteLine("    " + stack.TrimStart().Split('\n')[0].Trim());
            };
            Scenes.RegisterAll();
            // The first argument names the starting scene; without one it is "menu".
            Engine.LoadSceneNow(args.Length > 0 ? args[0] : "menu");
            // Like "load", a start runs one frame before the scene's name is printed.
            Engine.Frame();
            Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " loaded; type help for the commands");
            string line;
            // The loop ends on a quit request from the game, at the end of input, or on "quit".
            while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped, so a command script fed on
                // standard input can carry its own notes.
                if (line.Length == 0 || line.StartsWith("#")) continue;
                // Each command is echoed, so piped output reads as a transcript.
                Console.WriteLine("> " + line);
                if (line == "quit") break;
                // A failing command prints one error line and the loop goes on. Handlers reached
                // through reflection throw TargetInvocationException, so the inner message is
                // shown instead.
                try { Console.Write(Run(line)); }
                catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException.Message : e.Message)); }
            }
            // Prefs are saved however the loop ends.
            PlayerPrefs.Save();
            return 0;
        }

        /// <summary>Runs one command and returns what it prints.</summary>
        public static string Run(string line)
        {
            // The split is at the first space only, so the rest keeps its spaces: "set Canvas/Name
            // Ann Lee" gives cmd "set" and rest "Canvas/Name Ann Lee".
            var parts = line.Split(new[] { ' ' }, 2);
            var cmd = parts[0];
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            switch (cmd)
            {
                case "help": return Help + "\n";
                case "load":
                    Engine.LoadSceneNow(rest);
                    Engine.Frame();
                    return "scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "\n";
                case "wait":
                    // Numbers are parsed in the invariant culture, so "0.5" works under any
                    // locale. Bad input throws, and Main reports it.
                    Engine.RunFor(float.Parse(rest, Inv));
                    return "";
                case "click": return Click(rest);
                case "swipe": return Swipe(rest);
                case "call": return Call(rest);
                case "set": return Set(rest);
                case "key":
                    // Key names are matched ignoring case, so "escape" and "Escape" are both
                    // accepted.
                    Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    Engine.Frame();
                    return "";
                case "hold":
                    {
                        // hold needs a key and a duration. Without the duration, indexing words[1]
                        // throws and Main prints the error.
                        var words = rest.Split(' ');
                        var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[0], true);
                        Input.Hold(key);
                        Engine.RunFor(float.Parse(words[1], Inv));
                        // The key is released only after the held time has run, and one more frame
                        // follows so the release is seen.
                        Input.Release(key);
                        Engine.Frame();
                        return "";
                    }
                case "show": return Show(rest);
                case "prefs":
                    return string.Concat(PlayerPrefs.All().Select(p => p.Key + " = " + p.Value + "\n"));
                default: return "unknown command: " + cmd + "\n" + Help + "\n";
            }
        }

        /// <summary>The object at a path from its root, active or not.</summary>
        public static GameObject Find(string path)
        {
            // Slashes at either end are trimmed. The first segment is matched against root names
            // and the rest is looked up below that root. When roots share a name, the first one
            // holding the rest wins.
            var parts = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (var r in Engine.RootObjects())
                if (r.name == parts[0])
                {
                    if (parts.Length == 1) return r;
                    var t = r.transform.Find(parts[1]);
                    if (t != null) return t.gameObject;
                }
            return null;
        }

        /// <summary>
        /// The message of the ArgumentException is what the player sees from Main.
        /// </summary>
        static GameObject FindActive(string path)
        {
            var g = Find(path);
            if (g == null) throw new ArgumentException("no object " + path);
            if (!g.activeInHierarchy) throw new ArgumentException(path + " is not on screen");
            return g;
        }

        /// <summary>A click as the event system sends it: pointer down, up, then click.</summary>
        public static string Click(string path)
        {
            var g = FindActive(path);
            // The pointer sits at the screen's centre, not over the object, so handlers that read
            // the position see the centre.
            var data = new PointerEventData(EventSystem.current) { position = new Vector2(Screen.width / 2f, Screen.height / 2f) };
            bool handled = false;
            // Only components on the object itself get the events; nothing bubbles to parents. The
            // order is down, up, click.
            foreach (var h in g.GetComponents<IPointerDownHandler>()) { h.OnPointerDown(data); handled = true; }
            foreach (var h in g.GetComponents<IPointerUpHandler>()) { h.OnPointerUp(data); handled = true; }
            foreach (var h in g.GetComponents<IPointerClickHandler>()) { h.OnPointerClick(data); handled = true; }
            // With no handler, no frame runs and nothing changes.
            if (!handled) return path + " takes no clicks\n";
            Engine.Frame();
            return "";
        }

        /// <summary>A swipe: the pointer goes down at the screen's centre and up dx, dy pixels away.</summary>
        public static string Swipe(string rest)
        {
            var parts = rest.Split(' ');
            if (parts.Length < 2) return "usage: swipe <path> <dx> [dy]\n";
            var g = FindActive(parts[0]);
            var at = new Vector2(Screen.width / 2f, Screen.height / 2f);
            // dx and dy are pixels and dy defaults to 0. "swipe Canvas/List -200" puts the pointer
            // down at the centre and up 200 px to its left. No drag or click events are sent.
            var by = new Vector2(float.Parse(parts[1], Inv), parts.Length > 2 ? float.Parse(parts[2], Inv) : 0f);
            foreach (var h in g.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData(EventSystem.current) { position = at });
            foreach (var h in g.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData(EventSystem.current) { position = at + by });
            Engine.Frame();
            return "";
        }

        /// <summary>Calls a handler the scene wires to a UI event: call path Component.Method [arg].</summary>
        public static string Call(string rest)
        {
            // At most three pieces: the path, Component.Method, and the argument with its spaces
            // kept.
            var parts = rest.Split(new[] { ' ' }, 3);
            if (parts.Length < 2 || !parts[1].Contains(".")) return "usage: call <path> <Component>.<Method> [arg]\n";
            var g = FindActive(parts[0]);
            // The split is at the last dot: "Foo.Bar" gives "Foo" and "Bar".
            var dot = parts[1].LastIndexOf('.');
            var typeName = parts[1].Substring(0, dot);
            var method = parts[1].Substring(dot + 1);
            // Components are matched by short type name, and the first match on the object is
            // used.
            var comp = g.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == typeName);
            if (comp == null) return parts[0] + " has no " + typeName + "\n";
            var arg = parts.Length > 2 ? parts[2] : null;
            // Non-public methods count too. The method is picked by name and by parameter count, 0
            // without an argument and 1 with one. Among same-count overloads, whichever reflection
            // lists first is taken.
            var m = comp.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) return typeName + " has no " + method + (arg == null ? "()" : "(arg)") + "\n";
            var result = m.Invoke(comp, arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) });
            Engine.Frame();
            // A value is printed only when the method returns something other than null.
            return result == null || m.ReturnType == typeof(void) ? "" : "= " + result + "\n";
        }

        /// <summary>
        /// Strings pass as they are and enum names are matched ignoring case. A bool is true only
        /// for "1" or "true" in any case; everything else is false. Other types go through
        /// ChangeType in the invariant culture, so "2.5" becomes 2.5f for a float.
        /// </summary>
        static object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            return System.Convert.ChangeType(s, t, Inv);
        }

        /// <summary>Sets a widget's value as the player would: a slider, an input field or a toggle.</summary>
        public static string Set(string rest)
        {
            var parts = rest.Split(new[] { ' ' }, 2);
            if (parts.Length < 2) return "usage: set <path> <value>\n";
            var g = FindActive(parts[0]);
            var slider = g.GetComponent<Slider>();
            var input = g.GetComponent<InputField>();
            var toggle = g.GetComponent<Toggle>();
            // The first interactable widget among slider, input field and toggle takes the value.
            // A widget that is not interactable refuses it, as it would refuse the player.
            if (slider != null && slider.interactable) slider.value = float.Parse(parts[1], Inv);
            else if (input != null && input.interactable) { input.text = parts[1]; input.EndEdit(); }
            else if (toggle != null && toggle.interactable) toggle.isOn = (bool)Convert(parts[1], typeof(bool));
            else return parts[0] + " takes no value\n";
            Engine.Frame();
            return "";
        }

        /// <summary>
        /// Without a path: the active objects that show something (texts, widgets, sounds), with the
        /// objects above them. With a path: that object's active subtree with positions.
        /// </summary>
        public static string Show(string path)
        {
            var sb = new StringBuilder();
            // With a path, every active object in the subtree is listed with its position and
            // components, even when it shows nothing.
            if (path.Length > 0)
            {
                var g = Find(path);
                if (g == null) return "no object " + path + "\n";
                if (!g.activeInHierarchy) return path + " is not on screen\n";
                Tree(sb, g, 0, true);
                return sb.ToString();
            }
            sb.Append("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "\n");
            // Inactive roots are skipped.
            foreach (var r in Engine.RootObjects())
                if (r.activeInHierarchy) Tree(sb, r, 0, false);
            return sb.ToString();
        }

        /// <summary>
        /// Children are written into their own builder first. That way the parent's line comes
        /// before them, yet it is dropped when neither it nor any descendant has something to show.
        /// Returns whether a line was written.
        /// </summary>
        static bool Tree(StringBuilder sb, GameObject g, int depth, bool all)
        {
            var own = Describe(g, all);
            var inner = new StringBuilder();
            bool any = false;
            foreach (Transform c in g.transform)
                if (c.gameObject.activeInHierarchy) any |= Tree(inner, c.gameObject, depth + 1, all);
            // In full mode every active object is printed.
            if (!all && own.Length == 0 && !any) return false;
            sb.Append(new string(' ', depth * 2)).Append(g.name).Append(own).Append('\n').Append(inner);
            return true;
        }

        static string Describe(GameObject g, bool all)
        {
            var d = new StringBuilder();
            foreach (var c in g.GetComponents<Component>())
            {
                switch (c)
                {
                    // Empty texts are left out. Newlines are escaped to keep one line per object.
                    case Text t when t.enabled: if (t.text.Length > 0) d.Append(" \"" + t.text.Replace("\n", "\\n") + "\""); break;
                    case Button b when b.enabled: d.Append(b.IsInteractable() ? " [button]" : " [button, off]"); break;
                    // "0.##" drops trailing zeros: 0.5 prints "0.5", 1 prints "1", 0.333 prints
                    // "0.33".
                    case Slider s when s.enabled: d.Append(" [slider " + s.value.ToString("0.##", Inv) + "]"); break;
                    case Toggle tg when tg.enabled: d.Append(tg.isOn ? " [on]" : " [off]"); break;
                    case InputField i when i.enabled: d.Append(" [input \"" + i.text + "\"]"); break;
                    // Images are listed only while partly filled; a full image says nothing.
                    case Image im when im.enabled && im.fillAmount < 1f: d.Append(" [fill " + im.fillAmount.ToString("0.##", Inv) + "]"); break;
                    // Muted or zero-volume sources are still listed, marked "(silent)".
                    case AudioSource a:
                        foreach (var clip in a.Sounding()) d.Append(" ♪" + clip.name + (a.mute || a.volume <= 0f ? " (silent)" : ""));
                        break;
                }
            }
            if (all)
            {
                var p = g.transform.position;
                // Position to one decimal, e.g. "(0.0, 0.0, 25.0)".
                d.Append(" @" + p.ToString("0.#"));
                // Transform is left out because every object has one.
                var names = g.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name).ToArray();
                if (names.Length > 0) d.Append(" {" + string.Join(", ", names) + "}");
            }
            return d.ToString();
        }
    }
}
