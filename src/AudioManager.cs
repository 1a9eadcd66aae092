/*
 * Persistent singleton that plays clips from Clips on three sources: looping music on AudioFon,
 * one-shot effects on Audio, and clip 16 on its own source, AudioFonSecond. Music and effects
 * check PlayerInfo.Instance.PlayMusic and PlaySound at the moment each call is made.
 */
using UnityEngine;
using Prime31;

public class AudioManager : MonoBehaviour 
{
    public static AudioManager Instance;
    public AudioClip[] Clips;

    public AudioSource Audio;
    public AudioSource AudioFon;
    public AudioSource AudioFonSecond;

    /// <summary>
    /// The first instance becomes Instance, and a later one destroys its GameObject.
    /// </summary>
    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    public void StopAll()
    {
        AudioFon.Stop();
        Audio.Stop();
    }

    /// <summary>
    /// Unlike StopAll, this also clears the clip, so AudioFon has nothing left to resume.
    /// </summary>
    public void StopMusic()
    {
        AudioFon.Stop();
        AudioFon.clip = null;
    }

    public void StopSound()
    {
        Audio.Stop();
    }


    /// <summary>
    /// soundNumber indexes Clips. With PlayMusic off, nothing starts and whatever is playing keeps
    /// playing.
    /// </summary>
    public void PlayLoop(int soundNumber)
    {

        if (PlayerInfo.Instance.PlayMusic)
        {
            AudioFon.loop = true;
            AudioFon.clip = Clips[soundNumber];
            AudioFon.Play();
        }
    }

    void PlaySecond(int soundNumber)
    {
        AudioFonSecond.loop = false;
       
        AudioFonSecond.PlayOneShot(Clips[soundNumber]);
    }

    /// <summary>
    /// Any exception here, such as an index outside Clips, is caught and dropped without a log.
    /// </summary>
    public void PlaySound(int soundNumber)
    {
        try
        {
            if (PlayerInfo.Instance.PlaySound)
            {
                Debug.Log("sound");
                // Clip 16 plays on AudioFonSecond, so StopSound and StopAll, which stop only Audio
                // and AudioFon, leave it running.
                if (soundNumber != 16)
                {
                    Audio.loop = false;

                    Audio.PlayOneShot(Clips[soundNumber]);
                }
                else
                {
                    PlaySecond(soundNumber);
                }

            }
        }
        catch
        {
        }
    }

    void Update()
    {
    }
}
