/*
 * Shoots bullets at the player at most once per delay seconds while the player is within dist on
 * the x axis. Start finds the Player-tagged object and fills the timer, so the first shot fires as
 * soon as the player is in range.
 */
using UnityEngine;

public class PlastaShoot : MonoBehaviour
{
    public float dist = 1;
    public float delay = 2;
    public Transform cannon;
    public Transform player;
    public GameObject bullet;
    public float force;
    private float acum;
    private float side = 1;
    // Start is called before the first frame update
    void Start(){
        player = GameObject.FindWithTag("Player").transform;
        acum = delay;
    }

    // Update is called once per frame
    void Update(){
      // Only horizontal distance counts. While the player is out of range the timer pauses and
      // keeps its partial value.
      if(Mathf.Abs(player.position.x - transform.position.x) < dist){
        acum += Time.deltaTime;
        if(acum >= delay){
          acum = 0;
          Atk();
        }
      }
    }

    private void Atk(){
      // Spawns at the cannon's x and y but at the shooter's own z, using the prefab's rotation.
      GameObject bulletObj = Instantiate(bullet, new Vector3(cannon.transform.position.x, cannon.transform.position.y, transform.position.z), bullet.transform.rotation);

      if (cannon.position.x > player.position.x) {
        side = 1;
      }
      else {
        side = -1;
      }
      // The bullet prefab must have DmgToPlayer and Rigidbody2D components.
      bulletObj.GetComponent<DmgToPlayer>().player = player.gameObject;
      // Impulse applies the whole force at once, along the cannon's right axis multiplied by side.
      bulletObj.GetComponent<Rigidbody2D>().AddForce(cannon.right * side * force, ForceMode2D.Impulse);

    }

    private void OnDrawGizmos(){
      Gizmos.color = Color.red;
      Gizmos.DrawWireSphere(transform.position, dist);
    }
}
