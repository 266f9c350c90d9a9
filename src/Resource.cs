/*
 * Keeps the player's food, water and money, shows them in three UI texts, and drains or refills
 * them on timers. Two coroutine chains started in Start tick forever, each spending one unit or,
 * at zero, damaging the HpPlayer on the same object; food is spared at home, water at home or in
 * water. Entering a layer-13 collider starts a refill of both, a layer-4 collider a water refill,
 * each ending once its flag clears. Tagged pickups add supplies, and while shoping is set Q and E
 * buy capacity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Resource : MonoBehaviour
{
    public int maxAlimento;
    public int maxAgua;
    public int maxPlata;
    public  int alimento;
    public   int agua;
    public float plata;
    HpPlayer hp_player;
    public float delay_gasto_alimento;
    public float delay_gasto_agua;
    public float dmg_falta_agua;
    public float dmg_falta_comida;
    public bool shoping = false;
    /// <summary>
    /// Entries 0, 1 and 2 show food, water and money; Start reads them, so all three must be
    /// assigned.
    /// </summary>
    public Text[] textosRec=new Text[3];
    float count_alim = 0;
    float count_agua = 0;
    
    bool inWater = false;
    bool inHome = true;
    /// <summary>
    /// Set to 1 on entering water so overlapping layer-4 colliders start only one refill chain.
    /// </summary>
    public int  triggerCall = 0;
    public int triggerCallHome = 0;
    public float precio_agua=6;
    public float precio_comida=10;
    Coroutine rechargeLoop;
    Coroutine waterLoop;
    void Start()
    {
        hp_player = GetComponent<HpPlayer>();
        textosRec[0].text = alimento.ToString();
        textosRec[1].text = agua.ToString();
        textosRec[2].text = plata.ToString();
        cicleAgua();
        cicleAlim();
    }

    /// <summary>
    /// Clamps only the top: with maxAlimento 100 and alimento 90, adding 20 gives 100; negative
    /// amounts are not floored here.
    /// </summary>
    public void modif_alimento(int cant)
    {
        if (alimento + cant < maxAlimento)
        {
           
            alimento += cant;
        }
        else
            alimento = maxAlimento;
        textosRec[0].text = alimento.ToString();
    }
    public void modif_agua(int cant)
    {
        if (agua + cant < maxAgua)
            agua += cant;
        else
            agua = maxAgua;
        textosRec[1].text = agua.ToString();
    }
    public void modif_plata(float cant)
    {
        print("Modif plata" + cant);
        // The cast drops any fraction, so 2.7 adds 2 and -6.5 subtracts 6; prices are kept whole
        // for this.
        plata += (int)cant;
        textosRec[2].text = plata.ToString();
    }
    public void aumentoMaxCantComida(int cant){
            modif_plata(-1*precio_comida);
            // Each purchase raises the price by 40% and truncates it: 10, 14, 19, 26 for food, 6,
            // 8, 11 for water.
            precio_comida*=1.4f;
            precio_comida=(int)precio_comida;
            // Capacity grows first so the bought units fit under the new limit.
            maxAlimento+=cant;
            modif_alimento(cant);
    }
    public void aumentoMaxCantAgua(int cant){
            modif_plata(-1*precio_agua);
            precio_agua*=1.4f;
            precio_agua=(int)precio_agua;
            maxAgua+=cant;
            modif_agua(cant);
    }
    void cicleAlim()
    {
        StartCoroutine(enumAlim());
    }
    /// <summary>
    /// Instead of looping, each tick starts a new coroutine, so delay_gasto_alimento is re-read
    /// every cycle and the chain never stops.
    /// </summary>
    IEnumerator enumAlim()
    {
        yield return new WaitForSeconds(delay_gasto_alimento);
        if (!inHome)
        {
            
            if (alimento > 0)
            {
                modif_alimento(-1);
            }
            else
            {
                hp_player.reciveDmg(dmg_falta_comida);
            }
        }
        cicleAlim();
    }
    void cicleAgua()
    {
        StartCoroutine(enumAgua());
    }

    IEnumerator enumAgua()
    {
        yield return new WaitForSeconds(delay_gasto_agua);

        if (!inHome && !inWater)
        {
            if (agua > 0)
            {
                modif_agua(-1);
            }
            else
            {
                hp_player.reciveDmg(dmg_falta_agua);
            }
        }
        cicleAgua();
    }
    /// <summary>
    /// Runs one refill step a second while inHome holds; the first step after leaving home does not
    /// reschedule, ending the chain.
    /// </summary>
    IEnumerator rechargeResource()
    {
        yield return new WaitForSeconds(1);
        if (inHome)
        {
            if (alimento  < maxAlimento)
                alimento ++;
            if (agua  < maxAgua)
                agua ++;
            modif_alimento(0);
            modif_agua(0);
            cicleRecharge();
        }

    }
        void cicleRecharge()
        {
            rechargeLoop = StartCoroutine(rechargeResource());
        }
       IEnumerator rechargeWater()
        {
            yield return new WaitForSeconds(1);
            if (inWater)
            {
                if (agua  < maxAgua)
                    agua ++;
                modif_alimento(0);
                modif_agua(0);
                cicleWater();
            }

        }
        void cicleWater()
        {
            waterLoop = StartCoroutine(rechargeWater());
        }

 void OnTriggerEnter2D(Collider2D other)
    { 

        // The flag stops a second overlapping home collider from starting a second recharge loop,
        // and a loop still waiting from an earlier stay is stopped before a new one starts.
        if(other.gameObject.layer == 13&&triggerCallHome==0){
            triggerCallHome=1;
            inHome = true;
            if(rechargeLoop != null) StopCoroutine(rechargeLoop);
            cicleRecharge();
        }
        if(other.gameObject.layer == 4 && triggerCall == 0){
            triggerCall = 1;
            inWater = true;
            if(waterLoop != null) StopCoroutine(waterLoop);
            cicleWater();
        }
        // Each pickup adds a fixed amount, clamped to capacity, and is destroyed so it counts
        // once.
        if(other.gameObject.tag =="water"){
            modif_agua(30);
            Destroy(other.gameObject);
        }
        if(other.gameObject.tag=="food"){
            modif_alimento(20);
            Destroy(other.gameObject);
        }    
        if(other.gameObject.tag=="coin"){
        print("JUNTA MONEDITA");
            // Coins must carry a ValueCoin; its value is truncated to whole money.
            modif_plata(other.gameObject.GetComponent<ValueCoin>().Valor);
            Destroy(other.gameObject);
        }    
}
    void OnTriggerExit2D(Collider2D other)
    { 

        if(other.gameObject.layer == 13){
            triggerCallHome=0;
            // Leaving home also clears the water flag, so a water loop may be restarted while still
            // in water.
            triggerCall = 0;
            inHome = false;
        }

        if(other.gameObject.layer == 4){
            triggerCall = 0;
            inWater = false;
        }
}
    /// <summary>
    /// Purchases need shoping set and money at least the current whole-number price, so a purchase
    /// never drives money below zero.
    /// </summary>
    void Update()
    {
        if(shoping){
            if(Input.GetKeyDown(KeyCode.Q) && plata >= precio_agua){
                aumentoMaxCantAgua(20);
            }
            if(Input.GetKeyDown(KeyCode.E) && plata >= precio_comida){
                aumentoMaxCantComida(20);
            }
        }
    }
}
