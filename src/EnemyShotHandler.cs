/*
 * An enemy projectile that is destroyed when it leaves the play rectangle or hits the player. It
 * first tells its parent enemy, so that enemy's shot list holds only live shots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyShotHandler : MonoBehaviour
{
    [HideInInspector] public EnemyTemplate parent;
    SpriteRenderer sr;
    [HideInInspector] public Rigidbody2D rb;
    [HideInInspector] public float damage;
    public GameObject hitEffect;
    const float DISAPPEAR_TIME = .2f;
    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
    }

    void Start(){}

    // Update is called once per frame
    void Update()
    {
        if(transform.position.x < GlobalManager.LEFT_BORDER || transform.position.x > GlobalManager.RIGHT_BORDER || transform.position.y < GlobalManager.LOWER_BORDER || transform.position.y > GlobalManager.UPPER_BORDER) {
            // Deregistering before Destroy keeps EnemyTemplate.EraseShots from starting a fade on
            // a destroyed shot.
            parent.RemoveShot(this);
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision){
        if(collision.gameObject.CompareTag("Player")){
            GlobalManager.instance.player.TakeDamage(damage);
            Instantiate(hitEffect).transform.position = transform.position;
            parent.RemoveShot(this);
            Destroy(gameObject);
        }
    }

    public IEnumerator Disappear(){
        // Disabling simulation freezes the shot and stops its hits while it fades. Alpha reaches
        // zero in about 0.2 seconds from full.
        rb.simulated = false;
        while (sr.color.a > 0){
            Color c = sr.color;
            c.a -= Time.deltaTime/DISAPPEAR_TIME;
            sr.color = c;
            yield return null;
        }
        Destroy(gameObject);
    }
    
}
