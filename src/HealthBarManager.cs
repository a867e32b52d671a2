/*
 * Shows health by moving the second point of the "Health" object's line to x equal to the given
 * fraction, so 0.5 draws a half-length bar.
 */
using UnityEngine;

public class HealthBarManager : MonoBehaviour
{
    private LineRenderer healthLine;
        
    private void Awake()
    {
        healthLine = GameObject.Find("Health").GetComponent<LineRenderer>();
    }

    public void SetHealth(float scaledHealth)
    {
        healthLine.SetPosition(1, new Vector3(scaledHealth, 0f, 0f));
    }
}
