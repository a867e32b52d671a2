/*
 * Runs a boss that drifts around startPos on Perlin noise, plays the attacks list in order and
 * then a special attack, and repeats, because SpecialAttack starts a new BossFight when it ends.
 * Bullets lower health through TakeDamage, but lifePoints drop only through TakeLifepoint, and
 * only while the boss is vulnerable. The boss is vulnerable only during a special attack that
 * began while the player's killRewound flag was set. EraseShots and Resume pause and unpause every
 * attack coroutine through the shared paused flag. When killRewound is set, they also stop the
 * cycle and start it again from SpecialAttack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Boss : MonoBehaviour
{
    bossHurtBox bhb;
    SpriteRenderer sr;
    Rigidbody2D rb;
    public Vector2 startPos;
    public float speed;
    public float xRange;
    public float yRange;
    public int normalHitPoints;
    public int specialHitPoints;
    public float maxHealth;
    public float health;
    public int maxLifepoints;
    public float regainHealth;
    public int lifePoints;
    public float damage;
    float startTime;
    /// <summary>
    /// Time.time advances one second per second, and gameTime advances two per second while
    /// reversing, so bossTime runs backwards at one second per second during a rewind and the boss
    /// retraces its path.
    /// </summary>
    float bossTime{get{return Time.time - startTime - GlobalManager.gameTime;}}
    List<BossShotHandler> shots;
    public GameObject shot;
    public float shotDamage;
    public float attack1ShotSpeed;
    public float attack1FireSpeed;
    public float attack1Amount;
    public float attack2ShotSpeed;
    public float attack2FireSpeed;
    public float attack2Amount;
    public float attack2Volley;
    public float specialAttackPause;
    bool vulnerable;
    bool paused;
    bool hitWhenVulnerable;
    public Volley[] attacks;
    Coroutine currentBossFight;
    Coroutine currentSpecial;

    void Awake(){
        bhb = GetComponentInChildren<bossHurtBox>();
        sr = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
        shots = new List<BossShotHandler>();
        // Subtracting the current gameTime here cancels the gameTime term in bossTime, so bossTime
        // starts at zero when the boss is spawned.
        startTime = Time.time - GlobalManager.gameTime;
    }

    // Start is called before the first frame update
    void Start()
    {
        health = maxHealth;
        lifePoints = maxLifepoints;
        // The child hurt box deals the same contact damage as the boss's own trigger.
        bhb.damage = damage;
        // The handle is kept so EraseShots and TakeLifepoint can stop the cycle.
        currentBossFight = StartCoroutine(BossFight());
    }
    void FixedUpdate(){
        // PerlinNoise gives values of about 0 to 1, and subtracting .5 centres them, so with
        // xRange 4 the boss stays within about two units either side of startPos.x.
        float xt = startPos.x + xRange * (Mathf.PerlinNoise(speed * bossTime,0) - .5f);
        float yt = startPos.y + yRange * (Mathf.PerlinNoise(0, speed * bossTime) - .5f);
        rb.MovePosition(new Vector2(xt,yt));
    }
    void OnTriggerEnter2D(Collider2D collision){
        if(collision.CompareTag("Player")){
            GlobalManager.instance.player.TakeDamage(damage);
        }
    }
    /// <summary>
    /// Reaching zero health does not end the fight: health is held at 0 and the sprite turns
    /// yellow, and SpecialAttack reads that state. Score is still added for hits taken at zero
    /// health.
    /// </summary>
    public void TakeDamage(float damage){
        SoundManager.instance.Play("enemy hit");
        health -= damage;
        GlobalManager.instance.AddScore(normalHitPoints);
        if(health <= 0){
            health = 0;
            sr.color = Color.yellow;
        }
    }
    BossShotHandler SpawnShot(){
        BossShotHandler bsh = Instantiate(shot).GetComponent<BossShotHandler>();
        bsh.parent = this;
        bsh.gameObject.tag = "EnemyShot";
        bsh.damage = shotDamage;
        bsh.transform.position = transform.position;
        shots.Add(bsh);
        return bsh;
    }
    public void RemoveShot(BossShotHandler bsh){
        shots.Remove(bsh);
    }
    public void EraseShots(){
        paused = true;
        foreach (BossShotHandler bsh in shots){
            StartCoroutine(bsh.Disappear());
        }
        shots.Clear();
        // The Attack1 and Attack2 coroutines are not stopped here. They wait on paused and
        // continue after Resume.
        if(GlobalManager.instance.player.killRewound){
            StopCoroutine(currentBossFight);
            StopCoroutine(currentSpecial);
        }
    }
    public void Resume(){
        paused = false;
        if(GlobalManager.instance.player.killRewound){
            currentSpecial = StartCoroutine(SpecialAttack());
        }
    }
    /// <summary>
    /// Each hit refills health and sets hitWhenVulnerable, which blocks the health regain at the
    /// end of the special attack. At zero lifePoints the End scene loads.
    /// </summary>
    public void TakeLifepoint(){
        if(vulnerable){
            lifePoints--;
            health = maxHealth;
            sr.color = Color.white;
            hitWhenVulnerable = true;
            GlobalManager.instance.AddScore(specialHitPoints);
            SoundManager.instance.Play("enemy hit");
            if(lifePoints <= 0){
                StopCoroutine(currentBossFight);
                StopCoroutine(currentSpecial);
                SceneManager.LoadScene("End");
            }
        }
    }
    void TurnVulnerable(){
        vulnerable = true;
        sr.color = Color.red;
    }
    void TurnNotVulnerable(){
        vulnerable = false;
        sr.color = Color.white;
    }
    /// <summary>
    /// Attack coroutines run alongside the wait, so a volley that fires longer than its duration
    /// overlaps the next one. An attackNumber other than 1 or 2 only waits. A pause delays only the
    /// start of the wait, not a wait already running.
    /// </summary>
    IEnumerator BossFight(){
        Debug.Log("Boss fight");
        foreach (Volley v in attacks){
            switch(v.attackNumber){
                case 1:
                    StartCoroutine(Attack1());break;
                case 2:
                    StartCoroutine(Attack2());break;
            }
            while(paused)yield return null;
            yield return new WaitForSeconds(v.duration);
        }
        // SpecialAttack starts a fresh BossFight at its end, so this cycle repeats.
        currentSpecial = StartCoroutine(SpecialAttack());
        yield return currentSpecial;
    }
    IEnumerator Attack1(){
        for (int i = 0; i < attack1Amount; i++){
            BossShotHandler bsh = SpawnShot();
            bsh.transform.rotation = Quaternion.Euler(new Vector3(0,0,-90));
            bsh.rb.velocity = new Vector2(0, -attack1ShotSpeed);
            while(paused)yield return null;
            // The fire speed is a float, so the wait uses float division: a fire speed of 4 gives
            // 0.25 seconds between shots.
            yield return new WaitForSeconds(1/attack1FireSpeed);
        }
    }
    IEnumerator Attack2(){
        // With attack2Volley 8 the step is 45, and the loop fires at 22.5, 67.5 … 337.5 degrees.
        // That is eight shots, offset half a step from the axes.
        float angle = 360/attack2Volley;
        for (int i = 0; i < attack2Amount; i++){
            for (float a = angle/2; a < 360 + angle/2; a += angle){
                BossShotHandler bsh = SpawnShot();
                bsh.rb.velocity = attack2ShotSpeed * new Vector2(Mathf.Cos(a * Mathf.Deg2Rad),Mathf.Sin(a*Mathf.Deg2Rad));
                bsh.rb.SetRotation(a);
            }
            while(paused)yield return null;
            yield return new WaitForSeconds(1/attack2FireSpeed);
        }
    }
    IEnumerator SpecialAttack(){
        Debug.Log("Special Attack start");
        float angle = 360/attack2Volley;
        // Vulnerability holds only for this special attack and is cleared after the pause.
        if(GlobalManager.instance.player.killRewound){TurnVulnerable();}
        for (int i = 0; i < attack2Amount; i++){
            for (float a = angle/2; a < 360 + angle/2; a += angle){
                BossShotHandler bsh = SpawnShot();
                bsh.rb.velocity = attack2ShotSpeed * new Vector2(Mathf.Cos(a * Mathf.Deg2Rad),Mathf.Sin(a*Mathf.Deg2Rad));
                bsh.rb.SetRotation(a);
            }
            // Both values are floats, so with attack1Amount 10 and attack2Amount 4 the bound is
            // 2.5. That gives three downward shots after each ring.
            for (int j = 0; j < attack1Amount/attack2Amount; j++){
                BossShotHandler bsh = SpawnShot();
                bsh.transform.rotation = Quaternion.Euler(new Vector3(0,0,-90));
                bsh.rb.velocity = new Vector2(0, -attack1ShotSpeed);
                while(paused)yield return null;
                yield return new WaitForSeconds(1/attack1FireSpeed);
            }
        }
        // The player gets full power, and lethal is enabled only if the boss's health is already
        // zero. DisableLethal below limits it to the specialAttackPause window.
        if(!GlobalManager.instance.player.killRewound){
            GlobalManager.instance.player.FillPower();
            if (health <= 0) GlobalManager.instance.player.EnableLethal();
        }
        yield return new WaitForSeconds(specialAttackPause);
        GlobalManager.instance.player.DisableLethal();
        if(GlobalManager.instance.player.killRewound){
            // The boss regains health only if it went unhit while vulnerable.
            if(!hitWhenVulnerable)health += regainHealth;
            TurnNotVulnerable();
            GlobalManager.instance.player.killRewound = false;
        }
        hitWhenVulnerable = false;
        currentBossFight = StartCoroutine(BossFight());
    }
}
