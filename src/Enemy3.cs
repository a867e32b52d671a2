/*
 * Descends until it reaches y = 0 and then holds there, firing a ring of 12 shots every
 * 1/shotsPerSecond seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy3 : EnemyTemplate
{
    public override Vector2 CalculatePosition()
    {
        float x = startPos.x;
        float y;
        if(startPos.y - speed * enemyTime > 0){
            y = startPos.y - speed * enemyTime;
        } else {
            y = 0;
        }
        return new Vector2(x,y);
    }
    public override IEnumerator Fire()
    {
        while(true){
            // The maths is integer: the start is 360/12/2 = 15 and the step is 30, so the angles
            // are 15, 45 … 345. That makes twelve shots, offset half a step from the axes.
            for (int ang = 360/12/2; ang < 360 + 360/12/2; ang += 360/12){
                EnemyShotHandler esh = SpawnShot();
                esh.rb.velocity = shotSpeed * new Vector2(Mathf.Cos(ang * Mathf.Deg2Rad),Mathf.Sin(ang*Mathf.Deg2Rad));
                esh.rb.SetRotation(ang);
            }
            yield return new WaitForSeconds(1/shotsPerSecond);
        }
    }
}
