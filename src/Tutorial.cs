/*
 * Runs a tutorial in numbered phases through a static Instance, set in Awake, that other
 * components call into. Start hides every control and ammo bar, keeps only the yaw and roll of the
 * ThirdPersonInput's starting rotation, then opens phase 0. ShowTutor and HideTutor turn on or off
 * the dialog and helper at the phase index, store the phase in tutorialPhase, and log and send an
 * Analytics custom event. The private showTutor flag pairs the two calls: HideTutor acts only
 * after a ShowTutor. GenericTutorial opens a phase after a two-second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using CoverShooter;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public CharacterMotor _motor;

    /// <summary>
    /// Each Awake overwrites this, so with several Tutorial objects the last one to wake wins.
    /// </summary>
    public static Tutorial Instance { get; private set; }

    public int tutorialPhase;

    [Space(10)]
    public GameObject[] enemy;

    public GameObject[] moveTrigger;

    [Space(10)]
    [Header("GUI")]
    public GameObject buttonPause;

    public GameObject buttonZoom;
    public GameObject joystickMove;
    public GameObject joystickFire;
    public GameObject buttonGrenade;
    public Image touchArea;
    public GameObject buttonUnhideWeapon;

    [Space(10)]
    [Header("Weapons")]
    public AmmoBar[] ammoBars;

    [Space(10)]
    [Header("Dialogs")]
    public GameObject[] dialogs;

    [Space(10)]
    [Header("Helpers")]
    public GameObject[] helpers;

    public GameObject[] eliminateText;

    public int grenadeTutorCounter;

    private bool showTutor;


    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        buttonPause.SetActive(false);
        buttonZoom.SetActive(false);
        joystickMove.SetActive(false);
        joystickFire.SetActive(false);
        buttonGrenade.SetActive(false);
        buttonUnhideWeapon.SetActive(false);
        foreach (AmmoBar bar in ammoBars)
        {
            bar.enabled = false;
            bar.gameObject.SetActive(false);
        }

        ThirdPersonInput tpi = FindObjectOfType<ThirdPersonInput>();
        if (tpi)
        {
            // Pitch is set to zero; for example, a rotation of (20, 90, 0) becomes (0, 90, 0).
            tpi.initAngle = Quaternion.Euler(0, tpi.transform.rotation.eulerAngles.y,
                tpi.transform.rotation.eulerAngles.z);
        }
        // -1 marks the state before any phase; ShowTutor(0) then sets it to 0.
        tutorialPhase = -1;
        ShowTutor(0);
    }

    public void ShowTutor(int phase)
    {
        showTutor = true;
        Debug.Log("phase " + phase + " started");
        // dialogs and helpers need an entry at every phase index passed in, or indexing throws.
        dialogs[phase].gameObject.SetActive(true);
        // Unity's null check lets a helper slot stay empty for phases that have no helper.
        if (helpers[phase] && helpers[phase].gameObject) helpers[phase].gameObject.SetActive(true);
        tutorialPhase = phase;
        Analytics.CustomEvent("Tutorial Game Phase " + phase + " started");
    }

    public void HideTutor(int phase)
    {
        if (showTutor)
        {
            showTutor = false;
            // -2 marks the gap between phases and matches no trigger branch.
            tutorialPhase = -2;
            Debug.Log("phase " + phase + " completed");
            dialogs[phase].gameObject.SetActive(false);
            if (helpers[phase] && helpers[phase].gameObject) helpers[phase].gameObject.SetActive(false);
            Analytics.CustomEvent("Tutorial Game Phase " + phase + " completed");
        }
    }

    public void GenericTutorial(int num)
    {
        // The coroutine is started by its method name, passing num as its single argument.
        StartCoroutine("GenericTutorialCoroutine", num);
    }

    IEnumerator GenericTutorialCoroutine(int num)
    {
        yield return new WaitForSeconds(2f);
        ShowTutor(num);
    }

    public void TouchAreaHighlight()
    {
        // Sets the touch area to half-transparent black.
        touchArea.color = new Color(0, 0, 0, 0.5f);
    }
}
