/*
 * An enemy that moves straight down from startPos, with its position computed from enemyTime so
 * that a rewind moves it back up. It fires one downward shot every 1/shotsPerSecond seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy1 : EnemyTemplate
{
    public override Vector2 CalculatePosition()
    {
        float x = startPos.x;
        float y = startPos.y - speed * enemyTime;
        return new Vector2(x,y);
    }
    public override IEnumerator Fire()
    {
        while(true){
            EnemyShotHandler esh = SpawnShot();
            esh.transform.rotation = Quaternion.Euler(new Vector3(0,0,-90));
            esh.rb.velocity = new Vector2(0, -shotSpeed);
            yield return new WaitForSeconds(1/shotsPerSecond);
        }
    }
}
