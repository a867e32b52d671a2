using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the start's scenes with typed commands, as a player would.</summary>
public class GameTests
{
    /// <summary>Opens a scene as a fresh start would: nothing held, no rewound time carried over.</summary>
    static void Open(string scene)
    {
        foreach (var name in new[] { "Fire1", "Fire2", "Fire3", "space", "escape" }) Input.Set(name, false);
        (GlobalManager.gameTime, GlobalManager.reversing, Engine.quit) = (0, false, false);
        Host.Open(scene);
        Do("move 0 0", "wait 0.02");
    }

    static void Do(params string[] lines)
    {
        foreach (var line in lines) Host.Do(line);
    }

    static T[] All<T>() => Object.FindObjectsOfType<T>();
    static PlayerController Player => GlobalManager.instance.player;
    static Boss TheBoss => GlobalManager.instance.spawnedBoss;
    static string Score => All<ScoreManager>()[0].GetComponent<Text>().text;
    static LineRenderer Bar(string name) => GameObject.Find(name).GetComponent<LineRenderer>();
    static Enemy1 Enemy1At(float x) => All<Enemy1>().Single(e => e.startPos.x == x);

    [Fact]
    public void TitleButtonsChangeScenes()
    {
        Open("Start");
        Do("click Controls");
        Assert.Equal("Controls", Engine.scene);
        Do("click Title");
        Assert.Equal("Start", Engine.scene);
        Do("click Play");
        Assert.Equal("SampleScene", Engine.scene);
    }

    [Fact]
    public void AxesMoveThePlayerWhichStopsAtTheEdgeAndFocusSlowsIt()
    {
        Open("SampleScene");
        Do("move 1 1", "wait 2");
        Assert.Equal(new Vector2(6, 5), (Vector2)Player.transform.position);
        Do("move -1 0", "press Fire2", "wait 1");
        // The first frame still moves by the last Update's input; the other 49 go at 5 * 0.7.
        Assert.Equal(6 - 49 * 0.02f * 3.5f, Player.transform.position.x, 3);
    }

    [Fact]
    public void Fire1ShootsAtTheSetRateUntilReleasedAndABulletTakesHealthOffAnEnemy()
    {
        Open("SampleScene");
        Do("wait 2", "press Fire1", "wait 0.44");
        Assert.Equal(5, All<BulletHandler>().Length);
        Do("release Fire1", "wait 1");
        Assert.Empty(All<BulletHandler>());
        // Pressed again within one shot interval, only the new loop fires.
        Do("press Fire1", "wait 0.04", "release Fire1", "wait 0.02", "press Fire1", "wait 0.44");
        Assert.Equal(6, All<BulletHandler>().Length);
        Do("release Fire1", "wait 1");
        Do("move 1 0", "wait 0.4", "move 0 0", "press Fire1", "wait 0.12", "release Fire1", "wait 1");
        Assert.Equal(1, Enemy1At(2).health);
    }

    [Fact]
    public void WavesSpreadAcrossXFollowTheirPathsFireAndSwitchOffOutsideTheBorders()
    {
        Open("SampleScene");
        Assert.Equal(new[] { -2f, 2, 6 }, All<Enemy1>().Select(e => e.transform.position.x));
        Do("wait 3");
        Assert.All(All<Enemy1>(), e => Assert.Equal(e.CalculatePosition(), (Vector2)e.transform.position));
        Assert.NotEmpty(All<EnemyShotHandler>());
        Do("wait 9.5");
        Assert.All(All<Enemy1>(), e => Assert.False(e.GetComponent<SpriteRenderer>().enabled));
        Assert.All(All<Enemy2>(), e => Assert.Equal(e.CalculatePosition(), (Vector2)e.transform.position));
        Assert.All(All<Enemy2>(), e => Assert.NotEqual(e.startPos.x, e.transform.position.x));
        Assert.All(All<Enemy3>(), e => Assert.Equal(0, e.transform.position.y));
    }

