using UnityEngine;
using UnityEngine.UI;

public class LevelPlayer : MonoBehaviour
{
    public Text atk ; //Se muestran en el menú, y se le otorgan uno a uno según como ellos quieran en caso de que suba
    public Text spd ; //Se muestran en el menú, y se le otorgan uno a uno según como ellos quieran en caso de que suba
    public Text mag ; //Se muestran en el menú, y se le otorgan uno a uno según como ellos quieran en caso de que suba
    public HpPlayer hp ;
    public MovmentPlayer player ;
    public AnimationController anim ;
    public Attack weapon ;
    public ShotPlayer shot ;

    public stats[] progresion_lvl = new stats[0] ; //lista para ingresar los requisitos de cada nivel
    private int actual_lvl ; //Nivel actual
    private float actual_exp;//Se setea en 0 y en caso de que el actual_exp sea mayor a la meta en la progresión pasa a actuar como la barra de exp de pasarse 

    // Start is called before the first frame update
    void Start()
    {
        // Fills the stat texts from the weapon, player speed and bullet damage, so all three must
        // be assigned.
        UpdateStats();
    }

    public void UpdateStats(){
        atk.text = weapon.dmg.ToString();
        spd.text = player.speed.ToString();
        mag.text = shot.bullet.GetComponent<Attack>().dmg.ToString();
    }

    public void Heal(float heal){
        // Healing is negative damage, so it also sets Hurts and immunity, and at 0 Hp or less it
        // takes the death branch. Hp is capped at max_hp.
        hp.reciveDmg(-heal);
        if(hp.Hp > hp.max_hp) hp.Hp = hp.max_hp; //No cura mas alla de la vida maxima
    }

    /// <summary>
    /// cant is not read. Each call adds 1 to speed, melee damage and bullet damage.
    /// </summary>
    public void IncreaseStats(int cant){
        player.speed += 1;
        weapon.dmg += 1;
        shot.bullet.GetComponent<Attack>().dmg += 1;
        UpdateStats();
    }

    public void AddExp(float exp){
        if(actual_lvl < progresion_lvl.Length){
            actual_exp += exp;
            // Needs exp strictly above the threshold and stops at the last entry. Example with at
            // least three entries and thresholds 10 and 20: adding 35 at level 0 leaves 25 at
            // level 1, then 5 at level 2.
            while(actual_lvl + 1 < progresion_lvl.Length && actual_exp > progresion_lvl[actual_lvl].exp_next_lvl){
                actual_exp -= progresion_lvl[actual_lvl].exp_next_lvl;
                actual_lvl ++;
                if(player != null){
                    // Bonuses come from the entry of the level just reached.
                    player.speed += progresion_lvl[actual_lvl].speed;
                } else {
                    Debug.Log("Player NULL y actual level es " + actual_lvl);
                }
                weapon.dmg += progresion_lvl[actual_lvl].dmg;
                shot.bullet.GetComponent<Attack>().dmg += progresion_lvl[actual_lvl].mana;
                Debug.Log(shot.bullet.GetComponent<Attack>().dmg);
                UpdateStats();
            }
        }
    }
}
