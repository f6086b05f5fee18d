/*
 * Picks the music for the area the player enters. Normal starts the playlist only if it isn't
 * already running, so re-entering doesn't restart it on a new random track; Five and Boss pass IDs
 * 1 and 2 to PlayLoopMusic, which select number4 and number5.
 */
using UnityEngine;

public class MusicTrig : MonoBehaviour
{
    public enum Music { Normal, Five, Boss}

    public Music music;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            switch (music)
            {
                case Music.Normal:
                    if (!AudioManager.instance.musicList)
                    {
                        AudioManager.instance.PlayMusic();
                    }
                    break;
                case Music.Five:
                    AudioManager.instance.PlayLoopMusic(1);
                    break;
                case Music.Boss:
                    AudioManager.instance.PlayLoopMusic(2);
                    break;
                default:
                    break;
            }
        }
    }
}
