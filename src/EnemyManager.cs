/*
 * Spawns enemy waves in order, spreads each wave evenly across its spread around mid at spawnY,
 * and waits wave.duration between waves before starting the boss battle. It keeps the spawned
 * enemy scripts in a list, so a rewind can erase their shots and a resume can restart their
 * firing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public EnemyWave[] waves = new EnemyWave[0];
    public GameObject[] enemyTypes;
    List<EnemyTemplate> enemies;
    const float spawnY = 8;
    void Awake()
    {
        enemies = new List<EnemyTemplate>();
    }
    void Start()
    {
        StartCoroutine(SpawnEnemies());
    }
    
    public void RemoveEnemy(EnemyTemplate enemy){
        enemies.Remove(enemy);
    }
    public void EraseShots(){
        foreach (EnemyTemplate enemy in enemies){
            enemy.EraseShots();
        }
    }
    public void ResumeShots(){
        foreach(EnemyTemplate enemy in enemies){
            enemy.StartShots();
        }
    }

    IEnumerator SpawnEnemies(){
        foreach (EnemyWave wave in waves){
            float l = wave.mid - wave.spread/2;
            // With spread 4 and count 5, the enemies are 1 apart, from mid−2 to mid+2. With count
            // 1, the loop runs once and the single enemy sits at mid − spread/2.
            float spawnerDistance = wave.spread/(wave.count-1);
            float sx = l;
            for (int i = 0; i < wave.count; i++, sx += spawnerDistance){
                GameObject enemyObject = Instantiate(enemyTypes[wave.type]);
                EnemyTemplate enemyScript = enemyObject.GetComponent<EnemyTemplate>();
                if (enemyObject == null){
                    Debug.LogWarning("Enemy type not found");
                    continue;
                }
                
                if (enemyScript == null){
                    Debug.LogWarning("Enemy script not found");
                    continue;
                }
                enemies.Add(enemyScript);
                enemyObject.tag = "Enemy";
                // spawnY is 8, which is above UPPER_BORDER (6), so each new enemy deactivates on
                // its first Update and only reactivates, and starts firing, once its path goes
                // below 6.
                enemyScript.startPos = new Vector2(sx, spawnY);
                // Placing the enemy now keeps it from appearing at the prefab's position for a
                // frame.
                enemyObject.transform.position = enemyScript.CalculatePosition();
            }
            yield return new WaitForSeconds(wave.duration);
        }
        // Runs after the last wave's duration has passed.
        GlobalManager.instance.StartBossBattle();
    }
    
}
