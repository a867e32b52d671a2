/*
 * A base for enemies whose position is a pure function of enemyTime, which subclasses supply
 * through CalculatePosition. Because of that, a rewind replays their movement backwards and can
 * undo deaths. Die records the enemyTime of death, and Update revives the enemy once rewound time
 * drops below it. An enemy whose path leaves the vertical borders is hidden and stops firing, and
 * one that comes back inside is shown again. Fired shots are tracked so a rewind can fade them all
 * at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class EnemyTemplate : MonoBehaviour
{
    protected SpriteRenderer sprite;
    protected Rigidbody2D rb;
    protected CircleCollider2D hitbox;
    [HideInInspector] public float startTime;
    [HideInInspector] public Vector2 startPos;
    /// <summary>
    /// This counts back one second per second while gameTime is rising during a rewind.
    /// </summary>
    protected float enemyTime{get {return Time.time - startTime - GlobalManager.gameTime;}}
    protected bool dead;
    public int points;
    const float REVIVE_HEALTH_MULTIPLIER = .3f;
    public GameObject deathEffect;
    public GameObject reverseDeathEffect;
    /// <summary>
    /// Infinity marks an enemy that is alive. Revive sets this value again.
    /// </summary>
    protected float deathTime = Mathf.Infinity;
    protected bool activated = true;
    protected float maxHealth;
    public float health;
    public float damage;
    protected List<EnemyShotHandler> shots;
    public GameObject shot;
    public float shotSpeed;
    public float shotDamage;
    public float shotsPerSecond;
    public float speed;
    public abstract Vector2 CalculatePosition();
    public abstract IEnumerator Fire();

    protected void Awake(){
        rb = GetComponent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();
        hitbox = GetComponent<CircleCollider2D>();
        shots = new List<EnemyShotHandler>();
        startTime = Time.time - GlobalManager.gameTime;
    }

    protected void Start(){
        // The inspector's starting health becomes the base for the revive health.
        maxHealth = health;
    }

    protected void Update(){
        // enemyTime falls below deathTime only when time runs backwards. For example, an enemy
        // that died at 5 seconds revives when a rewind brings enemyTime to 4.9.
        if (dead && deathTime > enemyTime) Revive();
        if(!dead){
            if(activated){
                // The check uses the computed path, not the transform, so a hidden enemy whose
                // body isn't simulated is still tracked.
                if(CalculatePosition().y < GlobalManager.LOWER_BORDER || CalculatePosition().y > GlobalManager.UPPER_BORDER) Deactivate();
            }
            // Coming back inside the borders, for example during a rewind, turns it back on; firing
            // restarts now, or through ResumeShots once a rewind ends.
            if(!activated && CalculatePosition().y < GlobalManager.UPPER_BORDER && CalculatePosition().y > GlobalManager.LOWER_BORDER) {
                Reactivate(); 
                if(!GlobalManager.reversing) StartShots();
            }
        }
    }
    protected void FixedUpdate(){
        if(!dead) rb.MovePosition(CalculatePosition());
    }

    protected void OnTriggerEnter2D(Collider2D collision){
        if(!dead && collision.CompareTag("Player")){
            collision.GetComponent<PlayerController>().TakeDamage(damage);
        }
    }

    protected EnemyShotHandler SpawnShot(){
        EnemyShotHandler esh = Instantiate(shot).GetComponent<EnemyShotHandler>();
        esh.parent = this;
        esh.gameObject.tag = "EnemyShot";
        esh.damage = shotDamage;
        esh.transform.position = transform.position;
        shots.Add(esh);
        return esh;
    }

    /// <summary>
    /// StopAllCoroutines also ends the Fire loop, so hidden or dead enemies stop shooting.
    /// </summary>
    protected void Deactivate(){
        activated = false;
        sprite.enabled = false;
        rb.simulated = false;
        hitbox.enabled = false;
        StopAllCoroutines();
    }
    protected void Reactivate(){
        // The transform is snapped to the path because the body was not simulated while the enemy
        // was hidden.
        transform.position = CalculatePosition();
        activated = true;
        sprite.enabled = true;
        rb.simulated = true;
        hitbox.enabled = true;
    }

    public void TakeDamage(float damage){
        health -= damage;
        SoundManager.instance.Play("enemy hit");
        if (health <= 0){
            Die();
        }
    }
    void Die(){
        dead = true;
        // The kill is stamped in enemy time, so only a rewind past this moment can undo it.
        deathTime = enemyTime;
        GlobalManager.instance.AddScore(points);
        Deactivate();
        Instantiate(deathEffect).transform.position = transform.position;
        SoundManager.instance.Play("enemy death");
    }
    protected void Revive(){
        // A revived enemy comes back at 30% of its starting health: with 10, that is 3.
        health = maxHealth * REVIVE_HEALTH_MULTIPLIER;
        dead = false;
        deathTime = Mathf.Infinity;
        GlobalManager.instance.MinusScore(points);
        Reactivate();
        Instantiate(reverseDeathEffect).transform.position = transform.position;
        SoundManager.instance.Play("enemy revive");
    }
    public void RemoveShot(EnemyShotHandler esh){
        shots.Remove(esh);
    }
    public void StartShots(){
        if(activated){
            StartCoroutine(Fire());
        }
    }
    /// <summary>
    /// Each fade runs on the shot's own MonoBehaviour, so this enemy's StopAllCoroutines does not
    /// cut it short. Clearing the list stops later calls from touching the same shots.
    /// </summary>
    public void EraseShots(){
        StopAllCoroutines();
        foreach (EnemyShotHandler esh in shots){
            esh.StartCoroutine(esh.Disappear());
        }
        shots.Clear();
    }
}
