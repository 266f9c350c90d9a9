/*
 * PlayGame hides every level and bounding collider, then moves the player to the current level's
 * spawn point and activates that level. It also sets the level's collider as the Cinemachine
 * confiner bounds. NextLvl only advances the index and shows the canvas.
 */
using UnityEngine;
using Cinemachine;

public class GameStart : MonoBehaviour
{
    public GameObject[] lvls = new GameObject[3];
    public GameObject canvas;
    public GameObject player;
    public Transform[] spawn;
	public Collider2D[] coffins;
	public CinemachineConfiner Confiner;
	private int actual_lvl;

    public void NextLvl(){
        actual_lvl++;
        canvas.SetActive(true);
    }

    public void PlayGame(){
        Debug.Log("START GAME");
        // The loop runs over coffins.Length but also indexes lvls, so lvls needs at least that
        // many entries.
        for(int i = 0 ; i < coffins.Length ; i++){
            lvls[i].SetActive(false);
			coffins[i].gameObject.SetActive(false);
        }
        canvas.SetActive(false);
        player.transform.position = spawn[actual_lvl].position;
        lvls[actual_lvl].SetActive(true);
		coffins[actual_lvl].gameObject.SetActive(true);
		Confiner.m_BoundingShape2D = coffins[actual_lvl];
    }
}