    [Fact]
    public void KillingAnEnemyScoresItsPointsTimesTheMultiplierAndLeavesADeathEffect()
    {
        Open("SampleScene");
        Do("move 1 0", "wait 1.4", "press Fire1", "wait 1");
        // The multiplier starts at 0.1, so 100 points give 10.
        Assert.Equal("Score: 0000000010", Score);
        Assert.Contains(All<ExplosionHandler>(), e => e.gameObject.name == "death");
    }

    [Fact]
    public void AnEnemyShotLowersHealthAndItsBarAndOnlyHealthBelowZeroOpensDed()
    {
        Open("SampleScene");
        Do("move 1 0", "wait 0.4", "move 0 0", "wait 3.5");
        Assert.Equal(90, Player.health);
        Assert.Equal(0.9f, Bar("Health").GetPosition(1).x, 3);
        Player.TakeDamage(90);
        Do("wait 0.02");
        Assert.Equal("SampleScene", Engine.scene);
        Player.TakeDamage(1);
        Do("wait 0.02");
        Assert.Equal("Ded", Engine.scene);
    }

    [Fact]
    public void AShotPassingThroughTheGrazeBoxAddsScoreAndPowerButOneThatHitsDoesNot()
    {
        Open("SampleScene");
        Do("press Fire3", "wait 2.1", "release Fire3");
        Assert.Equal(0, Player.power);
        // Under the column of the enemy at x 2 its shot hits; beside it, that enemy's next shot and one from
        // the second wave pass through the graze box only.
        Do("move 1 0", "wait 0.4", "move 0 0", "wait 5.6");
        Assert.Equal(90, Player.health);
        Assert.Equal(0, Player.power);
        Assert.Equal("Score: 0000000000", Score);
        Do("move -1 0", "wait 0.08", "move 0 0", "wait 0.6");
        Assert.Equal(90, Player.health);
        Assert.Equal(20, Player.power);
        // The rewind set the multiplier to 1, and 0.1 has been added since.
        Assert.Equal("Score: 0000000220", Score);
    }

    [Fact]
    public void Fire3AtFullPowerErasesShotsDrainsPowerRewindsEnemiesAndRevivesTheKilled()
    {
        Open("SampleScene");
        Do("move 1 0", "wait 1.4", "press Fire1", "wait 1", "release Fire1", "move -1 0", "wait 0.2", "move 0 0");
        Assert.Equal(10, GlobalManager.instance.score);
        var other = Enemy1At(-2);
        var y = other.transform.position.y;
        Assert.NotEmpty(All<EnemyShotHandler>());
        Do("press Fire3", "wait 0.5");
        Assert.Empty(All<EnemyShotHandler>());
        Assert.Equal(76, Player.power, 3);
        Assert.True(other.transform.position.y > y);
        Do("wait 1.6");
        Assert.Equal(0, Player.power);
        Assert.False(GlobalManager.reversing);
        // The revived enemy comes back with 30% health, and its points are taken back unmultiplied.
        Assert.Equal(0.9f, Enemy1At(6).health, 3);
        Assert.Equal(-90, GlobalManager.instance.score);
        Do("release Fire3", "press Fire3", "wait 0.1");
        Assert.False(GlobalManager.reversing);
        Do("wait 1.5");
        Assert.NotEmpty(All<EnemyShotHandler>());
        // A wave spawned after the rewind starts its path at once; the first wave, off the bottom, comes back
        // in a second rewind and holds its fire until that rewind ends.
        Do("release Fire3", "wait 6.5");
        Assert.All(All<Enemy3>(), e => Assert.Equal(0, e.transform.position.y));
        Player.FillPower();
        Do("press Fire3", "wait 1.5");
        Assert.All(All<Enemy1>(), e => Assert.True(e.GetComponent<SpriteRenderer>().enabled));
        Assert.DoesNotContain(All<EnemyShotHandler>(), s => s.parent is Enemy1);
    }

