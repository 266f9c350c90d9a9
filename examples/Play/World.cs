// The host's part, as the Unity editor and the Animator would do it: builds objects in code with
// their components and Inspector fields, and sends the player's animation events. No game logic.
using System;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

public static class World
{
    static bool shotPlaying;

    public static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, int layer = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { layer = layer, tag = tag };
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    public static BoxCollider2D Box(this GameObject go, float width = 1, float height = 1, bool trigger = false) =>
        go.Add<BoxCollider2D>(b => { b.size = new Vector2(width, height); b.isTrigger = trigger; });

    public static Text Label(string name) => Make(name).Add<Text>();

    /// <summary>A solid block on the ground layer (10), its top at y.</summary>
    public static GameObject Ground(float left, float right, float y, string name = "Ground")
    {
        var ground = Make(name, (left + right) / 2, y - 0.5f, layer: 10);
        ground.Box(right - left, 1);
        return ground;
    }

    /// <summary>The player "Player" (layer 11, tag Player) with its weapon, cannon and bullet prefab,
    /// its stats and resources, standing at (x, y).</summary>
    public static GameObject Player(float x, float y)
    {
        shotPlaying = false;
        var player = Make("Player", x, y + 0.5f, layer: 11, tag: "Player");
        player.Add<Rigidbody2D>();
        player.Box();
        player.Add<SpriteRenderer>();
        var animator = player.Add<Animator>();
        var audio = player.Add<AudioSource>();
        var move = player.Add<MovmentPlayer>(m => { m.speed = 5; m.jumpFactor = 8; });

        var weapon = Make("Weapon", 0, 0, player.transform, 11);
        var hitbox = weapon.Box(0.6f, 0.8f, true);
        hitbox.offset = new Vector2(0.7f, 0);
        hitbox.enabled = false;
        var sword = weapon.Add<Attack>(a => { a.dmg = 1; a.audio = audio; a.SwordSwing = new AudioClip("SwordSwing"); });
        var cannon = Make("Cannon", 1.2f, 0, weapon.transform, 11);

        var bullet = Make("Bullet", layer: 11);
        bullet.Add<Rigidbody2D>(r => r.isKinematic = true);
        bullet.Box(0.3f, 0.3f, true);
        var bulletAudio = bullet.Add<AudioSource>();
        bullet.Add<BulletCharacter>(b => { b.speed = 10; b.anim = bullet.Add<Animator>(); });
        bullet.Add<Attack>(a => { a.dmg = 2; a.audio = bulletAudio; a.SwordSwing = new AudioClip("MagicHit"); });
        var shot = player.Add<ShotPlayer>(s => { s.bullet = Engine.Prefab(bullet); s.cannon = cannon.transform; });

        player.Add<AnimationController>(a => a.weapon = weapon);
        var hp = player.Add<HpPlayer>(h => { h.animator = animator; h.max_hp = 10; h.Hp = 10; });
        player.Add<LevelPlayer>(l =>
        {
            l.atk = Label("AtkText"); l.spd = Label("SpdText"); l.mag = Label("MagText");
            l.hp = hp; l.player = move; l.anim = player.GetComponent<AnimationController>(); l.weapon = sword; l.shot = shot;
            l.progresion_lvl = new[]
            {
                new stats { exp_next_lvl = 10 },
                new stats { speed = 1, dmg = 1, mana = 1, exp_next_lvl = 20 },
                new stats { speed = 1, dmg = 2, mana = 2, exp_next_lvl = 40 },
            };
        });
        player.Add<Resource>(r =>
        {
            r.maxAlimento = 100; r.maxAgua = 100; r.alimento = 50; r.agua = 50;
            r.delay_gasto_alimento = 10; r.delay_gasto_agua = 8; r.dmg_falta_agua = 1; r.dmg_falta_comida = 1;
            r.textosRec = new[] { Label("FoodText"), Label("WaterText"), Label("CoinText") };
        });
        player.Add<DownPlatform>();
        return player;
    }

