/*
 * Shows power like the health bar: the "Power" line's second point moves to x equal to the
 * fraction, and the line's colour blends between two set colours.
 */
using UnityEngine;

public class PowerBarManager : MonoBehaviour
{
    private LineRenderer powerLine;

    public Color lowPower, highPower;
    private void Awake()
    {
        powerLine = GameObject.Find("Power").GetComponent<LineRenderer>();
    }
    public void SetPower(float scaledPower)
    {
        powerLine.SetPosition(1, new Vector3(scaledPower, 0f, 0f));
        // Fraction 0 gives lowPower, 1 gives highPower and 0.5 an even mix of both.
        powerLine.startColor = Color.Lerp(lowPower, highPower, scaledPower);
        powerLine.endColor = Color.Lerp(lowPower, highPower, scaledPower);

    }
}
