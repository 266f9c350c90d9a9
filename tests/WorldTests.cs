/*
 * Checks the player's dealings with the world: food, water and coins that drain and are picked up,
 * a sign panel, buying a house, a shop, and two quests. The Area helper places an object at height
 * 1 with a chosen layer and tag and gives it a box of the given width and height 2. Movement comes
 * from held keys and Engine.Run at 50 steps per second, so run times set the distances. Each test
 * calls Engine.Step first so that Start has run.
 */
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    static GameObject Area(string name, float x, float width, int layer = 0, string tag = "Untagged")
    {
        var area = World.Make(name, x, 1, layer: layer, tag: tag);
        area.Box(width, 2, true);
        return area;
    }

    [Fact]
    public void FoodWaterAndCoinsDrainRefillAndArePickedUp()
    {
        var player = World.Player(0, 0);
        World.Ground(-10, 20, 0);
        var food = player.GetComponent<Resource>();
        // With both delays at 1, the test expects food and water to drop by 1 per second, as 70
        // and 80 becoming 68 and 78 over 2 seconds shows.
        food.delay_gasto_alimento = food.delay_gasto_agua = 1;
        Area("Home", 0, 2, 13);
        World.Coin(2, 0.5f, 5);
        Area("Bread", 3, 0.5f, tag: "food");
        Area("Bottle", 3.5f, 0.5f, tag: "water");
        Area("Lake", 9, 2, 4);
        Engine.Step();
        Assert.Equal(new[] { "50", "50", "0" }, System.Array.ConvertAll(food.textosRec, t => t.text));

        Engine.Hold(KeyCode.D);
        Engine.Run(0.9f);
        Engine.Release(KeyCode.D);
        // Walking right for 45 steps crosses Home, the coin worth 5, Bread and Bottle, which takes
        // 50, 50, 0 up by 20, 30 and 5.
        Assert.Equal(new[] { "70", "80", "5" }, System.Array.ConvertAll(food.textosRec, t => t.text));
        Assert.Null(GameObject.Find("Coin"));
        Engine.Run(2);
        Assert.Equal((68, 78), (food.alimento, food.agua));

        food.agua = 0;
        Engine.Run(1);
        // With water at 0, one second costs 1 Hp as well as 1 food, taking Hp from 10 to 9.
        Assert.Equal((67, 0, 9f), (food.alimento, food.agua, player.GetComponent<HpPlayer>().Hp));

        Engine.Hold(KeyCode.D);
        Engine.Run(0.8f);
        Engine.Release(KeyCode.D);
        World.Play(player, 0.3f, KeyCode.A);
        World.Play(player, 0.3f, KeyCode.D);
        Engine.Run(2);
        Assert.Equal((63, 2), (food.alimento, food.agua));
        Assert.Equal("2", food.textosRec[1].text);

        Engine.Hold(KeyCode.A);
        Engine.Run(1.7f);
        Engine.Release(KeyCode.A);
        int before = food.alimento;
        Engine.Run(3);
        // Walking left for 1.7 seconds is expected to end where food rises by 1 each second
        // instead of dropping.
        Assert.Equal(before + 3, food.alimento);

        food.modif_alimento(40);
        food.modif_agua(120);
        // Both values are expected to be capped at 100 and to stay there over the next 2 seconds.
        Assert.Equal((100, 100), (food.alimento, food.agua));
        Engine.Run(2);
        Assert.Equal((100, 100), (food.alimento, food.agua));

        food.alimento = 50;
        World.Play(player, 0.4f, KeyCode.D);
        World.Play(player, 0.4f, KeyCode.A);
        Engine.Run(2);
        Assert.Equal(52, food.alimento);
    }

    [Fact]
    public void SignShowsNearAndEOrEscapeOpenAndCloseThePanel()
    {
        var player = World.Player(-3, 0);
        World.Ground(-10, 10, 0);
        var prompt = World.Make("Prompt");
        var panel = World.Make("Panel");
        prompt.SetActive(false);
        Area("Sign", 0, 1).Add<Interactuar>(i => { i.cartel_a_mostrar = panel; i.Señal_a_ocultar = prompt; });
        Engine.Step();
        Assert.False(panel.activeSelf);

        Engine.Hold(KeyCode.D);
        Engine.Run(0.5f);
        Engine.Release(KeyCode.D);
        // After 25 steps to the right the player is near the sign at x 0, so the prompt shows; E
        // then swaps the prompt for the panel.
        Assert.True(prompt.activeSelf);
        Tap(KeyCode.E);
        Assert.True(panel.activeSelf);
        Assert.False(prompt.activeSelf);
        Tap(KeyCode.E);
        Assert.False(panel.activeSelf);
        // E reopens the panel and Escape closes it, which is expected to bring the prompt back as
        // well.
        Tap(KeyCode.E);
        Tap(KeyCode.Escape);
        Assert.False(panel.activeSelf);
        Assert.True(prompt.activeSelf);

        // Walking away for 50 steps with the panel open is expected to hide both the panel and the
        // prompt.
        Tap(KeyCode.E);
        Engine.Hold(KeyCode.D);
        Engine.Run(1);
        Assert.False(panel.activeSelf || prompt.activeSelf);
    }

    [Fact]
    public void HouseIsEnabledWithEAndBoughtWithCOnlyWhenCoinsCoverIt()
    {
        var coins = World.Player(0, 0).GetComponent<Resource>();
        World.Ground(-10, 10, 0);
        var house = World.Make("House", 3, 1);
        house.Box(2, 2, true).enabled = false;
        var gone = World.Make("ForSale");
        var shown = World.Make("Owned");
        shown.SetActive(false);
        var buy = house.Add<ComprarCasa>(c =>
        {
            c.interact = house.Add<Interactuar>(i => { i.cartel_a_mostrar = World.Make("HousePanel"); i.Señal_a_ocultar = World.Make("HousePrompt"); i.enabled = false; });
            c.casa = house.Add<SpriteRenderer>(s => s.color = new Color(0.5f, 0.5f, 0.5f));
            c.recursos = coins;
            c.activeObjects = new[] { shown };
            c.desactiveObjects = new[] { gone };
        });
        Area("Quest", 0, 2).Add<QuestCasa>(q => q.questCasa = buy);
        coins.plata = 40;
        Engine.Step();

        // C before the quest must not buy anything; E inside the Quest area at x 0 then enables
        // the sale, the Interactuar and the house collider.
        Tap(KeyCode.C);
        Tap(KeyCode.E);
        Assert.True(buy.habilitarVenta && buy.interact.enabled && house.GetComponent<Collider2D>().enabled);
        Engine.Hold(KeyCode.D);
        Engine.Run(0.5f);
        Engine.Release(KeyCode.D);
        // With 40 coins the purchase is refused and the house stays grey.
        Tap(KeyCode.C);
        Assert.Equal(40, coins.plata);
        Assert.Equal(0.5f, buy.casa.color.r);

        coins.modif_plata(20);
        Tap(KeyCode.C);
        // At 60 coins the purchase goes through and leaves 10, so the price is 50; a second C
        // charges nothing.
        Assert.Equal(10, coins.plata);
        Assert.Equal(new Color(1, 1, 1), buy.casa.color);
        Assert.True(shown.activeSelf);
        Assert.False(gone.activeSelf || buy.interact.enabled);
        Tap(KeyCode.C);
        Assert.Equal(10, coins.plata);
    }

    [Fact]
    public void ShopSellsCapacityWithQAndEAtRisingPricesWhileOpen()
    {
        var wallet = World.Player(0, 0).GetComponent<Resource>();
        World.Ground(-10, 10, 0);
        var panel = World.Make("ShopPanel");
        panel.SetActive(false);
        panel.Add<OpenShop>(o => o.playerResc = wallet);
        Area("Shop", 0, 2).Add<Interactuar>(i => { i.cartel_a_mostrar = panel; i.Señal_a_ocultar = World.Make("ShopPrompt"); i.cancelWithE = false; });
        wallet.plata = 30;
        Engine.Step();

        Tap(KeyCode.E);
        // A Q right after opening buys nothing; only after 0.3 seconds do Q taps buy water, two of
        // them costing 14 in all.
        Tap(KeyCode.Q);
        Assert.Equal(30, wallet.plata);
        Engine.Run(0.3f);
        Tap(KeyCode.Q);
        Tap(KeyCode.Q);
        Assert.Equal((16f, 140, 90, 11f), (wallet.plata, wallet.maxAgua, wallet.agua, wallet.precio_agua));
        // With cancelWithE false, E in the open shop buys food instead of closing the panel; two
        // buys take 10 coins.
        Tap(KeyCode.E);
        Tap(KeyCode.E);
        Assert.Equal((6f, 120, 70, 14f), (wallet.plata, wallet.maxAlimento, wallet.alimento, wallet.precio_comida));
        Tap(KeyCode.Escape);
        Assert.False(wallet.shoping);
    }

    [Fact]
    public void ArcherAndChildQuestsShowTheirRewardsWhenDone()
    {
        World.Player(0, 0);
        World.Ground(-10, 10, 0);
        var house = World.Make("CasaArcher").Add<SpriteRenderer>(s => s.color = new Color(0.5f, 0.5f, 0.5f));
        var atHome = World.Make("ArcherAtHome");
        atHome.SetActive(false);
        var archer = World.Make("Arquero").Add<HpEnemy>(h => { h.hp = 2; h.animation = h.gameObject.Add<Animator>(); });
        World.Make("Quests").Add<QuestArcher>(q => { q.arqueroEnCasa = atHome; q.hp = archer; });
        var family = World.Make("Family");
        family.SetActive(false);
        var childHouse = World.Make("ChildHouse");
        var child = Area("Child", 3, 1);
        child.Add<DestroyInTriggerPlayer>();
        World.Make("ChildQuest").Add<QuestChild>(q => { q.child = child; q.family = family; q.House = childHouse; });
        Engine.Run(0.2f);
        // After 10 steps the archer is still in the scene and not yet shown at home.
        Assert.True(archer.gameObject.activeSelf && !atHome.activeSelf);

        archer.reciveDmg(2);
        Engine.Run(0.1f);
        // archer.gameObject compares equal to null because the stub's == treats a destroyed object
        // as null.
        Assert.True(archer.gameObject == null && atHome.activeSelf);
        Assert.Equal(new Color(1, 1, 1), house.color);

        Engine.Hold(KeyCode.D);
        Engine.Run(0.6f);
        Assert.True(child == null && childHouse == null);
        Assert.True(family.activeSelf);
        // Find skips inactive objects as well as removed ones, so this only shows that the quest
        // object left the active scene.
        Assert.Null(GameObject.Find("ChildQuest"));
    }
}