    /// <summary>Plays to the end of the boss's first special attack, its health shot down to zero.</summary>
    static void PlayToTheBossKiller()
    {
        Open("SampleScene");
        Do("press Fire1", "wait 12.9");
        Assert.False(TheBoss);
        Do("wait 2");
        Assert.NotEmpty(All<BossShotHandler>());
        // A rewind spends the power, so the special attack's refill shows.
        Do("release Fire1", "press Fire3", "wait 2.1", "release Fire3", "press Fire1", "wait 4");
        Assert.True(Player.power < 100);
        Assert.False(Player.hasBossKiller);
        Do("wait 0.3");
    }

    [Fact]
    public void AfterTheLastWaveTheBossFiresAndItsSpecialRefillsPowerAndGivesTheKiller()
    {
        PlayToTheBossKiller();
        Assert.Equal(0, TheBoss.health);
        Assert.Equal(100, Player.power);
        Assert.True(Player.hasBossKiller);
        Assert.True(GameObject.Find("lethalEffect").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void RewindingWithTheKillerMakesTheBossVulnerableAndEachKillerTakesALifeUntilEnd()
    {
        PlayToTheBossKiller();
        TheBoss.TakeLifepoint();
        Assert.Equal(2, TheBoss.lifePoints);
        Do("release Fire1", "press Fire3", "wait 2.1", "release Fire3");
        Assert.Equal(Color.red, TheBoss.GetComponent<SpriteRenderer>().color);
        Do("press Fire1", "wait 0.6", "release Fire1");
        Assert.Equal(1, TheBoss.lifePoints);
        Do("press Fire1", "wait 11", "release Fire1");
        Assert.True(Player.hasBossKiller);
        Do("press Fire3", "wait 2.1", "release Fire3", "press Fire1", "wait 0.6");
        Assert.Equal("End", Engine.scene);
        Assert.Equal($"Final Score: {SceneChanger.FinalScore:D10}", All<Text>().Single().text);
        Assert.True(SceneChanger.FinalScore > 0);
    }

    [Fact]
    public void TheHudPadsTheScoreAndThePowerBarFollowsPower()
    {
        Open("SampleScene");
        Assert.Equal("Score: 0000000000", Score);
        Do("press Fire3", "wait 1.02");
        Assert.Equal(50, Player.power, 3);
        Assert.Equal(0.5f, Bar("Power").GetPosition(1).x, 3);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Bar("Power").startColor);
    }

    [Fact]
    public void TheBossKillerIndicatorShowsWhileTheKillerIsHeldAndClearsWhenItIsFired()
    {
        Open("SampleScene");
        var indicator = All<bossKillUiHandler>().Single();
        Assert.Equal(Color.clear, indicator.GetComponent<Image>().color);
        Player.EnableLethal();
        Assert.Equal(indicator.imageColor, indicator.GetComponent<Image>().color);
        Player.killRewound = true;
        Do("press Fire1", "wait 0.02");
        Assert.Single(All<BossKillerHandler>());
        Assert.Equal(Color.clear, indicator.GetComponent<Image>().color);
    }

    [Fact]
    public void SoundsPlayAndStopByNameAndSpacePlaysTheBeep()
    {
        Open("SampleScene");
        var beep = SoundManager.instance.sounds.Single(s => s.name == "beep").source;
        Assert.False(beep.isPlaying);
        Do("press space", "wait 0.02");
        Assert.True(beep.isPlaying);
        Assert.Same(beep, SoundManager.instance.Stop("beep").source);
        Assert.False(beep.isPlaying);
        Assert.True(SoundManager.instance.Play("power up").source.isPlaying);
        Assert.Null(SoundManager.instance.Play("no such sound"));
    }

    [Fact]
    public void EscapeQuitsTheGame()
    {
        Open("SampleScene");
        Do("press escape", "wait 0.1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EffectsRemoveThemselvesAfterTheirTime()
    {
        Open("SampleScene");
        Object.Instantiate(Player.bullet.GetComponent<BulletHandler>().hitEffect);
        Player.FillPower();
        Do("wait 0.4");
        Assert.Single(All<absorbHandler>());
        Do("wait 0.04");
        Assert.Empty(All<absorbHandler>());
        Assert.Single(All<ExplosionHandler>());
        Do("wait 0.08");
        Assert.Empty(All<ExplosionHandler>());
    }
}
