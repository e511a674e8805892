// Plays Unity's part: builds the scene in code and runs its frames.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Add puts every object on this layer; the second camera's cullingMask 1 &lt;&lt; 5 = 32
    /// covers it, so NGUITools.FindCameraForLayer(5) finds that camera, not Camera.main with mask
    /// 0.
    /// </summary>
    public const int UILayer = 5;

    public static void Main(string[] args)
    {
        // Arguments, if any, are image paths for the texture layers.
        EpicGame game = BuildScene(args);
        foreach (CarWashItem car in game.cars)
        {
            while (!car.carWashed)
            {
                Rub(car);
                Console.WriteLine($"{car.name}: layer {car.currentTextureIndex}, {(car.carWashed ? "washed" : car.currentToolNeeded + " next")}, car 2 shown {game.cars[1].gameObject.activeSelf}");
            }
            // Runs 0.25-second frames until Object.Destroy takes the label's GameObject out of
            // GameObject.all; the check comes before each frame, so the first line shows the label
            // untouched.
            for (FlowTextScript flow = Label(car.transform, car.name + " washed!"); GameObject.all.Contains(flow.gameObject); Frame(0.25f))
                Console.WriteLine($"label at {flow.transform.localPosition}, alpha {flow.GetComponent<UILabel>().alpha}");
        }
    }

    static T Add<T>(Transform parent = null) where T : Component, new()
    {
        GameObject go = new GameObject { layer = UILayer };
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    public static EpicGame BuildScene(params string[] paths)
    {
        GameObject.all.Clear();
        // With no paths, four null entries give 1x1 layers whose pixel is Color(i / 4, 0.5, 1), so
        // layer 2 is (0.5, 0.5, 1).
        Texture2D[] layers = (paths.Length > 0 ? paths : new string[4]).Select((path, i) =>
        {
            Texture2D tex = new Texture2D(1, 1);
            if (path == null)
                tex.SetPixels(new[] { new Color(i / 4f, 0.5f, 1) });
            else
                tex.LoadImage(File.ReadAllBytes(path));
            return tex;
        }).ToArray();
        Camera.main = Add<Camera>();
        Add<Camera>().cullingMask = 1 << UILayer;
        Transform root = Add<UIRoot>().transform;
        Add<Transform>(root).gameObject.tag = "UIMessageContainer";
        EpicGame game = Add<EpicGame>();
        game.cars = new[] { "car 1", "car 2" }.Select(name =>
        {
            // Root sits at the origin, so each car's position is (400, 300, 0), the centre of
            // Rub's sweep.
            UITexture top = Add<UITexture>(root);
            top.transform.localPosition = new Vector3(400, 300, 0);
            top.width = 200;
            top.height = 100;
            CarWashItem car = top.gameObject.AddComponent<CarWashItem>();
            car.name = name;
            car.textureL2Component = Add<UITexture>(top.transform);
            car.carTextures = layers;
            car.nextToolSound = new AudioClip { name = "next tool" };
            return car;
        }).ToArray();
        // Frame updates only active objects, so the second car gets no Update until SwitchCars
        // shows it.
        game.cars[1].gameObject.SetActive(false);
        Add<SoundPlayer>();
        foreach (ToolType type in game.cars[0].toolType)
        {
            ToolItem tool = Add<ToolItem>(root);
            tool.type = type;
            tool.workSound = new AudioClip { name = type + " work" };
        }
        // Awake reaches every object before any Start, so Instance fields set in Awake exist when
        // Start runs.
        GameObject.all.ForEach(go => go.SendMessage("Awake"));
        GameObject.all.ForEach(go => go.SendMessage("Start"));
        return game;
    }

    public static ToolItem Tool(ToolType type) => GameObject.all.Select(g => g.GetComponent<ToolItem>()).First(t => t && t.type == type);

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        GameObject.all.FindAll(g => g.activeSelf).ForEach(go => go.SendMessage("Update"));
    }

    public static void Rub(CarWashItem car)
    {
        int layer = car.currentTextureIndex;
        ToolItem tool = Tool(car.currentToolNeeded);
        tool.gameObject.SendMessage("OnPress", true);
        for (int i = 0; i < 1000 && car.currentTextureIndex == layer; i++)
        {
            // Sweeps a 21 by 11 grid at 10-unit spacing, -100..100 by -50..50 around the car, one
            // 0.02 s frame per point; i = 22 gives (-90, -40). The grid repeats after 231 steps,
            // and the loop ends at 1000 steps or when the layer changes.
            tool.transform.localPosition = Input.mousePosition = car.transform.position + new Vector3(i % 21 * 10 - 100, i / 21 % 11 * 10 - 50, 0);
            Frame(0.02f);
        }
        tool.gameObject.SendMessage("OnPress", false);
    }

    public static FlowTextScript Label(Transform target, string text)
    {
        // Awake and Start are sent by hand because BuildScene's pass over all objects has already
        // run.
        FlowTextScript flow = Add<UILabel>().gameObject.AddComponent<FlowTextScript>();
        flow.gameObject.SendMessage("Awake");
        flow.gameObject.SendMessage("Start");
        flow.SetText(text, new Color(1, 1, 0));
        flow.SetToTargetPosition(target);
        return flow;
    }
}
