/*
 * Plays the game's music and a few sound effects through one static instance. PlayMusic starts a
 * playlist on a random track and sets musicList, after which Update moves inGameMusic to the next
 * clip whenever it stops, wrapping back to the first. PlayMenuMusic pauses the playlist and
 * records that in resumePlaylist so ExitMenu can restart it; otherwise ExitMenu replays the clip
 * inGameMusic already holds. PlayLoopMusic switches to one looping track and ends playlist mode.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioClip[] musics;
    public AudioClip intro;
    public AudioClip number4;
    public AudioClip number5;
    [HideInInspector]
    public bool musicList;
    public AudioSource menuMusic;
    public AudioSource inGameMusic;
    public AudioSource reload;
    public AudioSource eventSour;
    public AudioSource click;
    public AudioClip demining;
    public AudioClip ignation;
    int counter;
    bool resumePlaylist;
    void Awake()
    {
        instance = this;
        musicList = false;
    }

    public void Click()
    {
        click.Play();
    }

    public void PlayReload()
    {
        // Ignored while the reload sound is still playing, so repeated calls don't restart it.
        if (!reload.isPlaying)
        {
            reload.Play();
        }
    }

    void Update()
    {
        if (musicList)
        {
            if (!inGameMusic.isPlaying)
            {
                counter += 1;
                // Example: with 3 tracks and counter at 2, counter becomes 3 and wraps to 0.
                if (counter == musics.Length)
                {
                    counter = 0;
                }
                inGameMusic.clip = musics[counter];
                inGameMusic.Play();
            }
        }
    }

    public void PlayMenuMusic()
    {
        if (musicList)
        {
            musicList = false;
            resumePlaylist = true;
        }
        inGameMusic.Stop();
        menuMusic.clip = intro;
        menuMusic.Play();
    }

    public void ExitMenu()
    {
        if (resumePlaylist)
        {
            resumePlaylist = false;
            PlayMusic();
        }
        else
        {
            menuMusic.Stop();
            inGameMusic.Play();
        }
    }

    public void PlayLoopMusic(int ID)
    {
        menuMusic.Stop();
        musicList = false;
        inGameMusic.loop = true;
        // Any ID other than 1 or 2 keeps the current clip but still replays it looping.
        switch (ID)
        {
            case 1:
                inGameMusic.clip = number4;
                break;
            case 2:
                inGameMusic.clip = number5;
                break;
            default:
                break;

        }
        inGameMusic.Play();
    }

    public void PlayMusic()
    {
        menuMusic.Stop();
        musicList = true;
        // Looping is off so each clip ends and Update can advance the playlist.
        inGameMusic.loop = false;
        counter = Random.Range(0, musics.Length);
        inGameMusic.clip = musics[counter];
        inGameMusic.Play();
    }
}
