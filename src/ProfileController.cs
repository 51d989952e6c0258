/*
 * Fills a player profile panel (name, formatted gold, level, title, experience bar, country flag,
 * frame and avatar) from either the local lobby player or a given CGameClient. Flag sprites are
 * looked up by name, and frame and built-in avatar sprites by index, all from inspector-assigned
 * lists. A non-empty avatar string is treated as a URL: a coroutine downloads it and replaces the
 * avatar sprite when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProfileController : MonoBehaviour
{
    public static ProfileController instance;
    public Text TextTitle;
    public Text TextName;
    public Text TextGold;
    public Text TextLevel;
    public Image FillLevel;
    public Image ImageFlag;
    public Image ImageKhung;
    public Image ImageAvatar;
    public List<Sprite> Flags;
    public List<Sprite> Khung;
    public List<Sprite> avatars;

    void Awake()
    {
        // Only the first controller to wake becomes the shared instance; later ones leave it
        // unchanged. RankingController reads Flags through this instance.
        if (instance == null)
            instance = this;
    }

    void Start()
    {

    }

    void Update()
    {
    }

    public void UpdateInfo()
    {
        TextName.GetComponent<Text>().text = CLobby.Instance.Me.RealName;
        TextGold.GetComponent<Text>().text = CCommon.MoneyFormat(CLobby.Instance.Me.Gold);
        TextLevel.GetComponent<Text>().text = "" + CLobby.Instance.Me.Level;
        TextTitle.text = CLobby.Instance.Me.TitleName;
        // Fill is the progress within the current level. With Exp 150, ExpPre 100 and ExpNext 300
        // it is 50 / 200.0f = 0.25; the 1.0f forces float division.
        FillLevel.fillAmount = (CLobby.Instance.Me.Exp - CLobby.Instance.Me.ExpPre) / ((CLobby.Instance.Me.ExpNext - CLobby.Instance.Me.ExpPre) * 1.0f);
        string nameFlag = "flag_" + CLobby.Instance.Me.CountryCode;
        // List.Find returns null when no sprite is named "flag_" plus the country code, which
        // leaves the image without a sprite.
        ImageFlag.sprite = Flags.Find(i => i.name == nameFlag);
        // An empty avatar string selects a built-in avatar by AvatarId, which must be a valid
        // index into avatars or the indexer throws.
        if (CLobby.Instance.Me.Avatar == string.Empty) 
        {
            ImageAvatar.sprite = avatars[CLobby.Instance.Me.AvatarId];
        }
        else
        {
            StartCoroutine(DownloadAvatar(CLobby.Instance.Me.Avatar));
        }
        ImageKhung.sprite = Khung[CLobby.Instance.Me.TitleId];
    }

    public void UpdateInfo(CGameClient GameClient)
    {
        ImageKhung.sprite = Khung[GameClient.TitleId];
        TextName.GetComponent<Text>().text = GameClient.RealName;
        TextGold.GetComponent<Text>().text = CCommon.MoneyFormat(GameClient.Gold);
        TextLevel.GetComponent<Text>().text = "" + GameClient.Level;
        TextTitle.text = GameClient.Title;
        Debug.Log("exp pre = " + GameClient.ExpPrev + ", exp = " + GameClient.Exp + ", exp nect = " + GameClient.ExpNext);
        FillLevel.fillAmount = (GameClient.Exp - GameClient.ExpPrev) / ((GameClient.ExpNext - GameClient.ExpPrev) * 1.0f);
        string nameFlag = "flag_" + GameClient.CountryCode;
        ImageFlag.sprite = Flags.Find(i => i.name == nameFlag);
        if (GameClient.Avatar == string.Empty)
        {
            ImageAvatar.sprite = avatars[GameClient.AvatarId];
        }
        else
        {
            StartCoroutine(DownloadAvatar(GameClient.Avatar));
        }
    }

    IEnumerator DownloadAvatar(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        // The texture takes the downloaded image's size and is filled by LoadImageIntoTexture. The
        // sprite covers the whole texture, with a centered pivot at 100 pixels per unit.
        Texture2D texture = new Texture2D(www.texture.width, www.texture.height, TextureFormat.DXT1, false);
        www.LoadImageIntoTexture(texture);
        Rect rec = new Rect(0, 0, texture.width, texture.height);
        Sprite spriteToUse = Sprite.Create(texture, rec, new Vector2(0.5f, 0.5f), 100);
        ImageAvatar.sprite = spriteToUse;
        www.Dispose();
        www = null;
    }
}
