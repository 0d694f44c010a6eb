/*
 * Checks gameplay rules in two ways: pure helpers for text wrapping, flow strings and objective
 * counts are called directly, while scene tests drive a fresh scene with command lines through
 * Run. They then read the results from scene objects, the static LMC counters and the recorded
 * EnemyScript events.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths the gameplay rests on.
/// </summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void ResolveTextSizeWrapsAtWordsAndKeepsALongWordWhole()
    {
        // At width 8, "one two" fits in 7 characters, but adding " three" would make 13, so the
        // line breaks there.
        Assert.Equal("one two\nthree", Constants.ResolveTextSize("one two three", 8));
        // "extraordinary" is longer than the width of 5, yet it stays whole on its own line rather
        // than being split.
        Assert.Equal("a\nextraordinary\nb", Constants.ResolveTextSize("a extraordinary b", 5));
        Assert.Equal("", Constants.ResolveTextSize("", 5));
    }

    [Fact]
    public void AppendIfContainsAndLogAppendsOnlyWhenTheTextIsThere()
    {
        string flow = "Welcome";
        Constants.AppendIfContainsAndLog(ref flow, ":Begin", "Welcome");
        Assert.Equal("Welcome:Begin", flow);
        // ":Play" is not in "Welcome:Begin", so the string is left unchanged.
        Constants.AppendIfContainsAndLog(ref flow, ":Begin", ":Play");
        Assert.Equal("Welcome:Begin", flow);
    }

    [Fact]
    public void TheObjectiveIsTheSumOfTheLevelsEnemyCounts()
    {
        // 1 + 2 + 3 = 6; a LevelData with no counts set gives 0.
        Assert.Equal(6, LMC.calculateKp(new LevelData { enemyCount = new[] { 1, 2, 3 } }));
        Assert.Equal(0, LMC.calculateKp(new LevelData()));
    }

    [Fact]
    public void WithAPromotedWeaponTheFirstBeginOnlyFoldsThePromoPanel()
    {
        // These statics outlive the test, so the finally block resets them for the tests that
        // follow.
        Constants.discountedWeaponInfo = new Constants.WeaponInfo { id = 5 };
        Constants.shouldShowPromoWeapon = true;
        try
        {
            MouseLook m = scene.mouseLook;
            Run("wait 0.1");
            Assert.True(m.GunsSection[4].activeSelf);
            Assert.True(m.promoPanel.activeSelf);
            Assert.False(scene.hud.missionDetailDialog.activeSelf);
            // The first press only hides the promo panel and opens the mission details, and the
            // begin screen stays up; the second press closes it.
            Run("send OnBeginPressed");
            Assert.False(m.promoPanel.activeSelf);
            Assert.True(scene.hud.missionDetailDialog.activeSelf);
            Assert.True(m.beginScreen.activeSelf);
            Run("send OnBeginPressed");
            Assert.False(m.beginScreen.activeSelf);
        }
        finally
        {
            Constants.discountedWeaponInfo = null;
            Constants.shouldShowPromoWeapon = false;
        }
    }

    [Fact]
    public void DamageShortensTheHealthBarAndADeadEnemyTakesNoMore()
    {
        Run("mission pab", "spawn soldier 0 40 0 -40", "wait 0.1");
        // 25 damage leaves 75 health and returns false because the enemy survives, which gives a
        // bar scale of 0.75.
        Assert.False(Enemy(0).setDamage(25, Vector3.zero));
        Assert.Equal(0.75f, Enemy(0).healthBar.transform.localScale.x);
        Assert.True(Enemy(0).setDamage(100, Vector3.zero));
        Assert.Equal(0, LMC.totalEnemyUnitsInScene);
        // The dead enemy ignores this hit: its health stays at 75 − 100 = −25, and only one
        // "killed" event is recorded.
        Assert.False(Enemy(0).setDamage(50, Vector3.zero));
        Assert.Equal(-25f, Scene.Health(Enemy(0)));
        Assert.Equal(new[] { "killed" }, events);
        Assert.Equal(0, LMC.totalEnemyUnitsInScene);
    }

    [Fact]
    public void EnemiesStopFiringOnceThePlayerIsDead()
    {
        scene.player.health = 12;
        Run("spawn soldier 0 22", "wait 8");
        Assert.True(scene.player.isPlayerDead());
        // Health is recorded at death, and it must not drop during the next five seconds.
        float health = scene.player.health;
        Run("wait 5");
        Assert.Equal(health, scene.player.health);
    }

    [Fact]
    public void ADirectHitTurnsTheHitIndicatorTowardTheAttacker()
    {
        Run("spawn commando 20 20", "wait 1");
        Assert.Equal(90f, scene.player.health);
        // The commando stands at (20, 20), and the indicator's z angle is compared to one decimal
        // place.
        Assert.Equal(315f, scene.player.hitIndicator.localEulerAngles.z, 1);
    }

    [Fact]
    public void AShotDummyTipsOverAndAHeadHitShowsTheHeadShot()
    {
        Run("spawn dummy 0 20", "wait 0.1", "fire", "wait 0.5");
        Assert.Equal(270f, Object.FindObjectOfType<FiringRangeDummy>().transform.localEulerAngles.x, 1);
        Assert.True(scene.hud.headShotLabel.activeSelf);
    }
}
