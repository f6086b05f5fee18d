/*
 * Each time it is enabled after a checkpoint has been saved, counts down 15 seconds on a Text,
 * then hides the timer panel and shows the game-over text; with no checkpoint saved it just hides
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
    public GameObject timerPanel;
    public GameObject gameOverText;
    Text text;
    bool started;
    float time;
	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
	}

    void OnEnable()
    {
        if (PlayerPrefs.GetInt("SavePoint", 0) == 0)
        {
            timerPanel.SetActive(false);
        }
        else
        {
            started = true;
            time = 15;
            timerPanel.SetActive(true);
            gameOverText.SetActive(false);
        }
    }
	// Update is called once per frame
	void Update () {
        if (started)
        {


            time -= Time.deltaTime;
            // The "##" format rounds to a whole number, so 7.4 shows as "7 ...", and values under
            // 0.5 show no digits at all.
            text.text = time.ToString("##") + " ...";
            if (time <= 0)
            {
                started = false;
                // Clamped to 0 and started cleared, so the countdown finishes once and stays
                // stopped until the next enable.
                time = 0;
                timerPanel.SetActive(false);
                gameOverText.SetActive(true);
            }
        }
	}
}
