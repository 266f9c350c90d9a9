/*
 * Tests the player's melee swing and bullet against HpEnemy targets. Each test places Target
 * dummies, steps once, then plays keys for set spans through World.Play. It then reads animator
 * flags, hit points and the printed sound lines.
 */
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
    /// <summary>
    /// Builds an Enemy-tagged box at (x, 0.5) whose HpEnemy starts at 5 hp, so a single sword hit
    /// reads 4. With onChild, the HpEnemy and its Animator sit on a child named Body while the
    /// collider stays on the parent.
    /// </summary>
    static HpEnemy Target(float x, bool onChild = false)
    {
        var target = World.Make("Dummy", x, 0.5f, tag: "Enemy");
        target.Box();
        var holder = onChild ? World.Make("Body", parent: target.transform) : target;
        return holder.Add<HpEnemy>(h => { h.hp = 5; h.animation = holder.Add<Animator>(); });
    }

    [Fact]
    public void KSwingsTheWeaponAndHitsTheEnemyOnce()
    {
        var player = World.Player(0, 0);
        World.Ground(-10, 10, 0);
        var enemy = Target(1.2f);
        var left = Target(-1.2f);
        var animator = player.GetComponent<Animator>();
        Engine.Step();

        World.Play(player, 0.02f, KeyCode.K);
        Assert.True(animator.GetBool("Atk"));
        World.Play(player, 0.04f);
        Assert.True(animator.GetBool("Atk"));
        // One swing has hit the target at 1.2 exactly once, and the target at -1.2 behind the
        // player is untouched; the final check relies on both.
        Assert.Equal(4, enemy.actualHp);
        Assert.True(enemy.animation.GetBool("Dmg"));
        World.Play(player, 0.02f);
        Assert.False(animator.GetBool("Atk"));
        Assert.Equal(1, Printed("[sound] Player: SwordSwing"));

        // Pressing A turns the player left, so the next swing must reach only the left target,
        // leaving both at 4.
        World.Play(player, 0.06f, KeyCode.A);
        World.Play(player, 0.02f, KeyCode.K);
        World.Play(player, 0.04f);
        Assert.Equal((4, 4), (left.actualHp, enemy.actualHp));
    }

    [Fact]
    public void TheWeaponHitsOncePerTenthOfASecondAndFindsHpOnAChild()
    {
        var player = World.Player(0, 0);
        var enemy = Target(1.2f, onChild: true);
        var hitbox = player.transform.GetChild(0).GetComponent<Collider2D>();
        Engine.Step();

        // The hitbox sits on the parent collider while HpEnemy is on its child. Re-enabling it on
        // the next frames lands no second hit, but after 0.1 s the next enable takes 4 down to 3.
        hitbox.enabled = true;
        Engine.Step();
        hitbox.enabled = false;
        Engine.Step();
        hitbox.enabled = true;
        Engine.Step();
        Assert.Equal(4, enemy.actualHp);
        hitbox.enabled = false;
        Engine.Run(0.1f);
        hitbox.enabled = true;
        Engine.Step();
        Assert.Equal(3, enemy.actualHp);
    }

    [Fact]
    public void JShootsABulletThatFliesToTheEnemyStopsAndIsGone()
    {
        var player = World.Player(0, 0);
        World.Ground(-10, 10, 0);
        var enemy = Target(4);
        Engine.Step();

        World.Play(player, 0.02f, KeyCode.J);
        var bullet = GameObject.Find("Bullet(Clone)");
        // The bullet appears 1.2 ahead of the player at x 0.
        Assert.Equal(1.2f, bullet.transform.position.x, 3);
        World.Play(player, 0.3f);
        // The bullet takes the target at x 4 from 5 to 3, twice what one sword hit costs.
        Assert.Equal(3, enemy.actualHp);
        Assert.True(bullet.GetComponent<Animator>().GetBool("dest"));
        float stopped = bullet.transform.position.x;
        World.Play(player, 0.2f);
        Assert.Equal(stopped, bullet.transform.position.x);
        World.Play(player, 0.3f);
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(bullet == null);

        World.Play(player, 0.02f, KeyCode.A, KeyCode.J);
        // After facing left with A, the new bullet's right axis points along -x.
        Assert.Equal(-1, GameObject.Find("Bullet(Clone)").transform.right.x, 3);
    }
}
