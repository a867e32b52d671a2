/*
 * Descends like a straight-falling enemy while swaying sideways along a sine wave, and fires
 * single shots straight down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy2 : EnemyTemplate
{
    public float reach;
    public float straifeSpeed;
    public override Vector2 CalculatePosition()
    {
        // The period is 2π/straifeSpeed: with straifeSpeed π and reach 2, x swings within
        // startPos.x ± 2 once every 2 seconds of enemyTime.
        float x = startPos.x + reach * Mathf.Sin(straifeSpeed * enemyTime);
        float y = startPos.y - speed * enemyTime;
        return new Vector2(x,y);
    }
    public override IEnumerator Fire(){
        while(true){
            EnemyShotHandler esh = SpawnShot();
            esh.transform.rotation = Quaternion.Euler(new Vector3(0,0,-90));
            esh.rb.velocity = new Vector2(0, -shotSpeed);
            yield return new WaitForSeconds(1/shotsPerSecond);
        }
    }
}
