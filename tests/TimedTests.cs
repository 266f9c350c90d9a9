/*
 * Tests EndGame's delayed fade and finish sound, and WaterAnim scrolling a material's texture
 * offset by speedAnim per second.
 */
using UnityEngine;
using Xunit;

public class TimedTests : GameTest
{
    [Fact]
    public void EndGameShowsTheFadeAndPlaysOnceAfterFinishTime()
    {
        var fade = World.Make("EndFade");
        fade.SetActive(false);
        var end = World.Make("End");
        end.Add<EndGame>(e => { e.EndFade = fade; e.finishTime = 1; e.source = end.Add<AudioSource>(); e.clipFinish = new AudioClip("Finish"); });

        // 0.96 s is just short of finishTime 1, and 1.06 s is past it. The finish clip prints once
        // after another second.
        Engine.Run(0.96f);
        Assert.False(fade.activeSelf);
        Engine.Run(0.1f);
        Assert.True(fade.activeSelf);
        Engine.Run(1);
        Assert.Equal(1, Printed("[sound] End: Finish"));
    }

    [Fact]
    public void WaterScrollsItsOffsetAndWrapsAtTen()
    {
        var material = new Material();
        World.Make("Water").Add<WaterAnim>(w => { w.material = material; w.speedAnim = 3; });

        Engine.Run(1);
        Assert.Equal(3, material.GetTextureOffset("_MainTex").y, 2);
        // Four seconds at speed 3 make 12, past the wrap at ten, so the offset lands near 1.98
        // rather than 12.
        Engine.Run(3);
        Assert.Equal(1.98f, material.GetTextureOffset("_MainTex").y, 2);
    }
}
