using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Player ship: reads input, moves inside a fixed box, fires bullets, spends full power to rewind
/// time, and holds the one-shot boss killer once it is armed.
/// </summary>
public class PlayerController : MonoBehaviour
{
    private Animator anim;
    private Rigidbody2D rb;
    private GrazeBoxHandler grazeBox;
    private SpriteRenderer lethalEffect;
    private List<BulletHandler> bullets;

    // health & power vars
    private const float MAX_HEALTH = 100f;
    [HideInInspector] public float health;
    /// <summary>
    /// Health as a 0..1 fraction for the UI bar, e.g. 25 health gives 0.25.
    /// </summary>
    public float scaledHealth { get { return health / MAX_HEALTH; } }

    private const float MAX_POWER = 100f;
    [HideInInspector] public float power;
    public float scaledPower { get { return power / MAX_POWER; } }

    /// <summary>
    /// Power drained per second while rewinding, so a full 100 lasts two seconds.
    /// </summary>
    private const float POWER_DRAIN_RATE = 50f;

    // movement vars
    public float maxSpeed;
    public float speed;
    public float focusModeMultiplier = 0.7f;

    // attack vars
    public GameObject bullet;
    public GameObject bossKiller;
    public float bulletSpeed;
    public float bulletDamage;
    public float fps;
    private bool firing;
    private Coroutine fireRoutine;
    private bool canShoot = true;

    // play area vars
    private const float PLAY_LEFT = -6f;
    private const float PLAY_RIGHT = 6f;
    private const float PLAY_DOWN = -5f;
    private const float PLAY_UP = 5f;

    // starting y position
    private float yPos = -3.5f;
    /// <summary>
    /// Position is tracked here and pushed to the rigidbody each physics step; it starts at x 0, y
    /// -3.5.
    /// </summary>
    private float xPos;

    // input vars
    private float xMovement, yMovement;

