/*
 * Main menu button handlers and startup logic. On start, it can skip the menu and go straight to
 * the "Tutorial" scene when both the remote flag and the stored tutorial flag hold. The play
 * button resets progress and ammo to starting values and hides the menu, then either opens the
 * tutorial dialog or loads the game scene through a SceneLoader found in the scene. Other buttons
 * quit the app or open store pages built from the account and bundle fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class MainMenu : MonoBehaviour {
    public string gameSceneName;
    public string accName;
    public string gameBundle;

    [Space(5)]
    public GameObject menuGui;
    public GameObject menuGuiAmazon;
    public GameObject selectSkill;
    public GameObject loadingGui;
    public GameObject dialogTutorial;

    void Start() {
        // Setting for tutorial
        if (RemoteSettingsManager.Instance.tutorialModeRemote && PlayerPrefsX.GetBool("Tutorial", true)) {
            // These are the same starting values OnBtnPlay writes: save point 0, rifle 90, sniper
            // 5, grenade 5, health 100.
            PlayerPrefs.SetInt("SavePoint", 0);
            PlayerPrefs.SetInt("Rifle", 90);
            PlayerPrefs.SetInt("Sniper", 5);
            PlayerPrefs.SetInt("Grenade", 5);
            PlayerPrefs.SetFloat("Health", 100);
            // Both menu panels are hidden and the loading panel is shown while the scene loads.
            menuGui.SetActive(false);
            menuGuiAmazon.SetActive(false);
            loadingGui.SetActive(true);
            FindObjectOfType<SceneLoader>().LoadScene("Tutorial");
        }
    }

    public void OnBtnPlay() {
        PlayerPrefs.SetInt("SavePoint", 0);
        PlayerPrefs.SetInt("Rifle", 90);
        PlayerPrefs.SetInt("Sniper", 5);
        PlayerPrefs.SetInt("Grenade", 5);
        PlayerPrefs.SetFloat("Health", 100);
        menuGui.SetActive(false);
        menuGuiAmazon.SetActive(false);

        // Guarded because the ads manager may be absent, in which case no banner is requested.
        if (AdsManager.Instance)
            AdsManager.Instance.ShowAds(AdsManager.AdsType.BannerAds);

        // With the tutorial flag set, only the dialog opens and no scene load starts here.
        if (PlayerPrefsX.GetBool("Tutorial", true))
        {
            dialogTutorial.SetActive(true);            
        }
        else
        {
            loadingGui.SetActive(true);
            FindObjectOfType<SceneLoader>().LoadScene(gameSceneName);
        }
    }

    public void OnBtnSkill(int skill) {
    }

    IEnumerator LoadSceneWithDelay(string name) {
        yield return new WaitForSeconds(2.1f);
        SceneManager.LoadScene(name);
    }

    public void OnBtnQuit() {
        Application.Quit();
    }

    public void OnBtnMore() {
        // The event is sent before the URL opens, so it is recorded before the app hands off.
        Analytics.CustomEvent("more_games");
        Application.OpenURL("https://play.google.com/store/apps/developer?id=" + accName);
    }

    public void OnBtnRate() {
        Analytics.CustomEvent("rate_game");
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + gameBundle);
    }
}
