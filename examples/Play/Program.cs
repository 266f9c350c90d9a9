// The example: does the host's part for the first two levels and plays them with fixed input,
// printing what the scripts log, the sounds, and one line after each step.
using UnityEngine;

Random.InitState(7);
var player = World.Player(-5, 0);
var game = World.Levels(player);
var level1 = game.lvls[0].transform;
World.Coin(4, 0.5f, 5, level1);
var enemy = World.Enemy(14, 0.5f, level1);
Engine.Step();
Report("menu");

game.PlayGame();
Report("Play clicked");
Play(0.9f, KeyCode.D);
Report("ran right over the coin");
Play(0.2f, KeyCode.W);
Play(1.5f);
Report("jumped");
Play(1.28f, KeyCode.D);
Report("ran up to the enemy");
for (int hit = 1; hit <= 3; hit++)
{
    Play(0.02f, KeyCode.K);
    Play(0.2f);
    Report("struck with K");
}
Play(0.5f);
enemy.SendMessage("DestroyEnemy");
Play(0.1f);
Report("the enemy is gone");
Play(2.5f, KeyCode.D);
Report("reached the end of level 1");
game.PlayGame();
Play(0.1f);
Report("Play clicked again");

void Play(float seconds, params KeyCode[] keys) => World.Play(player, seconds, keys);

void Report(string step)
{
    var level = game.canvas.activeSelf ? "menu" : System.Array.Find(game.lvls, l => l.activeSelf).name;
    System.Console.WriteLine($"== {step}: position {player.transform.position}, Hp {player.GetComponent<HpPlayer>().Hp}, " +
        $"coins {player.GetComponent<Resource>().plata}, atk {player.GetComponent<LevelPlayer>().atk.text}, {level}");
}
