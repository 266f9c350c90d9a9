/*
 * Spawns the bullet prefab at the cannon, turned 180 degrees about Y when the cannon's parent is
 * mirrored.
 */
using UnityEngine;

public class ShotPlayer : MonoBehaviour
{
    public GameObject bullet;
    public Transform cannon;

    public void CreateBullet(){
        Instantiate(bullet, cannon.transform.position,cannon.parent.localScale.x==-1? Quaternion.Euler (0,180,0):Quaternion.Euler(0,0,0));
    }
}
