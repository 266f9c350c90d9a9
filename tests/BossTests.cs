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
        var points = new[] { 10, 20, 15 }.Select(x => World.Make("BossPoint", x, 1).transform).ToArray();
        var column = World.Make("Thunders", 15, 3);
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
            s.col1 = arena.Box(1, 2, true); s.col1.offset = new Vector2(-10, 0);
            s.col2 = arena.Box(30, 2, true); s.col2.enabled = false;
        });

        Engine.Hold(KeyCode.D);
        GameObject spawned = null;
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
        Assert.Equal(5 * Printed("[sound] TentacleBoss(Clone): Thunder"), thunderStrikes);
        Assert.Equal(5 * Printed("[sound] TentacleBoss(Clone): Tentacle"), tentacleStrikes);
        Assert.True(thunderStrikes > 0 && tentacleStrikes > 0);

        Engine.Hold(KeyCode.A);
        Engine.Run(1.5f);
        Assert.True(spawned == null);
        Assert.True(arena.GetComponent<SpawningBoss>().col1.enabled);
    }
}
