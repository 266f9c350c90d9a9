/*
 * Groups movement, damage, mana and level-up values in a struct Unity can serialize.
 */
using UnityEngine;
[System.Serializable]
public struct stats{
    public float speed;
    public float jump;
    public int dmg;
    public int mana;
    public float exp_next_lvl;
}
