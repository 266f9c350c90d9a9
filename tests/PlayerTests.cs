/*
 * Drives the player scripts through the stub engine and checks what they expose: damage and death,
 * experience and stats, villagers spent as currency, landing and area sounds, and a weapon's start
 * print. Each test builds its objects and calls Engine.Step once before acting, because the stub
 * sends OnEnable and Start only during a Step. Timings go through Engine.Run, which takes 50 steps
 * per second.
 */
using UnityEngine;
using UnityStandardAssets._2D;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void HitsTakeHpAndTheHitThatEmptiesItKills()
    {
        var player = World.Player(0, 0);
        var hp = player.GetComponent<HpPlayer>();
        var animator = player.GetComponent<Animator>();
        Engine.Step();

        hp.reciveDmg(9);
        Assert.Equal(1, hp.Hp);
        Assert.True(animator.GetBool("Hurts"));
        Assert.Equal(16, player.layer);
        // After 25 steps the hurt flag is expected to be clear, but the layer is checked again
        // only after 2 seconds in all.
        Engine.Run(0.5f);
        Assert.False(animator.GetBool("Hurts"));
        Engine.Run(1.5f);
        Assert.Equal(11, player.layer);

        hp.reciveDmg(1);
        Assert.True(animator.GetBool("Death"));
        Assert.False(player.GetComponent<AnimationController>().enabled);
        Assert.True(player.GetComponent<MovmentPlayer>().enabled);
        // Death turns movement off later, not at the hit; 0.7 seconds is 35 steps.
        Engine.Run(0.7f);
        Assert.False(player.GetComponent<MovmentPlayer>().enabled);
    }

    [Fact]
    public void ExperienceLevelsUpAndStatsFollowTheTexts()
    {
        var player = World.Player(0, 0);
        var level = player.GetComponent<LevelPlayer>();
        Engine.Step();
        Assert.Equal(("1", "5", "2"), (level.atk.text, level.spd.text, level.mag.text));

        level.AddExp(15);
        Assert.Equal(("2", "6", "3"), (level.atk.text, level.spd.text, level.mag.text));
        level.IncreaseStats(1);
        Assert.Equal(("3", "7", "4"), (level.atk.text, level.spd.text, level.mag.text));
        Assert.Equal(7, player.GetComponent<MovmentPlayer>().speed);

        level.hp.Hp = 4;
        level.Heal(3);
        Assert.Equal(7, level.hp.Hp);
        // 4 + 3 gives 7, while 7 + 5 would give 12 and is expected to be capped at 10.
        level.Heal(5);
        Assert.Equal(10, level.hp.Hp);
    }

    [Fact]
    public void VillagersAreSpentOnlyWhenMoreRemainThanThePrice()
    {
        var player = World.Player(0, 0);
        var village = World.Make("Village");
        for (int i = 0; i < 30; i++) World.Make("Villager" + i, parent: village.transform);
        var people = village.Add<GamePeople>(g => { g.level = player.GetComponent<LevelPlayer>(); g.parent_people = village.transform; });
        Engine.Step();

        people.AddExp(5);
        Assert.Equal("2", people.level.atk.text);
        Assert.False(village.transform.GetChild(4).gameObject.activeSelf);
        Assert.True(village.transform.GetChild(5).gameObject.activeSelf);
        people.IncreaseStats(5);
        Assert.Equal("3", people.level.atk.text);
        people.level.hp.Hp = 5;
        people.Heal(5);
        Assert.Equal(6, people.level.hp.Hp);

        // The test name's rule applies here: a price is paid only when more villagers remain than
        // it asks, so this 15 is expected to be refused and the level stays at 3.
        people.AddExp(15);
        Assert.Equal("3", people.level.atk.text);
        Assert.True(village.transform.GetChild(15).gameObject.activeSelf);

        people.IncreasePeople(3);
        Assert.False(village.transform.GetChild(11).gameObject.activeSelf);
        int shown = 0;
        for (int i = 0; i < 30; i++) if (village.transform.GetChild(i).gameObject.activeSelf) shown++;
        // The 3 added back to the 15 still shown give 18.
        Assert.Equal(18, shown);
        people.IncreasePeople(100);
        Assert.True(village.transform.GetChild(0).gameObject.activeSelf);
        // All 30 are shown again, so 29 can be spent; the one left is then not more than a price
        // of 1.
        Assert.True(people.ConsumePeople(29));
        Assert.False(people.ConsumePeople(1));
    }

    [Fact]
    public void ExperienceLevelsUpAcrossLevelsAndStopsAtTheLastEntry()
    {
        var level = World.Player(0, 0).GetComponent<LevelPlayer>();
        Engine.Step();
        level.AddExp(100);
        // This is three level-ups from 1, 5, 2; the next 1000 experience is expected to change
        // nothing once no further level exists.
        Assert.Equal(("4", "7", "5"), (level.atk.text, level.spd.text, level.mag.text));
        level.AddExp(1000);
        Assert.Equal(("4", "7", "5"), (level.atk.text, level.spd.text, level.mag.text));
    }

    [Fact]
    public void LandingPlaysTheSoundAndLeavingTheAreaPlaysTheMusic()
    {
        var player = World.Player(0, 3);
        World.Ground(-10, 10, 0);
        player.Add<PlatformerCharacter2D>();
        player.Add<SoundsPlayer>(s => s.clip = new AudioClip("Land"));
        var area = World.Make("Town", 0, 4);
        area.Box(2, 2, true);
        area.Add<NormalMusic>(m => { m.clip = new AudioClip("Theme"); m.source = area.Add<AudioSource>(); });
        // 75 steps let the player fall from y 3 onto the ground at y 0 and away from the Town area
        // at y 4.
        Engine.Run(1.5f);
        Assert.Equal(1, Printed("[sound] Player: Land"));
        Assert.Equal(1, Printed("[sound] Town: Theme"));
        Assert.True(player.GetComponent<PlatformerCharacter2D>().m_Grounded);

        Tap(KeyCode.W);
        // The jump must stay in the air longer than 1.2 seconds and land within 2.2.
        Engine.Run(1.2f);
        Assert.Equal(1, Printed("[sound] Player: Land"));
        Engine.Run(1);
        Assert.Equal(2, Printed("[sound] Player: Land"));
    }

    [Fact]
    public void WeaponPrintsItsLocalPositionOnStart()
    {
        World.Player(0, 0).transform.GetChild(0).gameObject.Add<PositionWeapon>();
        Engine.Step();
        Assert.Equal(1, Printed("(0.00, 0.00, 0.00)"));
    }
}
