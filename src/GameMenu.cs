/*
 * Handles pause, restart and menu buttons; each restores normal time and the crosshair before
 * acting. New game and main menu reset the stored checkpoint to 0 and the player's ammo, while the
 * continue buttons reload the current scene and keep the checkpoint, so SavePoint places the
 * player there again. Pause slows time to a tiny nonzero scale, and Update uses a 0.1 threshold on
 * timeScale to decide whether Escape pauses or resumes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class GameMenu : MonoBehaviour {
    public string mainMenuSceneName;
    public GameObject pauseGui; //всплывающее окно с предложением Продолжить игру или закончить
    public string accName;


    public CoverShooter.ThirdPersonCamera TPC;
    public PlayerAmmo player;
    public GameObject recoveryBtn;
    public GameObject loadingGui;
    public SceneLoader sceneLoader;
    public void OnBtnNewGame () {
        Time.timeScale = 1f;
        TPC.IsCrosshairEnabled = true;
        PlayerPrefs.SetInt ("SavePoint", 0);
        player.ResetAmmo();
        if (AdsManager.Instance)
        {
            // Ads are shown only when an AdsManager instance exists; this path passes 0 while the
            // continue path passes no argument.
            AdsManager.Instance.ShowAds(0);
        }
        loadingGui.SetActive(true);
        sceneLoader.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnBtnContinueWithAds () {
        Time.timeScale = 1f;
        TPC.IsCrosshairEnabled = true;
        Analytics.CustomEvent("continue");
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowAds();
        }
        loadingGui.SetActive(true);
        // Reloading the active scene keeps the saved checkpoint, unlike new game which resets it
        // first.
        sceneLoader.LoadScene(SceneManager.GetActiveScene().name);
    }

    IEnumerator LoadSceneWithDelay()
    {
        yield return new WaitForSeconds(2.1f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnBtnContinueWithoutAds () {
        Time.timeScale = 1f;
        TPC.IsCrosshairEnabled = true;
        loadingGui.SetActive(true);
        sceneLoader.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnBtnMainMenu () {
        Time.timeScale = 1f;
        TPC.IsCrosshairEnabled = true;
        PlayerPrefs.SetInt ("SavePoint", 0);
        player.ResetAmmo();
        loadingGui.SetActive(true);
        sceneLoader.LoadScene(mainMenuSceneName);
    }

    public void OnBtnContinue () {
        Time.timeScale = 1f;
        TPC.IsCrosshairEnabled = true;
        pauseGui.SetActive (false);
    }

    public void OnBtnPause () {
        // The scale is far below 0.1, so the Escape handler reads it as paused.
        Time.timeScale = 0.000000001f;
        TPC.IsCrosshairEnabled = false;
        pauseGui.SetActive (true);
        // The recovery button appears only once a checkpoint above 0 has been saved.
        if(PlayerPrefs.GetInt ("SavePoint", 0) == 0)
        {
            recoveryBtn.SetActive(false);
        }
        else
        {
            recoveryBtn.SetActive(true);
        }
    }

    void Update () {
        //Обработка нажатия клавиши по бэку на Android
        if (Input.GetKeyDown (KeyCode.Escape)) {
            // Any timeScale under 0.1 counts as paused, so Escape resumes; otherwise it pauses.
            if (Time.timeScale < 0.1f) {
                OnBtnContinue ();
            } else {
                OnBtnPause ();
            }
        }
    }

    public void OnBtnMore()
    {
        Analytics.CustomEvent("more_games");
        // accName is appended to the store developer address as its id parameter.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=" + accName);
    }
}
