/*
 * A child trigger of the boss that deals damage to the player on contact; Boss.Start sets that
 * damage.
 */
using UnityEngine;

public class bossHurtBox : MonoBehaviour
{
    public float damage;
    void OnTriggerEnter2D(Collider2D collision){
        if(collision.CompareTag("Player")){
            GlobalManager.instance.player.TakeDamage(damage);
        }
    }
}
