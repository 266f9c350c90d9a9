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
        var eye = World.Make("Eye", 4, 4).Add<EvilEye>(e => { e.followRange = 8; e.offsetY = 2; e.speedMov = 3; e.rangeAtk = 0.3f; e.animator = e.gameObject.Add<Animator>(); });
        var arrow = World.Make("Arrow");
        arrow.Add<Rigidbody2D>(r => r.isKinematic = true);
        arrow.Box(0.3f, 0.3f, true);
        arrow.Add<ArrowAtk>(a => { a.speedMov = 5; a.dmg = 1; });
        var archer = World.Make("Archer", -4, 0.5f).Add<EvilEye2>(e =>
        {
            e.flip = e.gameObject.Add<SpriteRenderer>(); e.animator = e.gameObject.Add<Animator>(); e.arrow = Engine.Prefab(arrow);
            e.delayAtk = 0.5f; e.followRange = 10; e.rangeAtk = 6; e.speedMov = 1;
        });

        bool attacking = false;
        int shots = 0;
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
        Play(0.32f);
        Assert.Equal(1, shots);
        Assert.True(archer.animator.GetBool("Atk"));
        Engine.Hold(KeyCode.D);
        Play(0.8f);
        Engine.Release(KeyCode.D);
        Assert.False(archer.animator.GetBool("Atk"));
        Assert.Null(GameObject.Find("Arrow(Clone)"));
        Assert.Equal(10, hp.Hp);
        Assert.Equal(1, shots);

        Play(3);
        Assert.Equal(4, shots);
        Assert.Equal(9, hp.Hp);
        Assert.True(eye.animator.GetBool("Atk"));
        Assert.True(Vector2.Distance(eye.transform.position, player.transform.position + new Vector3(0, 2)) <= 0.3f);
    }
}
