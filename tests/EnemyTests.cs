/*
 * Tests the enemy behaviours, one fresh scene per test. EvilEye and EvilEye2 chase and shoot,
 * HpEnemy dies with DropEnemy loot, Patrol turns and knocks the player back, FuegoFatuo explodes,
 * PlastaShoot fires and FollowCharacter trails the player. Templates built with World.Make become
 * prefabs through Engine.Prefab and are handed to the components. The tests then find the spawned
 * copies by their "(Clone)" names.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    [Fact]
    public void EyesFollowThePlayerAndTheArcherEyesArrowsFlyToWhereItWas()
    {
        var player = World.Player(0, 0);
        World.Ground(-10, 20, 0);
        var hp = player.GetComponent<HpPlayer>();
        // The eye keeps to a point offsetY 2 above the player, and the last assertion checks that
        // it ends within its rangeAtk of 0.3 from that point.
        var eye = World.Make("Eye", 4, 4).Add<EvilEye>(e => { e.followRange = 8; e.offsetY = 2; e.speedMov = 3; e.rangeAtk = 0.3f; e.animator = e.gameObject.Add<Animator>(); });
        var arrow = World.Make("Arrow");
        arrow.Add<Rigidbody2D>(r => r.isKinematic = true);
        arrow.Box(0.3f, 0.3f, true);
        arrow.Add<ArrowAtk>(a => { a.speedMov = 5; a.dmg = 1; });
        // The archer starts at x -4, four units from the player and inside its rangeAtk of 6. Its
        // arrows are copies of the kinematic trigger template above.
        var archer = World.Make("Archer", -4, 0.5f).Add<EvilEye2>(e =>
        {
            e.flip = e.gameObject.Add<SpriteRenderer>(); e.animator = e.gameObject.Add<Animator>(); e.arrow = Engine.Prefab(arrow);
            e.delayAtk = 0.5f; e.followRange = 10; e.rangeAtk = 6; e.speedMov = 1;
        });

        bool attacking = false;
        int shots = 0;
        // Runs ceil(seconds / Engine.Frame) single steps. It sends createArrow only on the frame
        // Atk turns from false to true, so one attack yields one arrow and one counted shot
        // however long Atk stays set.
        void Play(float seconds)
        {
            for (int i = 0; i < seconds / Engine.Frame; i++)
            {
                Engine.Step();
                if (archer.animator.GetBool("Atk") && !attacking) { archer.gameObject.SendMessage("createArrow"); shots++; }
                attacking = archer.animator.GetBool("Atk");
            }
        }

        Play(0.2f);
        Assert.False(eye.animator.GetBool("Atk"));
        Assert.True(eye.transform.position.x < 4 && archer.flip.flipX);
        // 0.52 s in total passes the archer's delayAtk of 0.5, so exactly one arrow has been made.
        Play(0.32f);
        Assert.Equal(1, shots);
        Assert.True(archer.animator.GetBool("Atk"));
        // Running right for 0.8 s takes the player out of the archer's reach, and Atk clears. The
        // arrow has flown to where the player stood and is gone without doing damage, so hp stays
        // 10.
        Engine.Hold(KeyCode.D);
        Play(0.8f);
        Engine.Release(KeyCode.D);
        Assert.False(archer.animator.GetBool("Atk"));
        Assert.Null(GameObject.Find("Arrow(Clone)"));
        Assert.Equal(10, hp.Hp);
        Assert.Equal(1, shots);

        // Over three more seconds the archer fires three more arrows and hp falls by exactly one.
        // The eye is now attacking and sits within 0.3 of the point 2 above the player.
        Play(3);
        Assert.Equal(4, shots);
        Assert.Equal(9, hp.Hp);
        Assert.True(eye.animator.GetBool("Atk"));
        Assert.True(Vector2.Distance(eye.transform.position, player.transform.position + new Vector3(0, 2)) <= 0.3f);
    }

    [Fact]
    public void DyingEnemyGivesExpAndDropsEachItemWhenRemoved()
    {
        var player = World.Player(-5, 0);
        var enemy = World.Enemy(0, 1);
        var hp = enemy.GetComponent<HpEnemy>();
        enemy.Add<DropEnemy>(d => { d.drop = Engine.Prefab(World.Make("Potion")); d.offsetPosition = new Vector2(1, 0); });
        Engine.Step();

        // A hit of 1 sets Dmg, which clears within 0.1 s; the following hit of 2 is fatal.
        hp.reciveDmg(1);
        Assert.True(hp.animation.GetBool("Dmg"));
        Engine.Run(0.1f);
        Assert.False(hp.animation.GetBool("Dmg"));
        hp.reciveDmg(2);
        Engine.Step();
        // On death the player's atk text reads 2. The enemy's collider is off and its Patrol
        // component removed, so the body neither blocks nor walks.
        Assert.Equal("2", player.GetComponent<LevelPlayer>().atk.text);
        Assert.True(hp.animation.GetBool("Death"));
        Assert.False(enemy.GetComponent<Collider2D>().enabled);
        Assert.Null(enemy.GetComponent<Patrol>());

        var at = enemy.transform.position;
        // DestroyEnemy removes the enemy after a step. It leaves a Coin 0.5 above the last
        // position and the DropEnemy item at its offset of (1, 0).
        enemy.SendMessage("DestroyEnemy");
        Engine.Step();
        Assert.True(enemy == null);
        Assert.Equal(at + new Vector3(0, 0.5f), GameObject.Find("Coin(Clone)").transform.position);
        Assert.Equal(at + new Vector3(1, 0), GameObject.Find("Potion(Clone)").transform.position);
    }

    [Fact]
    public void PatrolTurnsAtItsPointsStopsToAttackAndItsTouchKnocksThePlayerBack()
    {
        var player = World.Player(-20, 0);
        World.Ground(-30, 10, 0);
        var enemy = World.Enemy(0, 0.5f);
        var patrol = enemy.GetComponent<Patrol>();
        // The slow speed and a 0.1 collider offset make the turn visible. After 1.5 s the sprite
        // is flipped and the offset mirrored to -0.1, and 2.8 s later both are back.
        patrol.speed = 0.05f;
        patrol.col.offset = new Vector2(0.1f, 0);
        Engine.Run(1.5f);
        Assert.True(patrol.sprite.flipX);
        Assert.Equal(-0.1f, patrol.col.offset.x);
        Engine.Run(2.8f);
        Assert.False(patrol.sprite.flipX);
        Assert.Equal(0.1f, patrol.col.offset.x);

        // The player starts 3 to the left and walks right into the enemy. Within 0.26 s the enemy
        // attacks and Patrol is off. The touch then costs 1 hp, disables MovmentPlayer and sets
        // velocity x to -1, and a second later control returns with drag 1.
        player.transform.position = enemy.transform.position + new Vector3(-3, 0);
        Engine.Hold(KeyCode.D);
        Engine.Run(0.26f);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Atk"));
        Assert.False(patrol.enabled);
        Engine.Run(0.1f);
        Engine.Release(KeyCode.D);
        Assert.Equal(9, player.GetComponent<HpPlayer>().Hp);
        Assert.False(player.GetComponent<MovmentPlayer>().enabled);
        Assert.Equal(-1, player.GetComponent<Rigidbody2D>().velocity.x);
        Engine.Run(1);
        Assert.True(player.GetComponent<MovmentPlayer>().enabled);
        Assert.Equal(1, player.GetComponent<Rigidbody2D>().drag);
    }

    [Fact]
    public void WispChasesAndExplodesOnThePlayerOnlyWhileAlive()
    {
        var player = World.Player(0, 0);
        World.Ground(-10, 10, 0);
        // Builds a wisp at height 2 with the given HpEnemy hp; hp 0 makes it the dead one.
        FuegoFatuo Wisp(float x, float hp) => World.Make("Wisp", x, 2).Add<FuegoFatuo>(f =>
        {
            f.followRange = 6; f.rangeAtk = 0.3f; f.speedMov = 3; f.flip = f.gameObject.Add<SpriteRenderer>();
            f.Explotion = Engine.Prefab(World.Make("Boom"));
            f.gameObject.Add<HpEnemy>(h => h.hp = hp);
        });
        var live = Wisp(4, 1);
        var dead = Wisp(-4, 0);
        Engine.Run(0.5f);
        // The live wisp at x 4 stays unflipped and the dead one at x -4 is flipped, each facing
        // the player from its side.
        Assert.True(live.flip.flipX == false && dead.flip.flipX);
        Engine.Run(1.5f);
        Assert.Equal(9, player.GetComponent<HpPlayer>().Hp);
        // Only the live wisp explodes: it is destroyed, Boom spawns and the player loses 1. The
        // dead wisp still exists, and Unity's bool conversion is true for it.
        Assert.True(live == null && dead);
        Assert.NotNull(GameObject.Find("Boom(Clone)"));
        Assert.Equal(new Vector3(0, 1), dead.transform.position);
    }

    [Fact]
    public void TurretFiresAtThePlayerInRangeEveryDelay()
    {
        var player = World.Player(0, 0);
        World.Ground(-10, 10, 0);
        var bullet = World.Make("Plasta");
        bullet.Add<Rigidbody2D>(r => r.gravityScale = 0);
        bullet.Box(0.3f, 0.3f, true);
        bullet.Add<DmgToPlayer>(d => { d.dmg = 1; d.flip = bullet.Add<SpriteRenderer>(); });
        var turret = World.Make("Turret", 6, 1);
        // The cannon sits at local x -0.5, turned 180 degrees about Y so it faces -x; force 5
        // therefore gives velocity x -5.
        var cannon = World.Make("Cannon", -0.5f, 0, turret.transform);
        cannon.transform.rotation = Quaternion.Euler(0, 180, 0);
        turret.Add<PlastaShoot>(p => { p.dist = 8; p.delay = 1; p.cannon = cannon.transform; p.bullet = Engine.Prefab(bullet); p.force = 5; });
        // Renames each Plasta(Clone) to Fired while counting, so Find moves on to the next copy
        // and later calls count only new shots.
        int Fired()
        {
            int n = 0;
            for (GameObject b; (b = GameObject.Find("Plasta(Clone)")) != null; n++) b.name = "Fired";
            return n;
        }
        Engine.Step();

        var shot = GameObject.Find("Plasta(Clone)");
        Assert.Equal(-5, shot.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Same(player, shot.GetComponent<DmgToPlayer>().player);
        Assert.Equal(1, Fired());
        // Within 1.1 s the first shot has hit the player, and exactly one more has fired at the 1
        // s delay.
        Engine.Run(1.1f);
        Assert.Equal(9, player.GetComponent<HpPlayer>().Hp);
        Assert.Equal(1, Fired());
        // At x -4 the player is 10 from the turret at x 6, past dist 8, so two seconds bring no
        // shot.
        player.transform.position = new Vector3(-4, 0.5f);
        Engine.Run(2);
        Assert.Equal(0, Fired());
    }

    [Fact]
    public void AllyRunsAfterThePlayerAfterItsCooldownAndStopsWithinOffset()
    {
        var player = World.Player(5, 0);
        World.Ground(-10, 10, 0);
        var ally = World.Make("Ally", 0, 0.5f);
        ally.Add<Rigidbody2D>();
        ally.Box();
        var follow = ally.Add<FollowCharacter>(f => { f.followTarget = player; f.speed = 4; ally.Add<SpriteRenderer>(); ally.Add<Animator>(); });
        // For 0.9 s the ally stays at x 0, though already flipped. By 1.1 s it runs with AnimState
        // 2. A second later it has stopped with AnimState 0 between x 2 and 2.2, about three short
        // of the player at 5.
        Engine.Run(0.9f);
        Assert.Equal(0, ally.transform.position.x);
        Assert.True(ally.GetComponent<SpriteRenderer>().flipX);
        Engine.Run(0.2f);
        Assert.Equal(2, ally.GetComponent<Animator>().GetInteger("AnimState"));
        Engine.Run(1);
        Assert.Equal(0, ally.GetComponent<Animator>().GetInteger("AnimState"));
        Assert.InRange(ally.transform.position.x, 2, 2.2f);
    }
}
