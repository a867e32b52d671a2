/*
 * A trigger around the player that records enemies, enemy shots and the boss box as they enter.
 * When one leaves, and after that frame ends its collider still exists and is still recorded, it
 * awards 100 score and 10 power, plays an absorb effect and forgets the entity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrazeBoxHandler : MonoBehaviour
{
    List<Rigidbody2D> grazingEntities;
    public GameObject absorbEffect;
    const int GRAZING_POINTS = 100;
    const float POWER_BOOST = 10;
    private void Awake() {
        grazingEntities = new List<Rigidbody2D>();
    }
    void OnTriggerEnter2D(Collider2D collision){
        if(collision.CompareTag("Player")){
            return;
        }
        if(collision.CompareTag("EnemyShot") || collision.CompareTag("Enemy") || collision.CompareTag("BossBox")){
            // Entities are keyed by their attached Rigidbody2D, which is what the exit check looks
            // up.
            grazingEntities.Add(collision.attachedRigidbody);
        }
    }
    void OnTriggerExit2D(Collider2D collision){
        StartCoroutine(CheckEntities(collision));
    }
    private IEnumerator CheckEntities(Collider2D collision){
        // Because the check waits until the frame ends, a collider destroyed during that frame
        // tests false here and earns nothing.
        yield return new WaitForEndOfFrame();
        if(collision && grazingEntities.Contains(collision.attachedRigidbody)){
            AwardPoints();
            PlayAbsorbEffects();
            RemoveEntity(collision);
        }
    }
    private void AwardPoints(){
        GlobalManager.instance.AddScore(GRAZING_POINTS);
        GlobalManager.instance.player.AddPower(POWER_BOOST);
    }
    public void PlayAbsorbEffects(){
        Instantiate(absorbEffect).transform.position = transform.position;
        SoundManager.instance.Play("power up");
    }
    public void RemoveEntity(Collider2D collision){
        grazingEntities.Remove(collision.attachedRigidbody);
    }
}