    // boss killer power handling
    public bool hasBossKiller = false;
    /// <summary>
    /// Set by a rewind while the boss killer is held; both flags must be true before Fire1 launches
    /// the killer instead of bullets.
    /// </summary>
    public bool killRewound = false;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        grazeBox = GetComponentInChildren<GrazeBoxHandler>();
        lethalEffect = GameObject.Find("lethalEffect").GetComponent<SpriteRenderer>();
        bullets = new List<BulletHandler>();
    }

    private void Start()
    {
        health = MAX_HEALTH;
        power = MAX_POWER;
        // Focus mode scales from this base speed, so it must be captured before any slowdown.
        maxSpeed = speed;

        lethalEffect.enabled = false;

        //initialize ui
        GlobalManager.instance.uiManager.SetHealth(scaledHealth);
        GlobalManager.instance.uiManager.SetPower(scaledPower);
    }

    private void Update()
    {
        xMovement = Input.GetAxis("Horizontal");
        yMovement = Input.GetAxis("Vertical");

        // when rewinding, drain power
        if (GlobalManager.reversing)
        {
            power -= POWER_DRAIN_RATE * Time.deltaTime;
            GlobalManager.instance.uiManager.SetPower(scaledPower);
        }

        // prevent negative power & stop rewinding when power reaches 0; player can fire again
        if (power <= 0)
        {
            power = 0;
            canShoot = true;
            GlobalManager.instance.uiManager.SetPower(scaledPower);
            GlobalManager.instance.StopReversing();
        }

        // fire normal bullets
        if (Input.GetButtonDown("Fire1"))
        {
            // if can only shoot kill bullets, create a bossKiller
            if (hasBossKiller && killRewound)
            {
                var kill = Instantiate(bossKiller).GetComponent<BossKillerHandler>();
                kill.transform.position = transform.position;
                kill.rb.velocity = new Vector2(0f, bulletSpeed);

                DisableLethal();
            }
            // otherwise normal bullets
            else if (canShoot && !firing)
            {
                firing = true;
                fireRoutine = StartCoroutine(Fire());
            }
        }
        if (Input.GetButtonUp("Fire1"))
        {
            firing = false;
            if (fireRoutine != null) StopCoroutine(fireRoutine);
        }

        // focus mode: slow down
        if (Input.GetButtonDown("Fire2"))
        {
            speed = maxSpeed * focusModeMultiplier;
        }
        if (Input.GetButtonUp("Fire2"))
        {
            speed = maxSpeed;
        }

        // reverse time
        if (Input.GetButtonDown("Fire3") && power > 99)
        {
            canShoot = false;
            firing = false;
            if (fireRoutine != null) StopCoroutine(fireRoutine);

            // arm the power-up once it has been rewound
            if (hasBossKiller && !killRewound)
            {
                killRewound = true;
            }

            GlobalManager.instance.StartReversing();
            // Player bullets are faded out so the rewind starts with none on screen.
            EraseBullets();
        }
    }

    private void FixedUpdate()
    {
        // handle movement
        xPos += xMovement * speed * Time.fixedDeltaTime;
        yPos += yMovement * speed * Time.fixedDeltaTime;

        // confine to play area
        if (xPos < PLAY_LEFT) xPos = PLAY_LEFT;
        if (xPos > PLAY_RIGHT) xPos = PLAY_RIGHT;
        if (yPos < PLAY_DOWN) yPos = PLAY_DOWN;
        if (yPos > PLAY_UP) yPos = PLAY_UP;

        // move the player
        rb.MovePosition(new Vector2(xPos, yPos));

        // move animation
        anim.SetFloat("vel", new Vector2(xMovement, yMovement).magnitude);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // ignore graze box
        if (collision.CompareTag("GrazeBox"))
        {
            return;
        }

        // remove collided entity from graze box
        if (collision.CompareTag("EnemyShot") || collision.CompareTag("Enemy") || collision.CompareTag("BossBox"))
        {
            grazeBox.RemoveEntity(collision);
        }
    }

    public void TakeDamage(float damage)
    {
        health -= damage;
        // Death comes only below zero; health of exactly zero keeps playing.
        if (health < 0) SceneManager.LoadScene("Ded");

        GlobalManager.instance.uiManager.SetHealth(scaledHealth);
        SoundManager.instance.Play("player damaged");
    }

    // add power to the player
    public void AddPower(float boost)
    {
        power += boost;
        if (power > MAX_POWER) power = MAX_POWER;
        GlobalManager.instance.uiManager.SetPower(scaledPower);
    }

    // fill player power to max and play an effect
    public void FillPower()
    {
        power = MAX_POWER;
        GlobalManager.instance.uiManager.SetPower(scaledPower);
        grazeBox.PlayAbsorbEffects();
    }

    // fire normal bullets until player lets go of fire button
    IEnumerator Fire()
    {
        while(firing)
        {
            var b = Instantiate(bullet).GetComponent<BulletHandler>();
            b.gameObject.tag = "Bullet";
            b.damage = bulletDamage;
            b.transform.position = transform.position;
            b.rb.velocity = new Vector2(0f, bulletSpeed);
            bullets.Add(b);

            SoundManager.instance.Play("laser shot");
            // One shot every 1/fps seconds, e.g. fps 10 fires every 0.1 s.
            yield return new WaitForSeconds(1f / fps);
        }
    }

    // if a bullet gets overtaken by the rewind it is natually removed under StartReversing
    // calling this removes it from the bullet list so there are no collisions
    public void RemoveBullet(BulletHandler bh)
    {
        bullets.Remove(bh);
    }

    // remove bullet when rewinding time
    private void EraseBullets()
    {
        // Each bullet fades on its own coroutine, and the list is cleared after the loop so the
        // foreach is not changed while it runs.
        foreach (var bullet in bullets)
        {
            StartCoroutine(bullet.Disappear());
        }
        bullets.Clear();
    }

    /// <summary>
    /// Gives the boss killer and shows its glow; it only takes effect after the next rewind.
    /// </summary>
    public void EnableLethal()
    {
        hasBossKiller = true;
        lethalEffect.enabled = true;
        GlobalManager.instance.uiManager.ShowBossKill();
    }

    public void DisableLethal()
    {
        hasBossKiller = false;
        lethalEffect.enabled = false;
        GlobalManager.instance.uiManager.HideBossKill();
    }
}
