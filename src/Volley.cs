/*
 * Inspector-editable pair: which attack to run and how long it lasts.
 */
using System;
using UnityEngine;

[Serializable]
public struct Volley
{
    public int attackNumber;
    public float duration;
}
