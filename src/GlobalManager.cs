/*
 * A scene-wide singleton that holds the managers, the player, the shared border constants, the
 * static rewind state, and the score with its growing multiplier. While reversing is set, gameTime
 * grows at twice real speed, so every object that subtracts gameTime from its own time runs
 * backwards. StartReversing and StopReversing pass the rewind on to the enemy manager and, once
 * spawned, the boss. The enemy manager calls StartBossBattle after its last wave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalManager : MonoBehaviour
{
    /// <summary>
    /// A second GlobalManager destroys itself in Awake, so instance stays the first one.
    /// </summary>
    [HideInInspector] public static GlobalManager instance;
    [HideInInspector] public Camera mainCam;
    [HideInInspector] public SoundManager soundManager;
    [HideInInspector] public EnemyManager enemyManager;
    [HideInInspector] public UIManager uiManager;
    public GameObject bossPrefab;
    public Boss spawnedBoss;
    [HideInInspector] public PlayerController player;
    public const float UPPER_BORDER = 6;
    public const float LOWER_BORDER = -5;
    public const float RIGHT_BORDER = 12;
    public const float LEFT_BORDER = -12;
    [HideInInspector] public static bool reversing;
    [HideInInspector] public static float gameTime;
    public int score;
    bool bossSpawned;
    float multiplier = 1;
    float multiplierAddition = .1f;
    float multiplierInterval = 5;

    void Awake()
    {
        // singleton
        if (instance == null){
            instance = this;
        } else {
            Destroy(gameObject);
            return;
        }
        // getting references
        mainCam = Camera.main;
        soundManager = GetComponentInChildren<SoundManager>();
        enemyManager = GetComponentInChildren<EnemyManager>();
        uiManager = GetComponentInChildren<UIManager>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        
    }
    void Start(){
        score = 0;
        // The multiplier starts at 0, but the coroutine adds .1 straight away. For the first 5
        // seconds, AddScore(100) therefore adds 10.
        multiplier = 0;
        UpdateScore();
        StartCoroutine(UpdateMultiplier());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape)){
            Application.Quit();
        }
        // Objects compute their time as Time.time − start − gameTime, so three seconds of rewind
        // moves them back three seconds.
        if(reversing)gameTime += 2 * Time.deltaTime;
    }
    public void UpdateScore(){
        SceneChanger.FinalScore = score;
        uiManager.SetScore(score);
    }
    public void AddScore(int points){
        // The cast truncates the scaled points toward zero.
        score += (int)(points * multiplier);
        UpdateScore();
    }
    public void MinusScore(int points){
        score -= points;
        UpdateScore();
    }
    public void StartReversing(){
        if(!reversing){
            reversing = true;
            // A rewind resets the multiplier to 1, after which it keeps growing by .1 every 5
            // seconds.
            multiplier = 1;
            enemyManager.EraseShots();
            soundManager.Play("start reverse");
            // The boss exists only after StartBossBattle, so it is reached only once bossSpawned
            // is set.
            if(bossSpawned)spawnedBoss.EraseShots();
        }
    }
    public void StopReversing(){
        if(reversing){
            reversing = false;
            enemyManager.ResumeShots();
            soundManager.Play("stop reverse");
            if(bossSpawned)spawnedBoss.Resume();
        }
    }
    IEnumerator UpdateMultiplier(){
        while(true){
            multiplier += multiplierAddition;
            yield return new WaitForSeconds(multiplierInterval);
        }
    }
    public void StartBossBattle(){
        spawnedBoss = Instantiate(bossPrefab).GetComponent<Boss>();
        bossSpawned = true;
    }
}
