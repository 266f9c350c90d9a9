/*
 * Calls game.NextLvl the first time a Player-tagged collider enters the trigger. once blocks later
 * entries, so the level advances only a single time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndOfLevel : MonoBehaviour
{
    public GameStart game;
    bool once = false;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player" && !once)
        {
            Debug.Log("Funciona");
            once = true;
            game.NextLvl();
        }
    }
}
