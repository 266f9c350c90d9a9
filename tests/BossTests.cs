/*
 * Drives two boss fights frame by frame on objects built in code: the tentacle boss's spawn, walk,
 * strikes and departure, then the second boss's cycle through its four attacks and its removal.
 * Each test seeds Random so the run repeats, builds the player and the ground through World, sets
 * the bosses' Inspector fields by hand, then holds keys and steps the Engine. It asserts on
 * positions, animator flags and the number of sound lines counted by Printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    [Fact]
    public void TentacleBossSpawnsWalksStrikesAndGoesWhenThePlayerLeaves()
    {
        Random.InitState(3);
        var player = World.Player(2, 0);
        World.Ground(-20, 40, 0);
        // The points lie at x 10, 20 and 15; points[2], at x 15, is the spawn point handed to
        // SpawningBoss below, which is why the clone is expected at x 15.
        var points = new[] { 10, 20, 15 }.Select(x => World.Make("BossPoint", x, 1).transform).ToArray();
        var column = World.Make("Thunders", 15, 3);
        // The four thunders are children of a column at x 15 and lie outside the boss, so the
        // clone keeps referring to these originals. The test checks that the column has moved to
        // the player's x whenever all four strike.
        var thunders = Enumerable.Range(0, 4).Select(i => World.Make("Thunder", i, 0, column.transform).Add<Animator>()).ToArray();
        var boss = World.Make("TentacleBoss", 0, 1);
        var tentacles = Enumerable.Range(0, 3).Select(i => World.Make("Tentacle", i, -1, boss.transform).Add<Animator>()).ToArray();
        var strikes = boss.Add<AttackBoss>(a =>
        {
            a.tentacleAttack = tentacles; a.thunderAttack = thunders; a.audio = boss.Add<AudioSource>();
            a.thunder = new AudioClip("Thunder"); a.tentacle = new AudioClip("Tentacle");
        });
        boss.Add<MovmentBoss>(m =>
        {
            m.pointsPositions = points; m.speed = 2; m.bossSprite = boss.Add<SpriteRenderer>(); m.atk = strikes; m.thunders = column;
            m.bossHp = boss.Add<HpEnemy>(h => { h.hp = 10; h.animation = boss.Add<Animator>(); }); m.animationBoss = m.bossHp.animation;
        });
        var arena = World.Make("BossArena", 15, 1);
        arena.Add<SpawningBoss>(s =>
        {
            s.audioGeneral = arena.Add<AudioSource>(); s.Sound8d = new AudioClip("Roar"); s.point = points[2]; s.Boss = Engine.Prefab(boss);
            // With the arena at x 15 and an offset of -10, col1 sits at x 5, ahead of the player's
            // start at x 2, so holding D walks the player into it. col2 starts disabled.
            s.col1 = arena.Box(1, 2, true); s.col1.offset = new Vector2(-10, 0);
            s.col2 = arena.Box(30, 2, true); s.col2.enabled = false;
        });

        Engine.Hold(KeyCode.D);
        GameObject spawned = null;
        // This loop stops on the first frame the clone exists and allows at most 40 frames; if no
        // clone appears, spawned stays null and the next assert throws.
        for (int i = 0; i < 40 && spawned == null; i++)
        {
            Engine.Step();
            spawned = GameObject.Find("TentacleBoss(Clone)");
        }
        Assert.Equal(15, spawned.transform.position.x);
        Engine.Run(0.4f);
        Engine.Release(KeyCode.D);
        Assert.Equal(1, Printed("[sound] BossArena: Roar"));
        Engine.Run(4);
        Assert.InRange(spawned.transform.position.x, 10.9f, 11.1f);
        Assert.False(spawned.GetComponent<SpriteRenderer>().flipX);

        var copies = spawned.GetComponent<AttackBoss>().tentacleAttack;
        // The tentacles were copied along with the boss prefab, so the clone's AttackBoss holds
        // the clone's own children and not the tentacles array made above.
        Assert.Same(spawned.transform, copies[0].transform.parent);
        int thunderStrikes = 0, tentacleStrikes = 0;
        for (int i = 0; i < 1000; i++)
        {
            Engine.Step();
            if (thunders.All(t => t.GetBool("Attack")))
            {
                thunderStrikes++;
                Assert.Equal(player.transform.position.x, column.transform.position.x);
            }
            if (copies.All(t => t.GetBool("Attack"))) tentacleStrikes++;
        }
        // A strike adds one for each frame in which all of its flags are set, so each sound line
        // must match exactly five such frames; for example, 3 Thunder lines require thunderStrikes
        // to be 15.
        Assert.Equal(5 * Printed("[sound] TentacleBoss(Clone): Thunder"), thunderStrikes);
        Assert.Equal(5 * Printed("[sound] TentacleBoss(Clone): Tentacle"), tentacleStrikes);
        Assert.True(thunderStrikes > 0 && tentacleStrikes > 0);

        // Holding A walks the player back out to the left. After 1.5 seconds, the clone must
        // compare equal to null, and col1 must be enabled again.
        Engine.Hold(KeyCode.A);
        Engine.Run(1.5f);
        Assert.True(spawned == null);
        Assert.True(arena.GetComponent<SpawningBoss>().col1.enabled);
    }

    [Fact]
    public void SecondBossLoopsThroughItsFourAttacksAndIsRemoved()
    {
        Random.InitState(5);
        var player = World.Player(0, 0);
        World.Ground(-20, 20, 0);
        var hp = player.GetComponent<HpPlayer>();
        // The large Hp keeps the player alive through 10000 frames of attacks, and it gives the
        // baseline from which hurt is measured.
        hp.Hp = 1000;
        var root = World.Make("BossRoot");
        var boss = World.Make("Demon", 0, 4, root.transform);
        var anim = boss.Add<Animator>();
        // Builds one parent with a child for each x, y pair; for example, Points("Spawns", -4, 8,
        // 4, 8) gives two children at (-4, 8) and (4, 8).
        Transform Points(string name, params float[] xy)
        {
            var parent = World.Make(name).transform;
            for (int i = 0; i < xy.Length; i += 2) World.Make(name + i, xy[i], xy[i + 1], parent);
            return parent;
        }
        var claws = boss.Add<ClawsMele>(c => { c.col = boss.Box(3, 1, true); c.speed = 10; c.offset = new Vector2(1, 0); });
        claws.col.enabled = false;
        var range = boss.Add<Range>(r => { r.parent_spawns = Points("Spawns", -4, 8, 4, 8); r.rock = Engine.Prefab(World.Make("Rock")); r.rock.Add<Rigidbody2D>(); r.time_atking = 1; });
        var rise = boss.Add<RiseUndead>(r => { r.duration = 3.5f; r.Mobs = new[] { Engine.Prefab(World.Make("Mob")) }; r.left_spawner = r.right_spawner = Points("Spawner", 0, 0); });
        var takle = boss.Add<Takle>(t => { t.speed_atk = 5; t.col = boss.Box(2, 2, true); t.left_parent = Points("Left", -8, 2, -8, 5); t.right_parent = Points("Right", 8, 2, 8, 5); });
        takle.col.enabled = false;
        var control = boss.Add<BaseController>(b =>
        {
            b.boss_parent = root; b.player = player.transform; b.anim = anim; b.attack = new BaseAttack[] { claws, range, rise, takle };
            // Each Points call here gets a single pair, so GetChild(0) is the one point at (-3, 4)
            // or (3, 4). That matches the check later that |x| rounds to 3 at one decimal place.
            b.idle_points = new[] { Points("Idle", -3, 4).GetChild(0), Points("Idle", 3, 4).GetChild(0) };
        });

        var seen = new bool[4];
        float left = 0, right = 0, hurt = 0;
        bool rocks = false, mobs = false;
        // The loop runs until every attack has been seen active and none is active now, with a cap
        // of 10000 frames.
        for (int frame = 0, claw = 0; frame < 10000 && !(seen.All(s => s) && !claws.attacking && !range.attacking && !rise.attacking && !takle.attacking); frame++)
        {
            Engine.Step();
            for (int i = 0; i < 4; i++) seen[i] |= control.attack[i].attacking;
            // claw counts the consecutive frames in which the claws attack while Action is 0.
            // Frame 1 sends ClawAtk and frame 15 sends StopAtk, taking the part of the animation
            // events, and the damage taken so far is recorded at frame 15.
            claw = claws.attacking && anim.GetInteger("Action") == 0 ? claw + 1 : 0;
            if (claw == 1) boss.SendMessage("ClawAtk");
            if (claw == 15) { boss.SendMessage("StopAtk"); hurt = 1000 - hp.Hp; }
            // left and right record how far the tackle carries the boss. The assert below requires
            // it to pass ±7.8, close to the Left and Right points at ±8.
            if (takle.attacking) (left, right) = (System.Math.Min(left, boss.transform.position.x), System.Math.Max(right, boss.transform.position.x));
            rocks |= GameObject.Find("Rock(Clone)") != null;
            mobs |= GameObject.Find("Mob(Clone)") != null;
        }
        Assert.True(seen.All(s => s));
        Assert.True(hurt > 0 && rocks && mobs);
        Assert.True(left < -7.8f && right > 7.8f);

        Engine.Run(1);
        Assert.Equal(3, Mathf.Abs(boss.transform.position.x), 1);
        // DestroyBoss must remove the root as well as the boss, so after one step both compare
        // equal to null.
        boss.SendMessage("DestroyBoss");
        Engine.Step();
        Assert.True(root == null && boss == null);
    }
}
