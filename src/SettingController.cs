/*
 * Drives a settings popup with three on/off toggles (music, sound and notification), each saved in
 * PlayerPrefs and mirrored into the shared SoundController instance as a 0 or 1 volume. The saved
 * value is inverted: 0 means on and 1 means off. A missing key reads as 0, so every toggle starts
 * enabled. Start syncs each toggle's Yes/No children and volume from storage. The OnOff methods
 * flip the saved value, save it, and then update both the children and the volume.
 */
using UnityEngine;

public class SettingController : MonoBehaviour
{
    public GameObject Notification;
    public GameObject Sound;
    public GameObject Music;
    // Start is called before the first frame update
    void Start()
    {
        // A saved 0 shows Yes and sets volume 1. For example, a Music pref of 1 gives Music = 0,
        // which matches SoundController.Awake computing 1 minus the pref.
        if (PlayerPrefs.GetFloat("Music")==0)
        {
            Music.transform.Find("Yes").gameObject.SetActive(true);
            Music.transform.Find("No").gameObject.SetActive(false);
            SoundController.instance.Music = 1;
        }
        else
        {
            Music.transform.Find("Yes").gameObject.SetActive(false);
            Music.transform.Find("No").gameObject.SetActive(true);
            SoundController.instance.Music = 0;
        }
        if (PlayerPrefs.GetFloat("Sound") == 0)
        {
            Sound.transform.Find("Yes").gameObject.SetActive(true);
            Sound.transform.Find("No").gameObject.SetActive(false);
            SoundController.instance.Sound  = 1;
        }
        else
        {
            Sound.transform.Find("Yes").gameObject.SetActive(false);
            Sound.transform.Find("No").gameObject.SetActive(true);
            SoundController.instance.Sound  = 0;
        }
        if (PlayerPrefs.GetFloat("Notification") == 0)
        {
            Notification.transform.Find("Yes").gameObject.SetActive(true);
            Notification.transform.Find("No").gameObject.SetActive(false);
            SoundController.instance.Notifi = 1;
        }
        else
        {
            Notification.transform.Find("Yes").gameObject.SetActive(false);
            Notification.transform.Find("No").gameObject.SetActive(true);
            SoundController.instance.Notifi = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ClosePopupSetting()
    {
        // Expects an EffectPopup component on this same GameObject and hides the popup through it.
        gameObject.GetComponent<EffectPopup>().Hide();
    }
    public void OnOffMusic()
    {
        // The click plays before the toggle, using the Sound volume, so toggling music never
        // changes whether the click is heard.
        SoundController.instance.PlaySoundClick();
        if (PlayerPrefs.GetFloat("Music") == 0)
        {
            PlayerPrefs.SetFloat("Music",1);
            PlayerPrefs.Save();
            Music.transform.Find("Yes").gameObject.SetActive(false);
            Music.transform.Find("No").gameObject.SetActive(true);
            SoundController.instance.Music = 0;
            // Turning music off destroys every child named Background, which is the name PlayMusic
            // gives its looping source. Setting Music to 0 first keeps any later PlayMusic call
            // silent.
            SoundController.instance.DestroySoundAt("Background");

        }
        else
        {
            PlayerPrefs.SetFloat("Music", 0);
            PlayerPrefs.Save();
            Music.transform.Find("Yes").gameObject.SetActive(true);
            Music.transform.Find("No").gameObject.SetActive(false);
            SoundController.instance.Music  = 1;
            // PlayMusic creates a fresh looping Background object at volume 1, because the
            // previous one was destroyed when music was switched off.
            SoundController.instance.PlayMusic();
        }
    }
    public void OnOffSound()
    {
        // The click uses the old Sound volume. Switching sound off still clicks, while switching
        // it on is silent, because PlayOneShotClipAt skips volume 0.
        SoundController.instance.PlaySoundClick();
        if (PlayerPrefs.GetFloat("Sound") == 0)
        {
            PlayerPrefs.SetFloat("Sound", 1);
            PlayerPrefs.Save();
            Sound.transform.Find("Yes").gameObject.SetActive(false);
            Sound.transform.Find("No").gameObject.SetActive(true);
            // Only the stored volume changes. Looping sounds already started, such as Spin or
            // Foul, keep playing at the volume they were created with.
            SoundController.instance.Sound = 0;
        }
        else
        {
            PlayerPrefs.SetFloat("Sound", 0);
            PlayerPrefs.Save();
            Sound.transform.Find("Yes").gameObject.SetActive(true);
            Sound.transform.Find("No").gameObject.SetActive(false);
            SoundController.instance.Sound = 1;
        }
    }
    public void OnOffNotification()
    {
        SoundController.instance.PlaySoundClick();
        if (PlayerPrefs.GetFloat("Notification") == 0)
        {
            PlayerPrefs.SetFloat("Notification", 1);
            PlayerPrefs.Save();
            Notification.transform.Find("Yes").gameObject.SetActive(false);
            Notification.transform.Find("No").gameObject.SetActive(true);
            // Notifi is the volume PlaySoundNotification passes, so 0 makes later notification
            // sounds return without playing.
            SoundController.instance.Notifi = 0;
            
        }
        else
        {
            PlayerPrefs.SetFloat("Notification", 0);
            PlayerPrefs.Save();
            Notification.transform.Find("Yes").gameObject.SetActive(true);
            Notification.transform.Find("No").gameObject.SetActive(false);
            SoundController.instance.Notifi = 1;
        }
    }
}
