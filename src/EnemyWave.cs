using System;
using UnityEngine;

/// <summary>
/// Inspector data for one spawn group of count enemies, centred at mid and spread across x.
/// </summary>
[Serializable]
public struct EnemyWave
{
    public int count;
    public float mid; // middle x position of the spawn
    public float spread;  // how much to spread the enemies out
    public int type;
    public float duration;
}
