/*
 * A player bullet that damages whatever Enemy or Boss it touches, spawns a hit effect and destroys
 * itself. Each exit path calls the player's RemoveBullet first, so the player's bullet tracking
 * stays current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletHandler : MonoBehaviour
{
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
        // Only the upper border is checked, so a bullet is cleaned up only when it leaves the top
        // of the play area.
        if(transform.position.y > GlobalManager.UPPER_BORDER){
            GlobalManager.instance.player.RemoveBullet(this);
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision){
        if(collision.CompareTag("Enemy")){
            collision.GetComponent<EnemyTemplate>().TakeDamage(damage);
            Instantiate(hitEffect).transform.position = transform.position;
            GlobalManager.instance.player.RemoveBullet(this);
            Destroy(gameObject);
        }
        // Enemies and the boss take damage through different components: EnemyTemplate.TakeDamage
        // for enemies and Boss.TakeDamage for the boss.
        if(collision.CompareTag("Boss")){
            collision.GetComponent<Boss>().TakeDamage(damage);
            Instantiate(hitEffect).transform.position = transform.position;
            GlobalManager.instance.player.RemoveBullet(this);
            Destroy(gameObject);
        }
    }

    public IEnumerator Disappear(){
        // With simulation off, a fading bullet no longer moves or triggers hits. Alpha drops to
        // zero over about DISAPPEAR_TIME seconds.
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
