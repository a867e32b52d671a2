/*
 * Forwards HUD updates to the health, power, score and boss-kill widgets it finds among its
 * children. The player calls it through the global manager, so each widget must be a child here,
 * or its forwarding call throws on a null field.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    private HealthBarManager healthBar;
    private PowerBarManager powerBar;
    private ScoreManager scoreText;
    private bossKillUiHandler bossKill;

    /// <summary>
    /// Lookups run in Awake so they finish before PlayerController.Start sets the first health and
    /// power values.
    /// </summary>
    private void Awake()
    {
        healthBar = GetComponentInChildren<HealthBarManager>();
        powerBar = GetComponentInChildren<PowerBarManager>();
        scoreText = GetComponentInChildren<ScoreManager>();
        bossKill = GetComponentInChildren<bossKillUiHandler>();
    }

    public void SetHealth(float scaledHealth)
    {
        healthBar.SetHealth(scaledHealth);
    }

    public void SetPower(float scaledPower)
    {
        powerBar.SetPower(scaledPower);
    }

    public void SetScore(int score)
    {
        scoreText.SetScore(score);
    }

    public void ShowBossKill()
    {
        bossKill.showImage();
    }

    public void HideBossKill()
    {
        bossKill.hideImage();
    }
}
