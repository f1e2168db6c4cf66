// The host: does Unity's part. It lays the scene objects the game finds by name, starts Main, runs
// frames and turns the player's typed lines (click, tap, drag, wait, show, quit) into input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;

/// <summary>
/// Program builds the scene, steps one frame, then runs typed lines until input ends or "quit" is
/// read.
/// </summary>
public static class Program
{
    // Enemies spawn right of the field, between the top and bottom lines.
    const float SpawnX = 10f;

    public static void Main(string[] args)
    {
        BuildScene();
        // One frame passes so the scene's components have run before the first command is handled.
        EngineLoop.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Run(line.Trim()))
            {
                break;
            }
        }
    }

    /// <summary>
    /// A null parent leaves the object at the scene root. SetParent(..., false) keeps the local
    /// transform, so positions set afterwards are relative to the parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        return go;
    }

    /// <summary>The scene: cameras, the UI roots, the spawn lines, the splash, and the object carrying Main.</summary>
    public static void BuildScene()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.transform.position = new Vector3(0.4f, 0f, -10f);
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 4.5f;
        cam.AddComponent<TestImageEffectGrey>();
        cam.AddComponent<BloomRenderer>();
        Child(null, "UICamera").AddComponent<Camera>();
        Child(null, "NGUICamera").AddComponent<Camera>();
        Child(null, "NGUI Root");

        // Main, Show and PathOf find these roots by their exact names.
        GameObject uiRoot = Child(null, "UIMainRoot");
        GameObject mainCanvas = Child(uiRoot, "MainCanvas");
        mainCanvas.AddComponent<Canvas>();
        CanvasScaler scaler = mainCanvas.AddComponent<CanvasScaler>();
        RectTransform canvasRect = mainCanvas.GetComponent<RectTransform>();
        canvasRect.sizeDelta = new Vector2(Screen.width, Screen.height);
        GameObject root = Child(mainCanvas, "Root");
        // LeftPos and RightPos sit half the screen width to either side of the canvas centre, at
        // the screen's edges.
        Child(mainCanvas, "LeftPos").transform.localPosition = new Vector3(-Screen.width / 2f, 0f, 0f);
        Child(mainCanvas, "RightPos").transform.localPosition = new Vector3(Screen.width / 2f, 0f, 0f);
        GameObject fragment = Child(root, "UIFragment");
        fragment.AddComponent<FracturedObject>();
        fragment.AddComponent<ExplosionSource>();
        Child(root, "Quad");
        GameObject front = Child(uiRoot, "FrontCanvas");
        Child(null, "EventSystem").AddComponent<EventSystem>();

        GameObject top = Child(null, "TopLine");
        top.transform.position = new Vector3(SpawnX, Valsania.Manager.MyGameManager.TOP_Y, 0f);
        GameObject down = Child(null, "DownLine");
        down.transform.position = new Vector3(SpawnX, Valsania.Manager.MyGameManager.BOTTOM_Y, 0f);

        // Main's object stays inactive while its fields are assigned. Unity delays Awake on an
        // inactive object, so Main sees the references once SetActive(true) runs.
        GameObject mainGo = new GameObject("Main");
        mainGo.SetActive(false);
        global::Main main = mainGo.AddComponent<global::Main>();
        main.mainCanvasRectTransform = canvasRect;
        main.canvasScaler = scaler;
        main.topLine = top.transform;
        main.downLine = down.transform;
        mainGo.AddComponent<Label3DManager>();
        mainGo.SetActive(true);

        GameObject splash = Child(root, "MainView");
        MainView mainView = splash.AddComponent<MainView>();
        mainView.bgImage = Child(splash, "bg").AddComponent<Image>();
        mainView.logoImage = Child(splash, "logo").AddComponent<Image>();

        // The tips prefab is optional. Instantiate appends "(Clone)" to the name, so the copy is
        // renamed so that name lookups find it.
        GameObject tips = (GameObject)Resources.Load("UI/NewHintTipsView");
        if (tips != null)
        {
            UnityEngine.Object.Instantiate(tips, front.transform).name = "NewHintTipsView";
        }
    }

    /// <summary>
    /// InvariantCulture makes "1.5" parse the same under any system locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Runs one typed line; false on quit.</summary>
    public static bool Run(string line)
    {
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return true;
        }
        Console.WriteLine("> " + line);
        string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (p[0])
        {
            case "click":
                // Everything after "click " is taken as the path, so a path keeps any spaces.
                Click(line.Substring(6).Trim());
                break;
            case "tap":
                // A tap is a touch that starts and ends at the same world point.
                Touch(new Vector3(F(p[1]), F(p[2]), 0f), new Vector3(F(p[1]), F(p[2]), 0f));
                break;
            case "drag":
                Touch(new Vector3(F(p[1]), F(p[2]), 0f), new Vector3(F(p[3]), F(p[4]), 0f));
                break;
            case "wait":
                EngineLoop.Run(F(p[1]));
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + p[0]);
                break;
        }
        return true;
    }

    /// <summary>
    /// With no #N suffix, nth stays 0 and --nth never reaches 0, so go ends as the last match by
    /// full path, or the first match by bare name if nothing matches by path. With "Item#2", the
    /// second match brings nth from 2 to 0 and stops the loop.
    /// </summary>
    static void Click(string path)
    {
        // PATH#N: the N-th of several objects at the same path (cloned list items).
        int nth = 0;
        int mark = path.LastIndexOf('#');
        // mark > 0 means a leading # is not read as a suffix. If the number does not parse, the #
        // stays in the path.
        if (mark > 0 && int.TryParse(path.Substring(mark + 1), out nth))
        {
            path = path.Substring(0, mark);
        }
        GameObject go = null;
        foreach (Transform t in GameObject.Find("UIMainRoot").GetComponentsInChildren<Transform>())
        {
            if (PathOf(t) == path || (go == null && t.name == path))
            {
                go = t.gameObject;
                if (--nth == 0)
                {
                    break;
                }
            }
        }
        // Objects outside UIMainRoot are found by GameObject.Find instead.
        if (go == null)
        {
            go = GameObject.Find(path);
        }
        if (go == null || !go.activeInHierarchy)
        {
            Console.WriteLine("no active object: " + path);
            return;
        }
        // Down, up, then click, the order a real tap produces, followed by one frame so handlers'
        // effects run.
        PointerEventData data = new PointerEventData(EventSystem.current);
        ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler);
        EngineLoop.Step();
    }

    /// <summary>A touch at world points: press at the first, move in steps to the second, release.</summary>
    static void Touch(Vector3 from, Vector3 to)
    {
        // The loop visits seven pressed positions (i = 0 to 6), one frame each. The release at the
        // end point adds an eighth frame.
        const int steps = 6;
        for (int i = 0; i <= steps; i++)
        {
            Input.SetMouse(Camera.main.WorldToScreenPoint(Vector3.Lerp(from, to, i / (float)steps)), true);
            EngineLoop.Step();
        }
        Input.SetMouse(Camera.main.WorldToScreenPoint(to), false);
        EngineLoop.Step();
    }

    /// <summary>What is on screen: the active views, then each active Text with its path.</summary>
    static void Show()
    {
        // Only objects under UIMainRoot are listed: first the BaseView names, then each Text with
        // its path and content.
        GameObject uiRoot = GameObject.Find("UIMainRoot");
        List<string> views = new List<string>();
        foreach (BaseView view in uiRoot.GetComponentsInChildren<BaseView>())
        {
            views.Add(view.name);
        }
        Console.WriteLine("views: " + string.Join(", ", views));
        foreach (Text text in uiRoot.GetComponentsInChildren<Text>())
        {
            Console.WriteLine("  " + PathOf(text.transform) + ": " + text.text);
        }
    }

    /// <summary>
    /// PathOf climbs until the parent is Root or FrontCanvas, so a Text under
    /// Root/HomeSceneView/Title gives "HomeSceneView/Title". An object under neither climbs to the
    /// scene root, as in "UIMainRoot/MainCanvas/LeftPos".
    /// </summary>
    static string PathOf(Transform t)
    {
        string path = t.name;
        while (t.parent != null && t.parent.name != "Root" && t.parent.name != "FrontCanvas")
        {
            t = t.parent;
            path = t.name + "/" + path;
        }
        return path;
    }
}
