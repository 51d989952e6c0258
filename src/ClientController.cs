/*
 * Shows a player's card: a frame sprite chosen by title id, the name, a country flag, and an
 * avatar either taken from a local list or downloaded from a URL. Both UpdateInfo overloads use
 * the local avatar when the URL is empty. Otherwise they start a coroutine that replaces the
 * avatar sprite once the download finishes. The five-argument overload also makes the flag nearly
 * transparent when no country code is given.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ClientController : MonoBehaviour
{

    public Text Name;
    public Image imgKhung;
    public Image imgFlag;
    public Image imgAva;

    public List<Sprite> listFlags;

    public List<Sprite> listKhungs;

    public List<Sprite> listAva;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void UpdateInfo(CGameClient GameClient)
    {
        // A download still running for the earlier info must not overwrite this avatar.
        StopAllCoroutines();

        // The title id indexes listKhungs directly, so it must be within the list's range.
        imgKhung.sprite = listKhungs[GameClient.TitleId];
        Name.text = GameClient.RealName;
        string nameFlag = "flag_" + GameClient.CountryCode;
        // For code "US" this looks for a sprite named "flag_US". Find returns null when no sprite
        // matches.
        imgFlag.sprite = listFlags.Find(delegate (Sprite i)
	    {
	        return i.name == nameFlag;
	    });
        if (GameClient.Avatar == string.Empty)
        {
            imgAva.sprite = listAva[GameClient.AvatarId];
        }
        else
        {
            StartCoroutine(DownloadAvatar(GameClient.Avatar));
        }
    }

    public void UpdateInfo(int avatarId,int titleId,string realName, string countryCode, string avatarUrl) {
        // A download still running for the earlier info must not overwrite this avatar.
        StopAllCoroutines();
        imgKhung.sprite = listKhungs[titleId];
        Name.text = realName;      
        if (countryCode != string.Empty)
        {
            string nameFlag = "flag_" + countryCode;
            imgFlag.sprite = listFlags.Find(delegate (Sprite i) { return i.name == nameFlag; });
            // Full opacity is restored here because an earlier call with an empty code may have
            // faded the flag.
            imgFlag.color = new Color(1,1,1,1);
        }
        else
        {
            // Alpha 0.01 keeps the flag image active but practically invisible.
            imgFlag.color = new Color(1, 1, 1, 0.01f);
        }
        if (avatarUrl == string.Empty)
        {
            imgAva.sprite = listAva[avatarId];
        }
        else
        {
            StartCoroutine(DownloadAvatar(avatarUrl));
        }
    }
    public void SetImageAva(int Id) {
        imgAva.sprite = listAva[Id];

    }

    IEnumerator DownloadAvatar(string url)
    {

        WWW www = new WWW(url);
        yield return www;
        // The new texture takes the downloaded image's width and height, and LoadImageIntoTexture
        // then fills it.
        Texture2D texture = new Texture2D(www.texture.width, www.texture.height, TextureFormat.DXT1, false);
        www.LoadImageIntoTexture(texture);
        Debug.Log(texture.height+" "+texture.width);
        // Create a sprite
        Rect rec = new Rect(0, 0, texture.width, texture.height);
        // The pivot is the sprite's centre, at 100 pixels per unit.
        Sprite spriteToUse =  Sprite.Create(texture, rec, new Vector2(0.5f, 0.5f), 100);
       
        imgAva.sprite = spriteToUse;
        www.Dispose();
        www = null;
    }
}
