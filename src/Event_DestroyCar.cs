/*
 * Shows the car's health on a slider that becomes fully visible on each hit and then fades, and
 * decides what happens when the car is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using CoverShooter;

public class Event_DestroyCar : MonoBehaviour
{
    public GameObject smoke;
    CharacterHealth health;
    public Slider slider;
    CanvasGroup can;
    // Use this for initialization
    void Start()
    {
        health = GetComponent<CharacterHealth>();
        can = slider.GetComponent<CanvasGroup>();
        can.alpha = 0;
    }

	// Update is called once per frame
	void Update () {
        slider.value = health.Health / health.MaxHealth;
        // Fades at 0.2 alpha per second, so a full flash is gone after five seconds.
        can.alpha -= Time.deltaTime * 0.2f;
	}

    public void OnHit()
    {
        // Hits that arrive at zero health leave the slider hidden.
        if(health.Health > 0)
        {
            can.alpha = 1;
        }
    }

    public void OnDead()
    {
        // With the player inside, the car ejects them and deals them 200 damage; an empty car
        // shows smoke and fails the mission. Either way the component removes itself, so later
        // OnDead calls no longer reach it.
        if (transform.parent.parent.GetComponent<RCC_EnterExitCar>().isPlayerIn)
        {
            transform.parent.parent.GetComponent<RCC_EnterExitCar>().DeadExit();
            GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterHealth>().Deal(200);
            can.alpha = 0;
            Destroy(this);
        }
        else
        {
            smoke.SetActive(true);
            can.alpha = 0;
            Manager.instance.MissionFailed();
            Destroy(this);
        }
    }
}
