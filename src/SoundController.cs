/*
 * Central audio player reached through the static instance. Each sound plays by creating a child
 * GameObject with its own AudioSource, named so it can be found and destroyed later. Sound, Music
 * and Notifi hold the volumes, read in Awake as 1 minus the saved PlayerPrefs value. They also act
 * as on/off switches, since a volume of 0 makes the play helpers return without creating anything.
 * One-shot children destroy themselves after their clip ends, while looping ones live until
 * DestroySound or DestroySoundAt removes them.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour
{
    /// <summary>
    /// Set only by the first instance to wake; later instances leave it unchanged but still read
    /// the prefs.
    /// </summary>
    public static SoundController instance = null;
    public AudioClip background;
    public AudioClip ClickButton;
    public AudioClip Draw;
    public AudioClip Notification;
    public AudioClip Foul;
    public AudioClip Ting;
    public AudioClip Spin;
    public AudioClip DailyBonus;
    public float Sound = 1;
    public float Music = 1;
    public float Notifi = 1;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Saved prefs are inverted: a missing key reads 0, giving volume 1 so sound starts on, and
        // a saved 1 gives volume 0.
        Sound = 1 - PlayerPrefs.GetFloat("Sound");
        Music = 1 - PlayerPrefs.GetFloat("Music");
        Notifi = 1 - PlayerPrefs.GetFloat("Notification");

    }

    // Start is called before the first frame update
    void Start()
    {
        // Runs after Awake has read Music, so background music starts only when its pref is 0.
        PlayMusic();
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void PlayOneShotClipAt(AudioClip audioClip, Vector3 postion, float volume, string name)
    {
        // A zero volume is the mute path: nothing is created, so muted sounds leave no child
        // objects.
        if (audioClip == null || volume==0)
        {
            Debug.Log("return shot");
            return;
        }
        GameObject gameObject = new GameObject(name);
        // Parenting under this object is what lets DestroySound and DestroySoundAt find the source
        // later.
        gameObject.transform.SetParent(transform);
        gameObject.transform.position = postion;
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = audioClip;
        audioSource.volume = volume;
        audioSource.loop = false;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.Play();
        // Removes the temporary object once the clip has had time to finish.
        Destroy(gameObject, audioClip.length);
    }
    public void PlayLoopShotClipAt(AudioClip audioClip, Vector3 postion, float volume, string name)
    {
        if (audioClip == null || volume == 0)
        {
            Debug.Log("return shot");
            return;
        }
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(transform);
        gameObject.transform.position = postion;
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = audioClip;
        audioSource.volume = volume;
        audioSource.loop = true;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        // There is no timed destroy here, so a looping source plays until it is removed by name,
        // as Background is through DestroySoundAt.
        audioSource.Play();
    }
    public void PlayMusic()
    {
        PlayLoopShotClipAt(background, Vector3.zero, Music, "Background");
    }
    public void PlaySoundClick()
    {
        PlayOneShotClipAt(ClickButton, Vector3.zero, Sound, "Click");
    }
    public void PlaySoundDraw()
    {
        PlayOneShotClipAt(Draw, Vector3.zero, Sound, "Draw");
    }
    public void PlaySoundNotification()
    {
        PlayOneShotClipAt(Notification, Vector3.zero, Notifi, "Notifi");
    }
    public void PlaySoundFoul()
    {
        // The looping Foul source is named Find, so DestroySoundAt must be given that name to stop
        // it.
        PlayLoopShotClipAt(Foul, Vector3.zero, Sound, "Find");
    }
    public void PlaySoundSpin()
    {
        PlayLoopShotClipAt(Spin, Vector3.zero, Sound, "Spin");
    }
    public void PlaySoundTing()
    {
        PlayOneShotClipAt(Ting, Vector3.zero, Sound, "Ting");
    }
    public void PlaySoundBonus()
    {
        PlayOneShotClipAt(DailyBonus, Vector3.zero, Sound, "DailyBonus");
    }
    public void DestroySound()
    {
        // Destroy is deferred to the end of the frame, so destroying children while iterating over
        // them does not disturb the loop.
        foreach (Transform transform in transform)
        {
            Destroy(transform.gameObject);
        }
    }
    public void DestroySoundAt(string name)
    {
        foreach (Transform transform in transform)
        {
            // Matches by exact name, so every child with that name is removed, including repeated
            // Background loops.
            if (transform.name == name)
            {
                Destroy(transform.gameObject);
            }
        }
    }
}
