// Stand-in for the Unity player's frame loop (the host), headless: runs frames and reads typed commands
// (frames, wait, click, hold, tap, key, type, show, quit) one a line; '#' starts a comment; end of input = quit.
using System;
using UnityEngine.SceneManagement;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Reads one command per line, strips '#' comments and blank lines, echoes the line, runs it,
    /// and prints "bad command" when its arguments fail to parse; on quit or at the end of input it
    /// quits. Frame runs one pass of the player loop, and the input commands run frames around the
    /// simulated input.
    /// </summary>
    public static class Host
    {
        static float fixedTime;
        static bool launched;

        public static void Run(TextReader input)
        {
            string line;
            while (!Application.quitRequested && (line = input.ReadLine()) != null)
            {
                int hash = line.IndexOf('#');
                if (hash >= 0) line = line.Substring(0, hash);
                line = line.Trim();
                if (line.Length == 0) continue;
                Console.WriteLine("> " + line);
                try
                {
                    Execute(line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
                {
                    Console.WriteLine("bad command: " + line);
                }
            }
            Quit();
        }

        static void Execute(string[] cmd)
        {
            switch (cmd[0])
            {
                case "frames":
                    Frames(int.Parse(cmd[1], CultureInfo.InvariantCulture));
                    break;
                case "wait":
                    float until = Time.time + float.Parse(cmd[1], CultureInfo.InvariantCulture);
                    for (int i = 0; Time.time < until - 1e-4f && i < 1000000; i++) Frame();
                    break;
                case "click":
                    Click(string.Join(" ", cmd, 1, cmd.Length - 1), -1f);
                    break;
                case "hold":
                    Click(string.Join(" ", cmd, 1, cmd.Length - 2), float.Parse(cmd[cmd.Length - 1], CultureInfo.InvariantCulture));
                    break;
                case "tap":
                    Input.mousePosition = new Vector3(float.Parse(cmd[1], CultureInfo.InvariantCulture), float.Parse(cmd[2], CultureInfo.InvariantCulture), 0f);
                    Input.mouseDown[0] = Input.mouseHeld[0] = true;
                    Frame();
                    Input.mouseDown[0] = Input.mouseHeld[0] = false;
                    Input.mouseUp[0] = true;
                    Frame();
                    Input.mouseUp[0] = false;
                    break;
                case "key":
                    Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), cmd[1], true));
                    Frame();
                    Input.keysDown.Clear();
                    break;
                case "type":
                    var field = Engine.FindPath(cmd[1], true)?.GetComponent<InputField>();
                    if (field == null) Console.WriteLine("type: no input field " + cmd[1]);
                    else field.text = string.Join(" ", cmd, 2, cmd.Length - 2);
                    break;
                case "show":
                    Console.Write(Show());
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("unknown command: " + cmd[0]);
                    break;
            }
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n && !Application.quitRequested; i++) Frame();
        }

        // One frame of the player loop: fixed steps with physics, Start, Update, LateUpdate, scene loads, destruction.
        public static void Frame()
        {
            // Unlike Unity's player, which takes deltaTime from the real time the last frame took,
            // every frame here advances time by the same fixed step times timeScale.
            Time.deltaTime = Time.Frame * Time.timeScale;
            Time.time += Time.deltaTime;
            Engine.RunStarts();
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedTime += Time.fixedDeltaTime;
                Engine.RunUpdates("FixedUpdate");
                Physics.Step();
            }
            Engine.RunStarts();
            Engine.RunUpdates("Update");
            Engine.RunUpdates("LateUpdate");
            SceneManager.Tick();
            Engine.FlushDestroyed();
            // As a phone's player does at launch: the app is running (not paused) from the end of the first frame.
            if (!launched) Engine.Broadcast("OnApplicationPause", false);
            launched = true;
        }

        // The pointer events come inside a frame, as from the event system: new objects have had their Start.
        static void Click(string path, float holdSeconds)
        {
            Engine.RunStarts();
            var go = Engine.FindPath(path, true);
            if (go == null) { Console.WriteLine("click: no object " + path); return; }
            if (!go.activeInHierarchy) { Console.WriteLine("click: " + path + " is inactive"); return; }
            var selectable = go.GetComponent<Selectable>();
            if (selectable != null && (!selectable.interactable || !selectable.enabled)) { Console.WriteLine("click: " + path + " is not interactable"); return; }
            var data = new PointerEventData(EventSystem.current);
            // The pointer position is always the screen's centre, not where the clicked object is.
            data.position = new Vector2(Screen.width / 2f, Screen.height / 2f);
            EventSystem.pointerOverUI = true;
            try
            {
                // The handlers are called only on the clicked object's own components, while
                // Unity's event system sends each event to the nearest object up the hierarchy
                // that handles it.
                foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
                if (holdSeconds >= 0)
                {
                    float until = Time.time + holdSeconds;
                    for (int i = 0; Time.time < until - 1e-4f && i < 1000000; i++) Frame();
                }
                foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
                if (holdSeconds < 0)
                {
                    foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
                    go.GetComponent<Button>()?.Press();
                    go.GetComponent<Toggle>()?.Press();
                }
            }
            catch (Exception e)
            {
                Engine.LogException(e);
            }
            EventSystem.pointerOverUI = false;
            Engine.FlushDestroyed();
        }

        // What the screen shows, as text: each active screen under a top canvas in draw order, and in it the
        // active objects' texts, toggle states, fill amounts, inputs and non-interactable controls.
        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (var canvas in Engine.FindAll<Canvas>())
            {
                if (canvas.transform.parent != null && canvas.transform.parent.GetComponentInParent<Canvas>() != null) continue;
                foreach (Transform screen in canvas.transform)
                {
                    if (!screen.gameObject.activeInHierarchy || screen.GetComponents<Component>().Length < 2) continue;
                    sb.Append('[').Append(screen.name).Append(']').AppendLine();
                    screen.Walk(false, t =>
                    {
                        string rel = Relative(screen, t);
                        var text = t.GetComponent<Text>();
                        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) sb.AppendLine("  " + rel + ": \"" + text.text.Replace("\n", "\\n") + "\"");
                        var input = t.GetComponent<InputField>();
                        if (input != null) sb.AppendLine("  " + rel + ": input \"" + input.text + "\"");
                        var toggle = t.GetComponent<Toggle>();
                        if (toggle != null) sb.AppendLine("  " + rel + ": " + (toggle.isOn ? "on" : "off"));
                        var image = t.GetComponent<Image>();
                        if (image != null && (image.type == Image.Type.Filled || image.fillAmount < 1f)) sb.AppendLine("  " + rel + ": fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                        var sel = t.GetComponent<Selectable>();
                        if (sel != null && !sel.interactable) sb.AppendLine("  " + rel + ": not interactable");
                    });
                }
            }
            return sb.ToString();
        }

        static string Relative(Transform top, Transform t)
        {
            if (t == top) return ".";
            string path = t.name;
            for (var p = t.parent; p != null && p != top; p = p.parent) path = p.name + "/" + path;
            return path;
        }

        static void Quit()
        {
            // Unlike a quitting Unity player, which goes on to disable and destroy the scene's
            // objects, only OnApplicationQuit is sent here before the preferences are saved.
            Engine.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }
}
