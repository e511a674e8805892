/*
 * Checks the game through a scene built fresh for each test with default layers, feeding frames
 * and messages by hand and reading the sound lines printed to captured console output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    StringWriter output = new();
    EpicGame game;
    CarWashItem car;

    public GameTests()
    {
        Console.SetOut(output);
        game = Program.BuildScene();
        car = game.cars[0];
    }

    /// <summary>
    /// Split yields one more piece than matches, so output with two "next tool" lines gives 3 - 1 =
    /// 2.
    /// </summary>
    int Count(string text) => output.ToString().Split(text).Length - 1;

    [Fact]
    public void WashingACar()
    {
        foreach (ToolType tool in car.toolType)
        {
            Assert.Equal(tool, car.currentToolNeeded);
            Program.Rub(car);
        }
        Assert.Equal((3, 3, false, false), (car.currentTextureIndex, Count("next tool"), car.textureL1Component.enabled, car.gameObject.activeSelf));
        // The second car is rubbed while still hidden, then SwitchCars shows it.
        Program.Rub(game.cars[1]);
        game.SwitchCars();
        Assert.Equal((1, true), (game.cars[1].currentTextureIndex, game.cars[1].gameObject.activeSelf));
    }

    [Theory]
    [InlineData(15, 1)]
    [InlineData(16, 0)]
    public void CheckDelayAndCompletePercent(int opaquePercent, int layerAfter)
    {
        Color[] pixels = car.currentTexture.GetPixels();
        // Keeps the first opaquePercent of pixels opaque and clears the rest; the layer must
        // change at 15 percent but not at 16, and only on the second half-second frame.
        for (int i = pixels.Length * opaquePercent / 100; i < pixels.Length; i++)
            pixels[i].a = 0;
        car.currentTexture.SetPixels(pixels);
        Program.Frame(0.5f);
        Assert.Equal(0, car.currentTextureIndex);
        Program.Frame(0.5f);
        Assert.Equal(layerAfter, car.currentTextureIndex);
    }

    [Fact]
    public void ToolPress()
    {
        GameObject tool = Program.Tool(ToolType.Sponge).gameObject;
        Input.mousePosition = car.transform.position;
        Program.Frame(0.1f);
        tool.SendMessage("OnPress", true);
        // A second press must not start the loop sound again.
        tool.SendMessage("OnPress", true);
        bool held = game.canDraw;
        Input.mousePosition -= new Vector3(100, 0, 0);
        Program.Frame(0.1f);
        tool.SendMessage("OnPress", false);
        Color[] pixels = car.currentTexture.GetPixels();
        // At 200 columns, pixel 10000 is column 0, row 50, which is 100 left of centre at the
        // moved pointer; centre pixel 10100 stays opaque because canDraw was off during the first
        // frame.
        Assert.Equal((true, false, 1, 1, 1f, 0f), (held, game.canDraw, Count("loop True"), Count("stops"), pixels[10100].a, pixels[10000].a));
    }

    [Fact]
    public void ToolTurning()
    {
        Transform tool = Program.Tool(ToolType.Washer).transform;
        foreach (int x in new[] { 10, 20, 30, 30 })
        {
            tool.localPosition = new Vector3(x, 0, 0);
            Program.Frame(0.05f);
            // Expects 65, 40, 15 and again 15 degrees from a -90 degree turn about z, within 1.
            Assert.Equal(90 - 2.5 * x, Quaternion.Angle(tool.localRotation, Quaternion.AngleAxis(-90, Vector3.forward)), 1);
        }
    }

    [Fact]
    public void FlowText()
    {
        FlowTextScript flow = Program.Label(car.transform, "washed");
        UILabel label = flow.GetComponent<UILabel>();
        Assert.Equal(("UIMessageContainer", new Vector3(400, 300, 0), "washed", new Color(1, 1, 0)), (flow.transform.parent.gameObject.tag, flow.transform.position, label.text, label.color));
        Program.Frame(0.5f);
        Assert.Equal(0.5f, label.alpha, 3);
        Program.Frame(0.5f);
        Assert.DoesNotContain(flow.gameObject, GameObject.all);
    }

    [Fact]
    public void SetTextureScales()
    {
        Texture2D layer = car.carTextures[0] = new Texture2D(2, 2);
        layer.SetPixels(new[] { new Color(0, 0, 0), new Color(1, 0, 0), new Color(0, 1, 0), new Color(1, 1, 0) });
        car.SetTexture(layer, 0);
        // Bilinear to 200 by 100 puts column 50, row 33 at 50 / 199 ≈ 0.251 red and 33 / 99 ≈
        // 0.333 green.
        Color pixel = layer.GetPixels()[33 * 200 + 50];
        Assert.Equal((0.251, 0.333), (Math.Round(pixel.r, 3), Math.Round(pixel.g, 3)));
    }
}