    /// <summary>Plays frames for the given seconds with the keys held, doing the Animator's part after
    /// each frame.</summary>
    public static void Play(GameObject player, float seconds, params KeyCode[] keys)
    {
        Engine.Hold(keys);
        for (int i = 0; i < Math.Round(seconds / Engine.Frame); i++)
        {
            Engine.Step();
            Animate(player);
        }
        Engine.Release(keys);
    }

    /// <summary>The Animator's part for the player: the weapon's hitbox is on while "Atk" plays,
    /// and "Shot" fires its CreateBullet event once. Call it after each frame.</summary>
    public static void Animate(GameObject player)
    {
        var animator = player.GetComponent<Animator>();
        var hitbox = player.transform.GetChild(0).GetComponent<Collider2D>();
        if (animator.GetBool("Shot") && !shotPlaying) player.SendMessage("CreateBullet");
        shotPlaying = animator.GetBool("Shot");
        hitbox.enabled = animator.GetBool("Atk");
    }

    /// <summary>The menu canvas and GameStart with two levels side by side, each with its ground, its
    /// spawn and its camera bound; level 1 ends in an EndOfLevel at x 20.</summary>
    public static GameStart Levels(GameObject player)
    {
        var game = Make("GameStart").Add<GameStart>(g =>
        {
            g.canvas = Make("Canvas");
            g.player = player;
            g.Confiner = Make("CM vcam").Add<CinemachineConfiner>();
            g.lvls = new GameObject[2];
            g.spawn = new Transform[2];
            g.coffins = new Collider2D[2];
        });
        for (int i = 0; i < 2; i++)
        {
            var level = game.lvls[i] = Make("Level" + (i + 1), 100 * i);
            Ground(-10, 30, 0).transform.SetParent(level.transform);
            game.spawn[i] = Make("Spawn" + (i + 1), 0, 0.5f, level.transform).transform;
            game.coffins[i] = Make("Bound" + (i + 1), 100 * i + 10, 5).Box(40, 20, true);
        }
        var end = Make("EndOfLevel", 20, 1, game.lvls[0].transform);
        end.Box(1, 2, true);
        end.Add<EndOfLevel>(e => e.game = game);
        return game;
    }

    public static GameObject Coin(float x, float y, int value, Transform parent = null)
    {
        var coin = Make("Coin", x, y, parent, tag: "coin");
        coin.Box(0.5f, 0.5f, true);
        coin.Add<ValueCoin>(c => c.Valor = value);
        return coin;
    }

    /// <summary>A patrolling enemy between two points 4 units to each side; it drops a coin.</summary>
    public static GameObject Enemy(float x, float y, Transform parent = null)
    {
        var enemy = Make("Skeleton", x, y, parent, 12, "Enemy");
        enemy.Add<Rigidbody2D>(r => r.isKinematic = true);
        var box = enemy.Box(1, 1, true);
        var sprite = enemy.Add<SpriteRenderer>();
        enemy.Add<Animator>();
        enemy.Add<HpEnemy>(h => { h.hp = 3; h.exp = 15; h.animation = enemy.GetComponent<Animator>(); h.objectDestroyInDeath = enemy; });
        enemy.Add<Patrol>(p =>
        {
            p.col = box; p.speed = 0.01f; p.sprite = sprite;
            p.point1 = Make("PointLeft", x - 4, y, parent).transform;
            p.point2 = Make("PointRight", x + 4, y, parent).transform;
            p.point1.gameObject.Box(0.2f, 1, true);
            p.point2.gameObject.Box(0.2f, 1, true);
        });
        enemy.Add<EnemieNormalAtk>(a => { a.dist = 1.5f; a.flip = sprite; });
        enemy.Add<DmgToPlayer>(d => { d.dmg = 1; d.flip = sprite; });
        enemy.Add<DropEnemy>(d => { d.drop = Engine.Prefab(Coin(0, 0, 10)); d.offsetPosition = new Vector2(0, 0.5f); });
        return enemy;
    }
}
