/*
 * Earnings popup: UpdateInfo formats today's, this week's and the still-needed amounts with
 * CCommon.MoneyFormat and shows the rank string as given. ShowRank opens the ranking screen, and
 * ClosePopup hides the popup through EffectPopup; both play a click.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupUpdateEarningController : MonoBehaviour
{
    public static PopupUpdateEarningController instance = null;
    public Text Today;
    public Text ThisWeek;
    public Text Rank;
    public Text NeedStar;

    // Use this for initialization
    void Awake() {
        if (instance == null) {
            instance = this;
        }
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClosePopup()
    {
        SoundController.instance.PlaySoundClick();
        gameObject.GetComponent<EffectPopup>().Hide();
    }

    public void ShowRank()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowRanking();
    }

    public void UpdateInfo(double EarningToday, double EarningThisWeek, string Ranking, double NeedMore)
    {
        Today.text = CCommon.MoneyFormat(EarningToday);
        ThisWeek.text = CCommon.MoneyFormat(EarningThisWeek);
        Rank.text = Ranking;
        NeedStar.text = CCommon.MoneyFormat(NeedMore);
    }
}
