/*
 * Drives the player with held keys and timed runs through level flow, running, jumping and a
 * one-way platform. It checks positions, animator flags and the level objects that World.Levels
 * returns.
 */
using UnityEngine;
using Xunit;

public class MovementTests : GameTest
{
    [Fact]
    public void PlayGameOpensTheLevelAndItsEndLeadsToLevelTwo()
    {
        // PlayGame hides the canvas, shows level 0 and its coffin, binds the Confiner to that
        // coffin and moves the player to x 0.
        var player = World.Player(-5, 0);
        var game = World.Levels(player);
        Engine.Step();

        game.PlayGame();
        Assert.False(game.canvas.activeSelf);
        Assert.True(game.lvls[0].activeSelf && game.coffins[0].gameObject.activeSelf);
        Assert.False(game.lvls[1].activeSelf || game.coffins[1].gameObject.activeSelf);
        Assert.Same(game.coffins[0], game.Confiner.m_BoundingShape2D);
        Assert.Equal(0, player.transform.position.x);

        // After running right for 4.5 s and then left, the canvas is back and "Funciona" has been
        // printed once.
        Engine.Hold(KeyCode.D);
        Engine.Run(4.5f);
        Engine.Release(KeyCode.D);
        Engine.Hold(KeyCode.A);
        Engine.Run(1);
        Assert.True(game.canvas.activeSelf);
        Assert.Equal(1, Printed("Funciona"));

        // The second PlayGame moves on to level two and puts the player at (100, 0.5).
        game.PlayGame();
        Assert.True(game.lvls[1].activeSelf && game.coffins[1].gameObject.activeSelf);
        Assert.False(game.lvls[0].activeSelf || game.coffins[0].gameObject.activeSelf);
        Assert.Equal(new Vector3(100, 0.5f), player.transform.position);
        Assert.Same(game.coffins[1], game.Confiner.m_BoundingShape2D);
    }

    [Fact]
    public void PlayerRunsJumpsAndStopsOnAnimationEvents()
    {
        var player = World.Player(0, 0);
        World.Ground(-10, 10, 0);
        var animator = player.GetComponent<Animator>();
        Engine.Hold(KeyCode.D);
        Engine.Run(1);
        Assert.Equal(4.9f, player.transform.position.x, 2);
        Assert.True(animator.GetBool("Run") && animator.GetBool("Ground"));

        Engine.Release(KeyCode.D);
        Engine.Hold(KeyCode.LeftArrow);
        Engine.Step();
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        // The left arrow mirrors both the sprite and the first child, the hitbox in CombatTests,
        // through a scale of -1.
        Assert.Equal(-1, player.transform.GetChild(0).localScale.x);

        Engine.Release(KeyCode.LeftArrow);
        Engine.Hold(KeyCode.W);
        Engine.Run(0.2f);
        Engine.Release(KeyCode.W);
        Assert.True(player.transform.position.y > 1.5f);
        Assert.True(animator.GetBool("Jump") && !animator.GetBool("Ground"));
        Engine.Run(0.8f);
        Assert.True(animator.GetBool("Fall"));
        Engine.Run(1);
        // 0.5 is the height at which the player rests on ground at y 0.
        Assert.Equal(0.5f, player.transform.position.y, 3);
        Assert.True(animator.GetBool("Ground") && !animator.GetBool("Fall"));

        // While stopped, D moves nothing. After permission, 0.5 s covers 2.4, about 4.8 per
        // second, close to the 4.9 of the first run.
        player.SendMessage("stopMovmentHorizontal");
        Engine.Hold(KeyCode.D);
        Engine.Run(0.5f);
        float x = player.transform.position.x;
        player.SendMessage("permissionMovmentHorizontal");
        Engine.Run(0.5f);
        Assert.Equal(x + 2.4f, player.transform.position.x, 2);
    }

    [Fact]
    public void OneWayPlatformIsJumpedThroughStoodOnAndDroppedThrough()
    {
        var player = World.Player(0, 0);
        World.Ground(-10, 10, 0);
        var platform = World.Make("Platform", 0, 2, layer: 10, tag: "platform");
        platform.Box(4, 0.2f);
        var open = platform.Add<TriggeredEnviroment>();
        platform.Add<DesactiveXTime>();

        Engine.Hold(KeyCode.W);
        Engine.Run(0.1f);
        Engine.Release(KeyCode.W);
        Engine.Run(2);
        // 2.6 is the platform top at 2 + 0.1 plus the player's 0.5 resting height, so the jump
        // went through from below and landed on top.
        Assert.Equal(2.6f, player.transform.position.y, 3);

        // S with Space disables TriggeredEnviroment within one step. The player drops to the
        // ground, and within a second it is enabled again.
        Engine.Hold(KeyCode.S, KeyCode.Space);
        Engine.Step();
        Assert.False(open.enabled);
        Engine.Release(KeyCode.S, KeyCode.Space);
        Engine.Run(1);
        Assert.Equal(0.5f, player.transform.position.y, 3);
        Assert.True(open.enabled);
    }
}
