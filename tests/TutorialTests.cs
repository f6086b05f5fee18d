/*
 * Tests the Tutorial scene, whose phases are driven by ShowTutor, HideTutor and GenericTutorial
 * and by zone triggers that advance tutorialPhase.
 */
using UnityEngine;
using UnityEngine.UI;
using CoverShooter;
using Xunit;
using static Game;

public class TutorialTests
{
    [Fact]
    public void Start_HidesTheGui_AndDialogsShowAndHidePhases()
    {
        var lines = Load("Tutorial");
        Shows(lines, "-PauseButton", "-MoveJoystick", "-RifleBar", "phase 0 started", "+Dialog0", "+Helper0");
        // Hiding phase 0 completes it, logs its analytics event and sets tutorialPhase to -2;
        // hiding it again does nothing.
        Assert.Equal(new[] { "phase 0 completed", "-Dialog0", "-Helper0", "analytics: Tutorial Game Phase 0 completed" }, Play("click Tutorial HideTutor 0"));
        Assert.Equal(-2, Tutorial.Instance.tutorialPhase);
        Assert.Empty(Play("click Tutorial HideTutor 0"));
        // GenericTutorial shows its dialog after a 2 second delay and then sets the phase.
        Assert.Empty(Play("click Tutorial GenericTutorial 1", "wait 1.9"));
        Assert.Contains("+Dialog1", Play("wait 0.1"));
        Assert.Equal(1, Tutorial.Instance.tutorialPhase);
        Play("click Tutorial TouchAreaHighlight");
        Assert.Equal(0.5f, Get<Image>("TouchArea").color.a);
    }

    [Fact]
    public void Zones_MoveTheirPhasesOn()
    {
        Load("Tutorial");
        // A zone does nothing until its phase is shown; Zone2 then advances the phase to 3 and
        // removes itself.
        Assert.Empty(Play("enter Zone2 Player"));
        Play("click Tutorial HideTutor 0", "click Tutorial ShowTutor 2");
        Assert.Contains("+UnhideButton", Play("enter Zone2 Player"));
        Assert.Equal(3, Tutorial.Instance.tutorialPhase);
        Assert.Null(GameObject.Find("Zone2"));
        Play("click Tutorial HideTutor 3", "click Tutorial ShowTutor 5", "enter Zone5 Player");
        Assert.True(Get<StopTriggerTps>("Zone5").triggered);
        Assert.Equal(5, Tutorial.Instance.tutorialPhase);
        Play("click Tutorial HideTutor 5", "click Tutorial ShowTutor 10");
        Assert.Contains("+SniperBar", Play("enter Zone10 Player"));
        Assert.Equal(11, Tutorial.Instance.tutorialPhase);
        Play("click Tutorial HideTutor 11", "click Tutorial ShowTutor 13");
        // Zone13 shows the grenade button, three enemies and dialog 14, and unequips the gun.
        Shows(Play("enter Zone13 Player"), "+GrenadeButton", "+TEnemy4", "+TEnemy5", "+TEnemy6", "+Dialog14");
        Assert.Null(Get<CharacterMotor>("Player").Gun);
    }
}
