/*
 * Drives the game's scripts through SceneTest's Run, which takes text commands such as pref,
 * spawn, wait, drag, fire, send and behave, and then checks scene objects, the static fields of
 * Constants and LMC, and the events list the run recorded. Enemy(i) is taken in spawn order, which
 * the casts after spawning a copter first or a tank fourth depend on. Static values a test relies
 * on are either set before Run, like Constants.Level_Message and LMC.currentLevelData, or read
 * first and compared by difference afterwards, like Constants.HeadShots and the kill counts,
 * because static fields keep their values from one test to the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the scripts do, run from the host's commands.
/// </summary>
public class GameplayTests : SceneTest
{
    [Fact]
    public void MissionStartShowsTheSelectedGunAndBeginOpensTheHud()
    {
        Constants.Level_Message = "Take out the boss before he reaches the border crossing";
        Run("pref SelectedGun 3", "pref AirGunCapacity2 7", "spawn boss 0 40", "wait 0.1");
        MouseLook m = scene.mouseLook;
        // SelectedGun counts from 1 and GunsSection from 0, so gun 3 is expected at index 2, and
        // its capacity pref uses the same zero-based index, AirGunCapacity2.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 24).Where(i => m.GunsSection[i].activeSelf));
        Assert.Equal("/7", m.gunCapacity.text);
        Assert.Equal("7", m.gunBullets.text);
        Assert.Equal("1", m.beginScreenObjective.text);
        Assert.Equal("Take out the boss before he\nreaches the border crossing", m.d2txt.text);
        Run("send OnBeginPressed");
        Assert.False(m.beginScreen.activeSelf);
        Assert.True(scene.hud.hudItems.activeSelf);
        Assert.Equal("1", scene.hud.targetsText.text);
    }

    [Fact]
    public void AMissionStartsAndItsEnemiesDieWithoutLevelData()
    {
        LMC.currentLevelData = null;
        Run("pref GamePlayTutorial 1", "spawn soldier 0 30", "wait 0.1", "fire");
        // No capacity pref is set here, so 4 left after one shot means the gun starts with five.
        Assert.Equal("4", scene.mouseLook.gunBullets.text);
        Assert.False(Enemy(0).IsAlive);
        Assert.Equal(new[] { "killed" }, events);
    }

    [Fact]
    public void DragTurnsTheCameraOrTheZoomSlider()
    {
        Run("wait 0.1", "drag 100 -40");
        // The two expectations amount to 0.025 degrees per dragged pixel with the vertical sign
        // reversed: 100 x 0.025 = 2.5 of yaw and -40 x -0.025 = 1 of pitch.
        Assert.Equal(2.5f, scene.mouseLook.transform.localEulerAngles.y, 3);
        Assert.Equal(1f, scene.mouseLook.transform.localEulerAngles.x, 3);
        Run("slider", "drag 0 1800");
        // The unchanged yaw of 2.5 shows that the 1800-pixel drag turned the slider, by 30
        // degrees, and not the camera; those 30 degrees pair with a zoom level of one third.
        Assert.Equal(2.5f, scene.mouseLook.transform.localEulerAngles.y, 3);
        Assert.Equal(30f, scene.mouseLook.scopeSlider.transform.localEulerAngles.z, 2);
        Assert.Equal(1 / 3f, scene.mouseLook.zoomLevel, 3);
    }

    [Fact]
    public void ABodyShotDoesTheGunsDamageAndAHeadShotKills()
    {
        int headShots = Constants.HeadShots;
        // At the drag test's rate, -46 pixels tilt the camera 46 x 0.025 = 1.15 degrees onto the
        // soldier's body, and the later +46 brings the aim back to where the head shot is
        // expected. Enemy(1) is the soldier, spawned second.
        Run("pref GamePlayTutorial 1", "spawn boss 30 60", "spawn soldier 0 30", "wait 0.1", "drag 0 -46", "fire");
        Assert.Equal(50, Scene.Health(Enemy(1)));
        Assert.Equal(headShots, Constants.HeadShots);
        Assert.Equal("4", scene.mouseLook.gunBullets.text);
        Run("wait 1", "drag 0 46", "fire");
        Assert.Equal(headShots + 1, Constants.HeadShots);
        Assert.True(scene.hud.headShotLabel.activeSelf);
        Assert.False(Enemy(1).IsAlive);
        Assert.Equal(new[] { "killed" }, events);
        // The boss is still alive, so one target remains.
        Assert.Equal(1, LMC.g_enemyUnitsRemaining);
    }

    [Fact]
    public void AHeldKeyFiresAtTheGunsRateAndTheShotAfterTheLastReloads()
    {
        // With three rounds and fire held for 3.5 seconds, the expected count of 3 shows the held
        // key stops at the empty magazine, and the zoom that was on before firing is off during
        // the reload.
        Run("pref AirGunCapacity0 3", "wait 0.1", "send ToggleZoom", "wait 0.5", "fire 3.5");
        Assert.Equal(3, Constants.Bullet_Fired);
        Assert.False(scene.mouseLook.isZoomed);
        // After 2.5 more seconds the reload is expected to be over: the counter back at 0, three
        // rounds shown and the scope on again.
        Run("wait 2.5");
        Assert.Equal(0, Constants.Bullet_Fired);
        Assert.Equal("3", scene.mouseLook.gunBullets.text);
        Assert.True(scene.mouseLook.isZoomed);
    }

    [Fact]
    public void ZoomTogglesTheScopeView()
    {
        MouseLook m = scene.mouseLook;
        Run("wait 0.1", "send ToggleZoom", "wait 1");
        Assert.True(m.isZoomed);
        Assert.True(scene.hud.zoomScope.activeSelf);
        Assert.False(scene.hud.aim.activeSelf);
        Assert.False(m.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
        Assert.InRange(m.camera.fieldOfView, 13f, 30f);
        Run("send ToggleZoom");
        Assert.False(m.isZoomed);
        Assert.Equal(60f, m.camera.fieldOfView);
        Assert.True(scene.hud.aim.activeSelf);
        Assert.True(m.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
    }

    [Fact]
    public void KillingTheLastTargetPlaysTheKillShotThenTheDeath()
    {
        // AirGunDamage0 at 200 makes the single shot kill the only target, which is what starts
        // the kill shot.
        Run("pref GamePlayTutorial 1", "pref AirGunDamage0 200", "spawn boss 0 20", "wait 0.1", "fire");
        Assert.False(Enemy(0).IsAlive);
        // Right after the kill the scene runs below a tenth of normal speed with the kill-shot
        // bullet shown and the death state held back; 12 seconds later come the death, the
        // complete sound and a timeScale of 1.
        Assert.True(Time.timeScale < 0.1f);
        Assert.True(scene.mouseLook.killShotBullet.activeSelf);
        Assert.NotEqual("DEATH", State(Enemy(0)));
        Run("wait 12");
        Assert.Equal("DEATH", State(Enemy(0)));
        Assert.True(scene.sounds.sounds[(int)SoundManager.Sound.COMPLETE].isPlaying);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, LMC.g_enemyUnitsRemaining);
    }

    [Fact]
    public void SlowMotionDrainsTheBreatherBarThenRefillsIt()
    {
        Run("wait 0.1");
        // The button is hidden first so that its return at the end can only come from the refilled
        // bar.
        scene.hud.sloMoButton.SetActive(false);
        Run("send StartSloMo", "wait 1");
        Assert.Equal(0.1f, Time.timeScale);
        // One second of slow motion is expected to leave the bar between 0.85 and 0.95, about a
        // tenth drained, so 10.5 seconds in all empty it and end slow motion; the next 10.5
        // seconds refill it to 1.
        Assert.InRange(scene.hud.BreatherBar.localScale.x, 0.85f, 0.95f);
        Run("wait 9.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(scene.hud.sloMoButton.activeSelf);
        Run("wait 10.5");
        Assert.Equal(1f, scene.hud.BreatherBar.localScale.x);
        Assert.True(scene.hud.sloMoButton.activeSelf);
    }

    [Fact]
    public void TutorialHintsFollowTheAimBeginZoomAndShot()
    {
        Sniper3DGameplayTutorialManager t = scene.tutorial;
        Run("spawn tutorial 0 15", "wait 0.2");
        Assert.True(t.zoomButtonHint.activeSelf);
        Run("send OnBeginPressed");
        Assert.True(t.dragHint.activeSelf);
        Assert.False(t.zoomButtonHint.activeSelf);
        Run("send ToggleZoom");
        Assert.True(t.zoomScopeHint.activeSelf);
        Run("wait 1", "fire");
        Assert.False(t.dragHint.activeSelf || t.zoomButtonHint.activeSelf || t.zoomScopeHint.activeSelf || t.eliminationHint.activeSelf);
    }

    [Fact]
    public void AimingAtACivilianShowsTheWarning()
    {
        Run("pref GamePlayTutorial 1", "spawn civilian 0 15", "wait 0.2");
        Assert.True(scene.hud.civilianWarning.activeSelf);
        // At the drag rate above, 400 pixels turn the camera 400 x 0.025 = 10 degrees of yaw,
        // enough to move the aim off the civilian 15 ahead.
        Run("drag 400 0", "wait 0.2");
        Assert.False(scene.hud.civilianWarning.activeSelf);
    }

    [Fact]
    public void GunControlsGateFiringAndSwitchGunsSoundsAndAnimations()
    {
        MouseLook m = scene.mouseLook;
        Run("wait 0.1", "send disableFireControl", "fire");
        Assert.Equal(0, Constants.Bullet_Fired);
        Run("send enableFireControl", "fire");
        Assert.Equal(1, Constants.Bullet_Fired);
        // The sound is started by hand so the test can see the messages stop it; setSound 2 is
        // expected to leave gunSounds[3] playing.
        m.gunSounds[2].Play();
        Run("send setSound 2", "send SlowThenStopGuns");
        Assert.False(m.gunSounds[2].isPlaying);
        Assert.True(m.gunSounds[3].isPlaying);
        // Gun 10 is index 9 and gets one round, so the first shot empties it and shows Reload;
        // after 2.5 seconds the next shot ends in Stop.
        Run("pref SelectedGun 10", "pref AirGunCapacity9 1", "send updateGunAndRate", "wait 1");
        Assert.True(m.GunsSection[9].activeSelf);
        Assert.False(m.GunsSection[0].activeSelf);
        Run("send resetRotations", "fire");
        Assert.Equal("Reload", State(m.SGAnimation[1]));
        Run("wait 2.5", "fire");
        Assert.Equal("Stop", State(m.SGAnimation[1]));
    }

    [Fact]
    public void InStandAndDeliverEnemiesCloseInTurnToThePlayerAndFire()
    {
        Run("spawn soldier 0 40", "spawn commando 10 35", "spawn copter -10 50", "spawn tank 0 -34", "wait 6");
        // The soldier starts 40 away and after six seconds is expected between 20 and 29.5 from
        // the player at the origin.
        Assert.InRange(Vector3.Distance(Enemy(0).transform.position, Vector3.zero), 20f, 29.5f);
        Assert.Equal("FIRE", State(Enemy(0)));
        Assert.Equal("FIRE", State(Enemy(1)));
        Assert.True(scene.player.health < 100);
        EnemyTankScript tank = (EnemyTankScript)Enemy(3);
        // The tank sits at z -34, behind the player, so a turret turned toward the player faces
        // +z, hence forward.z above 0.99.
        Assert.True(tank.tankTop.transform.forward.z > 0.99f);
        Vector3 copter = Enemy(2).transform.position;
        Run("wait 1");
        float orbit = Vector3.Distance(Enemy(2).transform.position, copter);
        Assert.InRange(orbit, 1f, 10f);
        // The copter moves 1 to 10 units in a second while its distance from the origin stays
        // equal to one decimal place, so it circles the player.
        Assert.Equal(Vector3.Distance(copter, Vector3.zero), Vector3.Distance(Enemy(2).transform.position, Vector3.zero), 1);
    }

    [Fact]
    public void InPointAtoBAnEnemyHeadsForItsExitAndIsCountedOutOnce()
    {
        Run("mission pab", "spawn soldier 0 30 20 30", "spawn tank 40 30 44 30", "wait 4");
        Assert.Equal(new[] { "exit", "exit" }, events);
        Assert.False(Enemy(1).gameObject.activeSelf);
        Assert.False(Enemy(0).gameObject.activeSelf);
        Assert.InRange(Enemy(0).transform.position.x, 14f, 16f);
        Assert.Equal(0, LMC.totalEnemyUnitsInScene);
        // The second wait checks that neither exit is reported or counted again and that the
        // player was never hit.
        Run("wait 2");
        Assert.Equal(new[] { "exit", "exit" }, events);
        Assert.Equal(0, LMC.totalEnemyUnitsInScene);
        Assert.Equal(100f, scene.player.health);
    }

    [Fact]
    public void ACopterDiesSpinningAndFallingWithSoundAndParticlesAtTwoSeconds()
    {
        int copters = Constants.kill_count_copter;
        Run("spawn copter 0 80", "spawn tank 40 80", "wait 0.1");
        EnemyCopterScript copter = (EnemyCopterScript)Enemy(0);
        // 300 damage kills the copter at once, so setDamage is expected to return true; the tank
        // leaves one target remaining.
        Assert.True(copter.setDamage(300, Vector3.zero));
        Assert.Equal(new[] { "killed" }, events);
        Assert.Equal(1, LMC.g_enemyUnitsRemaining);
        Assert.True(EnemyScript.StopAllCars);
        Assert.Equal(Color.grey, copter.renderer.material.color);
        Assert.Equal(copters + 1, Constants.kill_count_copter);
        Run("wait 1.9");
        // At 1.9 seconds after the kill there are no particles or crash audio; at 2.1 both run
        // with the death sound, and by 3.1 seconds the copter is expected at y -10.
        Assert.False(copter.particles.emit || copter.crashAudio.isPlaying);
        Run("wait 0.2");
        Assert.True(copter.particles.emit && copter.crashAudio.isPlaying && copter.deathSound.isPlaying);
        Run("wait 1");
        Assert.Equal(-10f, copter.transform.position.y);
    }

    [Fact]
    public void ABossKilledWithTargetsLeftFallsAsARagdollPushedAlongTheAim()
    {
        int soldiers = Constants.kill_count_soldier;
        // The tank keeps a target left after the boss dies, which keeps this death off the
        // last-target kill shot tested above.
        Run("pref GamePlayTutorial 1", "pref AirGunDamage0 100", "spawn boss 0 20", "spawn tank 40 80", "wait 0.1");
        EnemySoldierScript boss = (EnemySoldierScript)Enemy(0);
        Transform neck = boss.OriginalModel.transform.FindChild("Neck");
        // The neck is posed at 80 degrees before the shot, and the ragdoll's Neck must face the
        // same way, so the ragdoll is expected to take the model's pose.
        neck.localRotation = Quaternion.Euler(80, 0, 0);
        Vector3 pose = neck.forward;
        Run("fire");
        Assert.Equal(pose, boss.transform.FindChild("Ragdoll(Clone)").FindChild("Neck").forward);
        Assert.False(boss.IsAlive);
        Assert.False(boss.OriginalModel.activeSelf);
        // The boss stands at +z from the player, so a push along the aim gives at least one bone a
        // positive z velocity.
        Assert.Contains(boss.transform.FindChild("Ragdoll(Clone)").GetComponentsInChildren<Rigidbody>(), bone => bone.velocity.z > 0);
        Assert.Equal("DEATH", State(boss));
        Assert.Equal(soldiers + 1, Constants.kill_count_soldier);
    }

    [Fact]
    public void ACivilianShotFromAfarShowsTheDistanceShotAndTellsIfHeWasACop()
    {
        Constants.IsKilledByPlayer = false;
        Run("pref GamePlayTutorial 1", "spawn cop 0 50", "wait 0.1", "fire");
        Assert.False(Enemy(0).IsAlive);
        Assert.True(Constants.IsKilledByPlayer);
        Assert.True(scene.hud.distanceShotLabel.activeSelf);
        Assert.Equal(new[] { "civilian cop" }, events);
    }

    [Fact]
    public void AnEnemyChasesAndKillsAnotherThenReportsTheTargetReached()
    {
        // behave 0 1 gives enemy 0 enemy 1 as its target; eight seconds later the civilian is dead
        // and the soldier has reported reaching its target.
        Run("spawn soldier 10 40", "spawn civilian -10 40", "behave 0 1", "wait 8");
        Assert.False(Enemy(1).IsAlive);
        Assert.True(Enemy(0).IsAlive);
        Assert.Contains("reached", events);
    }

    [Fact]
    public void WithoutATargetAnEnemyWandersToItsWaypoints()
    {
        Run("spawn soldier 0 60", "behave 0");
        bool reached = false;
        // Up to 20 half-second waits, ten seconds in all, for the soldier to come within 4 units
        // of any of its waypoints.
        for (int i = 0; i < 20 && !reached; i++)
        {
            Run("wait 0.5");
            reached = Enemy(0).Targets.Any(w => Vector3.Distance(w.position, Enemy(0).transform.position) <= 4);
        }
        Assert.True(reached);
    }

    [Fact]
    public void AStaticEnemyWaitsForItsTargetToComeNear()
    {
        Run("spawn civilian 0 20", "spawn soldier 0 40", "static 0 1", "behave 1 0", "wait 0.6");
        Assert.Empty(events);
        Run("wait 5");
        Assert.False(Enemy(1).IsAlive);
        Assert.Equal(new[] { "killed", "reached" }, events);
        Enemy(0).OnStaticTargetReachedLocal();
        // Calling the callback directly records another "reached", so it reports on each call.
        Assert.Equal(2, events.Count(e => e == "reached"));
    }

    [Fact]
    public void AnEnemyDiesAfterTheGivenTime()
    {
        Run("spawn soldier 0 40", "dieafter 0 1", "wait 0.9");
        Assert.True(Enemy(0).IsAlive);
        Run("wait 0.2");
        Assert.False(Enemy(0).IsAlive);
    }

    [Fact]
    public void EnemiesRunOrWalkByHowFarTheyMovedAndSoldiersStep()
    {
        Run("spawn soldier 0 60", "spawn civilian 10 60", "behave 0", "behave 1", "wait 1");
        Assert.Equal("RUNNING", State(Enemy(0)));
        Assert.Equal("WALKING", State(Enemy(1)));
        EnemySoldierScript soldier = (EnemySoldierScript)Enemy(0);
        soldier.playStepSound();
        Assert.True(soldier.stepsSound.isPlaying);
    }

    [Fact]
    public void TheCheckpointShowsTheSelectedGunAndHidesItAgain()
    {
        CheckPointGuns c = scene.checkPoint;
        Run("pref SelectedGun 4", "checkpoint");
        Assert.Equal(new[] { false, false, false, true, false }, new[] { c.Gun1, c.Gun2, c.Gun3, c.Gun4, c.Gun5 }.Select(g => g.activeSelf));
        Run("hidegun");
        Assert.False(c.Gun4.activeSelf);
        // Setting 2 then 7 leaves Gun2 shown, so a selection past the five Gun fields changes
        // nothing.
        Run("pref SelectedGun 2", "checkpoint", "pref SelectedGun 7", "checkpoint");
        Assert.Equal(new[] { false, true, false, false, false }, new[] { c.Gun1, c.Gun2, c.Gun3, c.Gun4, c.Gun5 }.Select(g => g.activeSelf));
    }
}
