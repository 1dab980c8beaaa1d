using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The commands the example reads, one a line, playing the phone's touch screen:
    /// `frames N` runs N frames; `click Class.Method [args]` does what a tap on an NGUI button does (calls the
    /// public method on a component of a page that is shown, as the button's EventDelegate would; optional
    /// parameters left out take their defaults; see Click); `tap Name [seconds]` touches the named object under
    /// a shown page (held that long) as NGUI delivers a touch (see Tap); `key Escape`
    /// presses the back button for the next frame; `pages` lists the active pages; `labels` prints what they read;
    /// `quit` quits.
    /// </summary>
    public static class Commands
    {
        public const float FrameSeconds = 0.05f;

        public static int FramesFor(float seconds)
        {
            return (int)Math.Ceiling(seconds / FrameSeconds);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !Application.HasQuit; i++)
            {
                Engine.RunFrame(FrameSeconds);
            }
        }

        public static void Read(TextReader input, TextWriter output)
        {
            string line;
            while (!Application.HasQuit && (line = input.ReadLine()) != null)
            {
                if (!Execute(line.Trim(), output))
                {
                    break;
                }
            }
            Quit();
        }

        /// <summary>Runs one command; false when it was `quit`.</summary>
        public static bool Execute(string line, TextWriter output)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            switch (words[0])
            {
                case "frames":
                    RunFrames(words.Length > 1 ? int.Parse(words[1]) : 1);
                    break;
                case "click":
                    output.WriteLine(Click(words[1], words.Skip(2).ToArray()));
                    break;
                case "tap":
                    output.WriteLine(Tap(words[1], words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0f));
                    break;
                case "key":
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    RunFrames(1);
                    break;
                case "pause":
                    Engine.PauseApplication(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "pages":
                    output.WriteLine("pages: " + string.Join(", ", Pages.Active()));
                    break;
                case "labels":
                    output.WriteLine(string.Join(Environment.NewLine, Pages.Labels()));
                    break;
                case "quit":
                    return false;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        /// <summary>
        /// The buttons of the screens whose page class the files lack: the scene holds a plain page with the
        /// screen's id, and its buttons call these public CGameFSM handlers. Each reaches the game only while
        /// its screen is up (README lists them).
        /// </summary>
        static readonly CUIPage.EUIPageId[] Login = { CUIPage.EUIPageId.LOGIN_PAGE, CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE };

        public static readonly Dictionary<string, CUIPage.EUIPageId[]> PagelessButtons = new Dictionary<string, CUIPage.EUIPageId[]>
        {
            { "OnLoginOkClicked", Login },
            { "OnLoginCreateAccountClicked", Login },
            { "OnLoginForgotPasswordClicked", Login },
            { "OnLoginBackClicked", new[] { CUIPage.EUIPageId.LOGIN_PAGE } },
            { "OnCrossPromotionLoginBackClicked", new[] { CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE } },
            { "OnCreateAccountOkClicked", new[] { CUIPage.EUIPageId.CREATE_ACCOUNT_PAGE } },
            { "OnCreateAccountBackClicked", new[] { CUIPage.EUIPageId.CREATE_ACCOUNT_PAGE } },
            { "DailyObjectiveBackKeyPressed", new[] { CUIPage.EUIPageId.DAILY_OBJECTIVE_PAGE } },
            { "StadiumViewClickSkipCallback", new[] { CUIPage.EUIPageId.STADIUM_VIEW_PAGE } },
            { "WeatherReportNextButtonClicked", new[] { CUIPage.EUIPageId.WEATHER_REPORT_PAGE } },
            { "OnContinueVersusScreen", new[] { CUIPage.EUIPageId.VERSUS_SCREEN } },
            { "OnSkipButtonClick", new[] { CUIPage.EUIPageId.SKIP } },
        };

        /// <summary>
        /// What a tap does: calls the public Class.Method on a component of a page that the UI manager shows (or
        /// of a script under it), or a button of a screen without a page class (PagelessButtons) while it is up.
        /// </summary>
        public static string Click(string target, string[] args)
        {
            int dot = target.LastIndexOf('.');
            if (dot < 0)
            {
                return "click: give Class.Method";
            }
            string className = target.Substring(0, dot);
            string methodName = target.Substring(dot + 1);
            Type type = typeof(Pages).Assembly.GetReferencedAssemblies().Select(Assembly.Load).Append(typeof(Pages).Assembly)
                .Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            if (type == null)
            {
                return "click: no class " + className;
            }
            MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length >= args.Length && m.GetParameters().Count(p => !p.IsOptional) <= args.Length);
            if (method == null)
            {
                // A method that is not public is code that no button reaches.
                return type.GetMethods(BindingFlags.Instance | BindingFlags.Public).Any(m => m.Name == methodName)
                    ? "click: " + target + " does not take " + args.Length + " argument(s)" : "click: " + target + " not reachable";
            }
            object component = Shown(type, methodName);
            if (component == null)
            {
                return "click: " + target + " not reachable";
            }
            object[] values = method.GetParameters().Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            try
            {
                method.Invoke(component, values);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return "clicked " + target;
        }

        /// <summary>The component of this type that a tap on methodName reaches, or null.</summary>
        static object Shown(Type type, string methodName)
        {
            Dictionary<CUIPage.EUIPageId, CUIPage> shown = CObjectBehaviourSingleton<CUIManager>.Instance.ActiveUIPageDictionary;
            CUIPage.EUIPageId[] screens;
            if (type == typeof(CGameFSM) && PagelessButtons.TryGetValue(methodName, out screens))
            {
                return screens.Any(shown.ContainsKey) ? CGameFSM.Instance : null;
            }
            // A component whose buttons for this method are all off (collider disabled, or hidden) can't be tapped.
            UIButton[] buttons = shown.Values.Where(page => page != null).SelectMany(page => page.GetComponentsInChildren<UIButton>(true)).ToArray();
            return shown.Values.Where(page => page != null).SelectMany(page => page.GetComponentsInChildren(type)).FirstOrDefault(component =>
            {
                UIButton[] its = buttons.Where(b => b.onClick.Any(d => d.target == (object)component && d.methodName == methodName)).ToArray();
                return its.Length == 0 || its.Any(b => Touchable(b.gameObject));
            });
        }

        /// <summary>What a finger can touch: an active object whose collider, if it has one, is on.</summary>
        static bool Touchable(GameObject go)
        {
            Collider collider = go.GetComponent<Collider>();
            return go.activeInHierarchy && (collider == null || collider.enabled);
        }

        /// <summary>
        /// A finger on the object of that name under a shown page, held for the seconds given (a frame at least;
        /// frames run meanwhile): the messages NGUI's UICamera sends to it while it is active (OnPress, OnClick;
        /// a button runs its onClick with UIButton.current set to it); an object whose collider is off is not touched.
        /// </summary>
        public static string Tap(string name, float seconds)
        {
            GameObject target = CObjectBehaviourSingleton<CUIManager>.Instance.ActiveUIPageDictionary.Values.Where(page => page != null)
                .SelectMany(page => page.GetComponentsInChildren<Transform>()).Select(t => t.gameObject).FirstOrDefault(go => go.name == name && Touchable(go));
            if (target == null)
            {
                return "tap: " + name + " not reachable";
            }
            UICamera.currentTouch = target;
            UICamera.Notify(target, "OnPress", true);
            RunFrames(Math.Max(1, FramesFor(seconds)));
            UICamera.Notify(target, "OnPress", false);
            UICamera.Notify(target, "OnClick", null);
            UICamera.currentTouch = null;
            return "tapped " + name;
        }

        static object Convert(string text, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            if (type == typeof(Vector3))
            {
                float[] xyz = text.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(xyz[0], xyz[1], xyz[2]);
            }
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        public static void Quit()
        {
            Engine.SendApplicationMessage("OnApplicationQuit");
            Application.Quit();
        }
    }
}
