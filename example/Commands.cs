// The host's stand-in for a phone's screen and input: each command line is a tap, a setting, a stick
// or button press, a contact between two objects, a wait, or a look at what the screen shows. Effects
// print through HostLog; a bad line prints "error: ..." and the session goes on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    public static class Commands
    {
        private const float Frame = 1f / 60f;
        private static readonly Assembly GameAssembly = typeof(UIController).Assembly;
        private static readonly MethodInfo FindObjectOfTypeMethod = typeof(Object).GetMethods()
            .First(m => m.Name == "FindObjectOfType" && m.IsGenericMethodDefinition && m.GetParameters().Length == 0);

        /// <summary>
        /// True once the session has quit (the quit command, or the game called Application.Quit).
        /// </summary>
        public static bool Finished { get; internal set; }

        private sealed class CommandException : Exception
        {
            public CommandException(string message) : base(message) { }
        }

        public static void Execute(string line)
        {
            line = line == null ? "" : line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return;
            }
            try
            {
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                HostLog.Write(e is CommandException ? "error: " + e.Message : $"error: {e.GetType().Name}: {e.Message}");
            }
            if (Application.QuitRequested && !Finished)
            {
                Quit();
            }
        }

        private static void Run(string[] words)
        {
            switch (words[0])
            {
                case "show":
                    Show();
                    break;
                case "wait":
                    Need(words, 2, "wait <seconds>");
                    SceneRunner.Run(Number(words[1]));
                    break;
                case "axis":
                    Need(words, 3, "axis <name> <value>");
                    Input.SetAxis(words[1], Number(words[2]));
                    break;
                case "press":
                    Need(words, 2, "press <button>");
                    Input.PressButton(words[1]);
                    SceneRunner.Step(Frame);
                    break;
                case "key":
                    Need(words, 2, "key <KeyCode>");
                    Input.PressKey(Parse<KeyCode>(words[1]));
                    SceneRunner.Step(Frame);
                    break;
                case "touch":
                    Need(words, 3, "touch <object> <object>");
                    SceneRunner.Contact(Find(words[1]), Find(words[2]));
                    break;
                case "place":
                    Need(words, 4, "place <object> <x> <y>");
                    Transform transform = Find(words[1]).transform;
                    transform.position = new Vector3(Number(words[2]), Number(words[3]), transform.position.z);
                    break;
                case "set":
                    Need(words, 3, "set <object> <value>");
                    SetControl(Find(words[1]), words[2]);
                    break;
                case "platform":
                    Need(words, 2, "platform <RuntimePlatform>");
                    Application.platform = Parse<RuntimePlatform>(words[1]);
                    break;
                case "online":
                    Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "offline":
                    Application.internetReachability = NetworkReachability.NotReachable;
                    break;
                case "quit":
                    Quit();
                    break;
                default:
                    if (!words[0].Contains('.'))
                    {
                        throw new CommandException("unknown command " + words[0]);
                    }
                    Call(words[0], words.Skip(1).ToArray());
                    break;
            }
        }

        private static void Quit()
        {
            Finished = true;
            SceneRunner.Quit();
        }

        #region Objects
        /// <summary>
        /// The scene object with this name, an active one first.
        /// </summary>
        public static GameObject Find(string name)
        {
            GameObject inactive = null;
            foreach (GameObject gameObject in SceneRunner.SceneObjects)
            {
                if (gameObject == null || gameObject.name != name)
                {
                    continue;
                }
                if (gameObject.activeInHierarchy)
                {
                    return gameObject;
                }
                inactive ??= gameObject;
            }
            return inactive ?? throw new CommandException("no object named " + name);
        }

        private static void SetControl(GameObject gameObject, string value)
        {
            Toggle toggle = gameObject.GetComponent<Toggle>();
            Slider slider = gameObject.GetComponent<Slider>();
            if (toggle != null)
            {
                toggle.isOn = (bool)Convert(value, typeof(bool));
            }
            else if (slider != null)
            {
                slider.value = Number(value);
            }
            else
            {
                throw new CommandException(gameObject.name + " has no Toggle or Slider");
            }
        }
        #endregion

        #region Type.Method
        /// <summary>
        /// A tap on a button wired to Type.Method of the scene's active object of that type (or an
        /// inspector button). Arguments are converted to the parameter types; a lone string parameter
        /// takes the rest of the line.
        /// </summary>
        private static void Call(string target, string[] arguments)
        {
            int dot = target.IndexOf('.');
            string typeName = target.Substring(0, dot);
            string methodName = target.Substring(dot + 1);
            Type type = GameAssembly.GetType(typeName);
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                throw new CommandException("no game component type " + typeName);
            }
            object instance = FindObjectOfTypeMethod.MakeGenericMethod(type).Invoke(null, null);
            if (instance == null)
            {
                throw new CommandException("no active " + typeName + " in the scene");
            }

            List<MethodInfo> named = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == methodName && (m.IsPublic || m.GetCustomAttribute<Sirenix.OdinInspector.ButtonAttribute>() != null))
                .ToList();
            if (named.Count == 0)
            {
                throw new CommandException(typeName + " has no public method " + methodName);
            }
            MethodInfo method = named.FirstOrDefault(m => m.GetParameters().Length == arguments.Length)
                ?? named.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(string) && arguments.Length > 1);
            if (method == null)
            {
                string counts = string.Join(" or ", named.Select(m => m.GetParameters().Length).Distinct());
                throw new CommandException($"{typeName}.{methodName} takes {counts} argument(s), got {arguments.Length}");
            }

            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length == 1 && arguments.Length > 1)
            {
                arguments = new[] { string.Join(" ", arguments) };
            }
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                values[i] = Convert(arguments[i], parameters[i].ParameterType);
            }
            object result = method.Invoke(instance, values);
            if (method.ReturnType != typeof(void))
            {
                HostLog.Write("result: " + (result ?? "null"));
            }
        }

        private static object Convert(string text, Type type)
        {
            try
            {
                if (type == typeof(string))
                {
                    return text;
                }
                if (type.IsEnum)
                {
                    return Enum.Parse(type, text, true);
                }
                if (type == typeof(bool))
                {
                    return bool.Parse(text);
                }
                return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
            {
                string expected = type.IsEnum ? string.Join("|", Enum.GetNames(type)) : type.Name;
                throw new CommandException($"cannot read '{text}' as {expected}");
            }
        }
        #endregion

        #region Show
        /// <summary>
        /// Prints the open screen and the UI stack (bottom first), every text that is on screen, every
        /// UI image on screen that is not a button's own, the shared background, the camera, the audio
        /// sources, and every sprite of the world (outside the canvas) with its position, velocity and
        /// colour.
        /// </summary>
        public static void Show()
        {
            UIController ui = Object.FindObjectOfType<UIController>();
            if (ui != null)
            {
                HostLog.Write($"ui: {ui.ActiveUI} (stack: {string.Join(", ", ui.UIStack.Reverse())})");
            }
            foreach (GameObject gameObject in SceneRunner.SceneObjects)
            {
                if (gameObject == null || !gameObject.activeInHierarchy)
                {
                    continue;
                }
                TextMeshProUGUI text = gameObject.GetComponent<TextMeshProUGUI>();
                if (text != null && text.enabled && OnScreen(gameObject.transform.position))
                {
                    HostLog.Write($"text {gameObject.name}: {(text.text ?? "").Replace("\n", "\\n")}");
                }
            }
            foreach (GameObject gameObject in SceneRunner.SceneObjects)
            {
                Image image = gameObject == null || !gameObject.activeInHierarchy ? null : gameObject.GetComponent<Image>();
                if (image == null || gameObject.GetComponent<Button>() != null || !OnScreen(gameObject.transform.position))
                {
                    continue;
                }
                RectTransform rect = (RectTransform)gameObject.transform;
                string line = $"image {gameObject.name} at {Format(rect.anchoredPosition)} scale {Format(rect.localScale)}"
                    + string.Format(CultureInfo.InvariantCulture, " rotation {0:0.0} colour {1}", rect.localRotation.eulerAngles.z, image.color);
                if (image.sprite != null)
                {
                    line += " showing " + image.sprite.name;
                }
                if (image.fillAmount < 1f)
                {
                    line += string.Format(CultureInfo.InvariantCulture, " fill {0:0.00}", image.fillAmount);
                }
                HostLog.Write(line);
            }
            if (ui != null)
            {
                GameObject background = ui.UIBackgroundGO;
                HostLog.Write(string.Format(CultureInfo.InvariantCulture, "background {0} under {1} alpha {2:0.00}",
                    background.name, background.transform.parent.name, background.GetComponent<Image>().color.a));
            }
            if (Camera.main != null)
            {
                HostLog.Write("camera at " + Format(Camera.main.transform.position));
            }
            foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
            {
                HostLog.Write(string.Format(CultureInfo.InvariantCulture, "audio {0}: {1} {2} volume {3:0.00}", source.name,
                    source.clip != null ? source.clip.name : "no clip", source.isPlaying ? "playing" : "stopped", source.volume));
            }
            foreach (GameObject gameObject in SceneRunner.SceneObjects)
            {
                if (gameObject == null || !gameObject.activeInHierarchy || UnderCanvas(gameObject.transform))
                {
                    continue;
                }
                SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
                if (sprite == null)
                {
                    continue;
                }
                string line = $"sprite {gameObject.name} at {Format(gameObject.transform.position)}";
                Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    line += " velocity " + Format(body.velocity);
                }
                line += " colour " + sprite.color;
                if (sprite.sprite != null)
                {
                    line += " showing " + sprite.sprite.name;
                }
                HostLog.Write(line);
            }
        }

        private static bool OnScreen(Vector3 position)
        {
            return Mathf.Abs(position.x) <= Screen.width / 2f && Mathf.Abs(position.y) <= Screen.height / 2f;
        }

        private static bool UnderCanvas(Transform transform)
        {
            for (Transform parent = transform; parent != null; parent = parent.parent)
            {
                if (parent.GetComponent<Canvas>() != null)
                {
                    return true;
                }
            }
            return false;
        }

        private static string Format(Vector2 value)
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", value.x, value.y);
        }
        #endregion

        #region Parsing
        private static void Need(string[] words, int count, string usage)
        {
            if (words.Length != count)
            {
                throw new CommandException("usage: " + usage);
            }
        }

        private static float Number(string text)
        {
            return (float)Convert(text, typeof(float));
        }

        private static T Parse<T>(string text) where T : struct, Enum
        {
            return (T)Convert(text, typeof(T));
        }
        #endregion
    }
}
