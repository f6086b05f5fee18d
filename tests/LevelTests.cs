/*
 * Plays the Level scene through scripted input. Load seeds player prefs and starts a scene, and
 * Play runs commands such as click, enter, set, wait, hold and key; both return the log lines
 * produced. Assertions read +Name as shown, -Name as hidden and x Name as removed, and they check
 * component state through Get and GameObject.Find.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CoverShooter;
using Xunit;
using static Game;

public class LevelTests
{
    [Fact]
    public void Start_TutorialNotDone_DropsTheThirdWeapon_AndBriefsAtCheckpointZero()
    {
        // With no Tutorial key stored, the tutorial counts as not done: the pistol, holster and
        // bar are hidden, the crosshair is off and the briefing shows.
        var lines = Load("Level");
        Assert.Equal(2, Get<CharacterMotor>("Player").Weapons.Length);
        Assert.Equal(2, Get<PlayerAmmo>("Player").weaponBars.Length);
        Shows(lines, "-Pistol", "-PistolHolster", "-PistolBar", "play MenuMusic: intro", "+Brief");
        Assert.False(Get<ThirdPersonCamera>("Camera").IsCrosshairEnabled);
        // A stored Tutorial of 0 counts as done and keeps all three weapons.
        Load("Level", ("Tutorial", 0));
        Assert.Equal(3, Get<CharacterMotor>("Player").Weapons.Length);
        Assert.NotNull(GameObject.Find("Pistol"));
    }

    [Theory]
    [InlineData(5, "number4")]
    [InlineData(12, "number5")]
    public void Start_AtALaterCheckpoint_LoopsItsTrack(int savePoint, string track)
    {
        // Checkpoints 5 and 12 skip the briefing and loop number4 and number5 respectively.
        var lines = Load("Level", ("SavePoint", savePoint));
        Assert.Contains("play GameMusic: " + track, lines);
        Assert.DoesNotContain("+Brief", lines);
        Assert.True(Get<AudioSource>("GameMusic").loop);
    }

    [Fact]
    public void Ammo_FromPrefs_ShowsTheEquippedBar_CyclesAndSaves()
    {
        // Rifle 40 becomes the rifle's Ammo and Health 80 the player's health; the missing
        // SniperBar means the rifle starts equipped.
        Load("Level", ("Rifle", 40), ("Health", 80f));
        var motor = Get<CharacterMotor>("Player");
        Assert.Equal(40, Get<Gun>("Rifle").Ammo);
        Assert.Equal(80f, Get<CharacterHealth>("Player").Health);
        Assert.Null(GameObject.Find("SniperBar"));
        // Clicking the shown bar swaps weapons: the other bar appears and the sniper is equipped.
        Assert.Equal(new[] { "+SniperBar", "-RifleBar" }, Play("click Player ChangeWeapon RifleBar"));
        Assert.Same(Get<Gun>("Sniper"), motor.Gun);
        Assert.Equal(new[] { "+RifleBar", "-SniperBar" }, Play("click Player ChangeWeapon SniperBar"));
        // SaveAmmo stores clip plus Ammo, 30 + 40 = 70; ResetAmmo then writes back 90.
        Play("set Rifle Clip 30", "click Player SaveAmmo");
        Assert.Equal(70, PlayerPrefs.GetInt("Rifle"));
        Play("click Player ResetAmmo");
        Assert.Equal(90, PlayerPrefs.GetInt("Rifle"));
        // The Tutorial scene ignores the stored Health of 80 and starts the player at 150.
        Load("Tutorial", ("Health", 80f));
        Assert.Equal(150f, Get<CharacterHealth>("Player").Health);
    }

    [Fact]
    public void Checkpoint_SavesOnlyHigherOnes_FiresEvents_AndSpawnsThere()
    {
        Load("Level", ("Health", 80f));
        // Checkpoint 1 fires its event and saves SavePoint 1 and the rifle ammo; checkpoint 0
        // still fires its event but leaves SavePoint at 1.
        Assert.Contains("analytics: sector_1_reached", Play("enter Save1 Player"));
        Assert.Equal(1, PlayerPrefs.GetInt("SavePoint"));
        Assert.Equal(90, PlayerPrefs.GetInt("Rifle"));
        Assert.Contains("analytics: start_game", Play("enter Save0 Player"));
        Assert.Equal(1, PlayerPrefs.GetInt("SavePoint"));
        Play("load Level");
        Assert.Equal("(105, 0, 2)", GameObject.Find("Player").transform.position.ToString());
        Load("Level");
        // A collider parented under the player counts as the player and triggers the same save.
        new GameObject("Foot").AddComponent<Collider>().transform.SetParent(GameObject.Find("Player").transform);
        Play("enter Save1 Foot");
        Assert.Equal(1, PlayerPrefs.GetInt("SavePoint"));
        Assert.Equal(90, PlayerPrefs.GetInt("Rifle"));
    }

    [Fact]
    public void Checkpoint_WithoutSpawnPoint_UsesItsOwnPoseAndYaw()
    {
        // Checkpoint 5 has no spawn point, so the player takes the checkpoint's own position and
        // rotation, while the input's initial angle keeps only the yaw.
        Load("Level", ("SavePoint", 5));
        var player = GameObject.Find("Player").transform;
        Assert.Equal("(500, 0, 0)", player.position.ToString());
        Assert.Equal("(20, 90, 0)", player.rotation.ToString());
        Assert.Equal("(0, 90, 0)", Get<ThirdPersonInput>("Player").initAngle.ToString());
    }

    [Fact]
    public void EnableObject_ShowsOnce_AndNotBehindTheSavedCheckpoint()
    {
        Load("Level");
        // Enemies1 shows only on the first entry, and not at all once a later checkpoint, here 5,
        // is saved.
        Assert.Contains("+Enemies1", Play("enter Save1 Player"));
        Assert.DoesNotContain("+Enemies1", Play("click Enemies1 SetActive false", "enter Save1 Player"));
        Load("Level", ("SavePoint", 5));
        Assert.DoesNotContain("+Enemies1", Play("enter Save1 Player"));
    }

    [Fact]
    public void Pickups_HealToTheMaximum_AddAmmoByGunName_AndGrenades()
    {
        // The medkit heals from 120 only up to the 150 maximum; each of the four pickups plays the
        // pickup sound.
        Load("Level", ("Health", 120f));
        var lines = Play("enter Medkit Player", "enter RifleAmmo Player", "enter SniperAmmo Player", "enter Grenades Player");
        Assert.Equal(150f, Get<CharacterHealth>("Player").Health);
        Assert.Equal(120, Get<Gun>("Rifle").Ammo);
        Assert.Equal(10, Get<Gun>("Sniper").Ammo);
        Assert.Equal(7, Get<CharacterMotor>("Player").Grenade.Ammo);
        Assert.Equal(4, lines.Count(line => line == "play pickup"));
        Assert.Contains("x Medkit", lines);
    }

    [Fact]
    public void Pickups_MedkitStaysAtFullHealth_AmmoStaysWithoutItsGun()
    {
        // At full health the medkit does nothing; with only the first weapon left, sniper ammo
        // finds no matching gun and stays in the scene.
        Load("Level", ("Health", 150f));
        Assert.Empty(Play("enter Medkit Player"));
        var motor = Get<CharacterMotor>("Player");
        motor.Weapons = motor.Weapons.Take(1).ToArray();
        Assert.Empty(Play("enter SniperAmmo Player"));
        Assert.NotNull(GameObject.Find("SniperAmmo"));
    }

    [Fact]
    public void Boss_DropsTheKey_WhichIsThenTaken()
    {
        Load("Level");
        // Killing the boss detaches the key at height 1, enables its collider and shows the glow.
        Assert.Equal(new[] { "+KeyGlow" }, Play("click Boss Deal 1000"));
        var key = GameObject.Find("Key");
        Assert.Null(key.transform.parent);
        Assert.Equal(1f, key.transform.position.y);
        Assert.True(key.GetComponent<SphereCollider>().enabled);
        Assert.Equal(new[] { "play key", "+KeyIcon", "x Key" }, Play("enter Key Player"));
        Assert.True(Manager.instance.haveKey);
    }

    [Fact]
    public void CarHit_HurtsEnemiesOnlyWhileDriving()
    {
        Load("Level");
        Assert.Empty(Play("enter Bumper Enemy"));
        // The bumper hurts an enemy only while the player drives; the hit then plays crash1 or
        // crash2 at random.
        Assert.Matches("^play crash[12]$", Play("set Car isPlayerIn true", "enter Bumper Enemy").Single());
        Assert.Equal(0f, Get<CharacterHealth>("Enemy").Health);
    }

    [Fact]
    public void CarHealthBar_ShowsOnAHit_AndFadesOverFiveSeconds()
    {
        Load("Level");
        var bar = Get<CanvasGroup>("CarHealth");
        Assert.Equal(0f, bar.alpha);
        // 100 damage leaves the slider at 2/3; the bar shows near full and fades over five
        // seconds, about half at 2.5.
        Play("click Body Deal 100");
        Assert.Equal(2f / 3f, Get<Slider>("CarHealth").value, 3);
        Assert.True(bar.alpha > 0.9f);
        Play("wait 2.5");
        Assert.InRange(bar.alpha, 0.4f, 0.6f);
        Play("wait 2.5");
        Assert.Equal(0f, bar.alpha);
    }

    [Fact]
    public void CarDestroyed_WithThePlayerInside_ThrowsHimOutHurt()
    {
        Load("Level");
        // With the player inside, destruction ejects him with 200 damage, from 500 to 300, and
        // shows no smoke.
        Assert.DoesNotContain("+Smoke", Play("set Player Health 500", "set Car isPlayerIn true", "click Body Deal 1000"));
        Assert.False(Get<RCC_EnterExitCar>("Car").isPlayerIn);
        Assert.Equal(300f, Get<CharacterHealth>("Player").Health);
        Assert.Equal(0f, Get<CanvasGroup>("CarHealth").alpha);
    }

    [Fact]
    public void CarDestroyed_Empty_FailsTheMission()
    {
        Load("Level");
        // Destroying the empty car removes ResetOnDeath and opens the fail panel at 5 seconds, not
        // at 4.9.
        Assert.Contains("+Smoke", Play("set Camera IsCrosshairEnabled true", "click Body Deal 1000"));
        Assert.Null(UnityEngine.Object.FindObjectOfType<ResetOnDeath>());
        Assert.DoesNotContain("+FailPanel", Play("wait 4.9"));
        Assert.Contains("+FailPanel", Play("wait 0.1"));
        Assert.False(Get<ThirdPersonCamera>("Camera").IsCrosshairEnabled);
    }

    [Fact]
    public void Timer_CountsDownFifteenSeconds_OnlyWithACheckpoint()
    {
        Load("Level", ("SavePoint", 1));
        // With a checkpoint, the fail panel starts a 15 second countdown after 5 seconds, so game
        // over falls between 19.9 and 20.1; without one, the timer panel hides within 5.1.
        Play("click Manager MissionFailed", "wait 5.1");
        Assert.Equal("15 ...", Get<Text>("FailPanel").text);
        Assert.DoesNotContain("+GameOver", Play("wait 14.8"));
        Assert.Equal(new[] { "-TimerPanel", "+GameOver" }, Play("wait 0.2"));
        Load("Level");
        Assert.Contains("-TimerPanel", Play("click Manager MissionFailed", "wait 5.1"));
    }

    [Fact]
    public void Mine_ExplodesUnderACarOnly()
    {
        Load("Level");
        // Only the car body sets the mine off; the explosion zeroes the body's health, and its
        // spawned effect is removed 2 seconds later.
        Assert.Empty(Play("enter Mine Player"));
        var lines = Play("enter Mine Body");
        Assert.Contains("play explosion", lines);
        Assert.Contains("x Mine", lines);
        Assert.Equal(0f, Get<CharacterHealth>("Body").Health);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Contains("x Explosion(Clone)", Play("wait 2"));
    }

    [Fact]
    public void Defusing_HoldingFillsTheBar_AndClearsThePath()
    {
        Load("Level");
        // Holding the defuse button for about two seconds fills the slider, removes the mine and
        // the zone, and shows the message with its triple spaces.
        Assert.Equal(new[] { "+DeactButton" }, Play("stay MineZone Player"));
        var lines = Play("hold Deactivate", "wait 2.1");
        Shows(lines, "play EventSound: demining", "+DeactSlider", "-DeactButton", "x Mine", "x MineZone");
        Assert.Equal("Path   is   clear", Get<Text>("Message").text);
        Assert.Contains("-Message", Play("release Deactivate", "wait 3"));
    }

    [Fact]
    public void Defusing_NotFromTheCar_AndCancelledByReleaseOrLeaving()
    {
        Load("Level");
        // From the car no button appears; on foot, releasing after one second cancels the defuse
        // and stops the sound.
        Assert.Empty(Play("set Car isPlayerIn true", "stay MineZone Player"));
        Play("set Car isPlayerIn false", "stay MineZone Player", "hold Deactivate", "wait 1");
        Assert.Equal(new[] { "-DeactSlider", "-Message" }, Play("release Deactivate"));
        Assert.False(Get<AudioSource>("EventSound").isPlaying);
        // Leaving the zone mid-hold hides the button; the slider captured here ends near zero and
        // the mine remains.
        var slider = Manager.instance.sliderDeac;
        Play("hold Deactivate", "wait 1");
        Assert.Contains("-DeactButton", Play("exit MineZone Player"));
        Play("release Deactivate");
        Assert.True(slider.value < 0.1f);
        Assert.NotNull(GameObject.Find("Mine"));
    }

    [Fact]
    public void Gate_FallsWhenACarDrivesThrough()
    {
        Load("Level");
        var gate = Get<Rigidbody>("Gate");
        Assert.Empty(Play("enter GateTrigger Player"));
        // Only a car body opens the gate, handing its rigidbody to gravity.
        Assert.Equal(new[] { "x GateTrigger" }, Play("enter GateTrigger Body"));
        Assert.False(gate.isKinematic);
        Assert.True(gate.useGravity);
    }

    [Fact]
    public void Finish_CompletesTheGame()
    {
        Load("Level");
        // Finishing mutes SFX at -80, shows the final menu and slows time to 0.01.
        Assert.Equal(new[] { "analytics: game_completed", "mixer SFX = -80", "play MenuMusic: intro", "+FinalMenu" }, Play("enter Finish Player"));
        Assert.Equal(0.01f, Time.timeScale);
    }

    [Fact]
    public void Music_PlaylistRunsOnAndWraps_LoopTracks_MenuMusicAndBack()
    {
        Load("Level");
        var first = Play("enter MusicNormal Player").Single();
        Assert.Empty(Play("enter MusicNormal Player"));
        var n = first[^1] - '0';
        // Tracks run 1, 2, 3 and wrap every 60 seconds: from track n the next three are n % 3 + 1,
        // (n + 1) % 3 + 1 and n, so n = 2 gives 3, 1, 2.
        var next = new[] { n % 3 + 1, (n + 1) % 3 + 1, n }.Select(i => "play GameMusic: Track" + i);
        Assert.Equal(next, Play("wait 60.1", "wait 60", "wait 60"));
        // Menu music interrupts the playlist; leaving the menu resumes it, or resumes a fixed
        // track such as number5 once one is set.
        Assert.Equal(new[] { "play MenuMusic: intro" }, Play("click Audio PlayMenuMusic"));
        Assert.StartsWith("play GameMusic: Track", Play("click Audio ExitMenu").Single());
        Assert.Equal(new[] { "play GameMusic: number4" }, Play("enter MusicFive Player"));
        Assert.Equal(new[] { "play GameMusic: number5" }, Play("enter MusicBoss Player"));
        Play("click Audio PlayMenuMusic");
        Assert.Equal(new[] { "play GameMusic: number5" }, Play("click Audio ExitMenu"));
        // The second PlayReload logs no line.
        Assert.Equal(new[] { "play ClickSound: click", "play Reload: reload" }, Play("click Audio Click", "click Audio PlayReload", "click Audio PlayReload"));
    }

    [Fact]
    public void Music_AnyTrackCanOpenThePlaylist()
    {
        Load("Level");
        // Sixty random openings yield three distinct tracks, so each track can open the playlist;
        // the test relies on sixty draws covering all three.
        var opened = Enumerable.Range(0, 60).SelectMany(_ => Play("click Audio PlayMusic")).Distinct();
        Assert.Equal(3, opened.Count());
    }

    [Fact]
    public void Pause_ByButtonAndEscape_HidesRecoveryWithoutACheckpoint()
    {
        Load("Level");
        // Without a checkpoint, pausing also hides the recovery button; Escape toggles the pause,
        // and Continue restores the crosshair.
        Assert.Equal(new[] { "+PauseGui", "-RecoveryButton" }, Play("click GameMenu OnBtnPause"));
        Assert.True(Time.timeScale < 0.1f);
        Assert.Equal(new[] { "-PauseGui" }, Play("key Escape"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { "+PauseGui" }, Play("key Escape"));
        Assert.Equal(new[] { "-PauseGui" }, Play("click GameMenu OnBtnContinue"));
        Assert.True(Get<ThirdPersonCamera>("Camera").IsCrosshairEnabled);
        Load("Level", ("SavePoint", 1));
        Assert.Equal(new[] { "+PauseGui" }, Play("click GameMenu OnBtnPause"));
    }

    [Fact]
    public void PauseMenu_ContinueNewGameMainMenuAndMore()
    {
        // Both continue buttons reload the level and keep checkpoint 1; only the ads variant logs
        // an interstitial.
        Load("Menu", ("SavePoint", 1), ("Rifle", 3));
        Play("click Loader LoadScene Level");
        Shows(Play("click GameMenu OnBtnContinueWithAds"), "analytics: continue", "ads: Interstitial", "scene Level");
        var lines = Play("click GameMenu OnBtnContinueWithoutAds");
        Assert.Contains("scene Level", lines);
        Assert.DoesNotContain("ads: Interstitial", lines);
        Assert.Equal(1, PlayerPrefs.GetInt("SavePoint"));
        // New game shows an ad and resets SavePoint to 0 and the rifle ammo to 90.
        Assert.Contains("ads: Interstitial", Play("click GameMenu OnBtnNewGame"));
        Assert.Equal(0, PlayerPrefs.GetInt("SavePoint"));
        Assert.Equal(90, PlayerPrefs.GetInt("Rifle"));
        Assert.Contains("analytics: more_games", Play("click GameMenu OnBtnMore"));
        Assert.Contains("scene Menu", Play("enter Save1 Player", "click GameMenu OnBtnMainMenu"));
        Assert.Equal(0, PlayerPrefs.GetInt("SavePoint"));
    }

    [Fact]
    public void Options_AreAppliedKeptAndRestored()
    {
        Load("Level");
        // Keypad controls, volume -20 and view distance 500 apply at once and return after a
        // reload as controls 1, far clip 500 and slider -20.
        Assert.Equal(new[] { "+Keypad", "-Joystick", "mixer Volume = -20" }, Play("click GameMenu Keypad", "click GameMenu SetVolume -20", "click GameMenu SetDistance 500"));
        Assert.Equal(500f, Get<Camera>("Camera").farClipPlane);
        var lines = Play("load Level");
        Assert.Contains("+Keypad", lines);
        Assert.Contains("mixer Volume = -20", lines);
        Assert.Equal(1, Get<ThirdPersonInput>("Player").controls);
        Assert.Equal(500f, Get<Camera>("Camera").farClipPlane);
        Assert.Equal(-20f, Get<Slider>("VolumeSlider").value);
    }

    [Fact]
    public void Manager_TextMessageOnAndOff()
    {
        Load("Level");
        // Text after the method name, spaces included, becomes the message.
        Assert.Equal(new[] { "+Message" }, Play("click Manager TextMessageOn Mine ahead"));
        Assert.Equal("Mine ahead", Get<Text>("Message").text);
        Assert.Equal(new[] { "-Message" }, Play("click Manager TextMessageOff"));
    }

    [Fact]
    public void CoverManager_ListsTheCovers_AndGameControllerHoldsTheControls()
    {
        Load("Level");
        // Covers are listed in order, and the controller's four references point at their named
        // objects.
        Assert.Equal(new[] { "Cover1", "Cover2" }, CoverManager.Instance.cover.Select(cover => cover.name));
        var controls = GameController.Instance;
        Assert.Equal(new[] { "CarControls", "TpsControls", "GetInOutButton", "PauseButton" },
            new[] { controls.carControls, controls.tpsControls, controls.buttonGetInOutCar, controls.buttonPause }.Select(control => control.name));
    }
}
