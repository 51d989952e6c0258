/*
 * Animates a lucky wheel whose items move down a vertical strip. Spin asks the server for the free
 * reward and starts the motion. FixedUpdate then moves every item one 150-unit slot per step, with
 * the step speed chosen by SetX from a countdown t. It stops when a slowed step lands the item
 * whose text equals earnStar at y = 0. While isSpin is true, the back and setting buttons do
 * nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LuckyWheelController : MonoBehaviour
{

    public static LuckyWheelController instance = null;
    public List<GameObject> ListWheel;
    public Text CurrentSpin;
    public Text LastSpin;
    /// <summary>
    /// Result text the spin must land on. It is compared with each item's Text child, so it must
    /// match one exactly for the wheel to stop.
    /// </summary>
    public string earnStar;
    private void Awake()
    {
        if (instance == null)
            instance = this;

    }
    /// <summary>
    /// Speed multiplier for step progress: a higher x finishes a slot step in fewer ticks.
    /// </summary>
    public float x = 7.5f;
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Countdown of remaining spin time; SetX reads it to pick x.
    /// </summary>
    public float t;
    /// <summary>
    /// Progress of the current slot step, from 0 up to 1.
    /// </summary>
    public float time;
    bool isSpin;

    private void FixedUpdate()
    {
        if (isSpin == true)
        {
            // Inside FixedUpdate, Time.deltaTime gives the fixed step. Example: with a 0.02 s step
            // and x = 7.5, time grows by 0.15 per tick and passes 1 after 7 ticks.
            t -= Time.deltaTime;
            time += Time.deltaTime * x;
            for (int i = 0; i < ListWheel.Count; i++)
            {
                // Each branch finds the 150-unit band the item's y lies in and lerps from that
                // band's top to its bottom by time, so all items move one slot per step.
                // Vector3.Lerp clamps time at 1, which lands items exactly on the next slot. Scale
                // is 1 at y = 0, 0.85 one slot away and 0.7 elsewhere.
                if (ListWheel[i].transform.localPosition.y <= 450 && ListWheel[i].transform.localPosition.y > 300)
                {
                    ListWheel[i].transform.localPosition = Vector3.Lerp(new Vector3(0, 450, 0), new Vector3(0, 300, 0), time);
                    ListWheel[i].transform.localScale = Vector3.Lerp(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), time);
                }
                else if (ListWheel[i].transform.localPosition.y <= 300 && ListWheel[i].transform.localPosition.y > 150)
                {
                    ListWheel[i].transform.localPosition = Vector3.Lerp(new Vector3(0, 300, 0), new Vector3(0, 150, 0), time);
                    ListWheel[i].transform.localScale = Vector3.Lerp(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.85f, 0.85f, 0.85f), time);
                }
                else if (ListWheel[i].transform.localPosition.y <= 150 && ListWheel[i].transform.localPosition.y > 0)
                {
                    ListWheel[i].transform.localPosition = Vector3.Lerp(new Vector3(0, 150, 0), new Vector3(0, 0, 0), time);
                    ListWheel[i].transform.localScale = Vector3.Lerp(new Vector3(0.85f, 0.85f, 0.85f), new Vector3(1f, 1f, 1f), time);
                }
                else if (ListWheel[i].transform.localPosition.y <= 0 && ListWheel[i].transform.localPosition.y > -149.999f)
                {
                    ListWheel[i].transform.localPosition = Vector3.Lerp(new Vector3(0, 0, 0), new Vector3(0, -150, 0), time);
                    ListWheel[i].transform.localScale = Vector3.Lerp(new Vector3(1f, 1f, 1f), new Vector3(0.85f, 0.85f, 0.85f), time);
                }
                else if (ListWheel[i].transform.localPosition.y <= -149.999f && ListWheel[i].transform.localPosition.y > -300)
                {
                    ListWheel[i].transform.localPosition = Vector3.Lerp(new Vector3(0, -150, 0), new Vector3(0, -300, 0), time);
                    ListWheel[i].transform.localScale = Vector3.Lerp(new Vector3(0.85f, 0.85f, 0.85f), new Vector3(0.7f, 0.7f, 0.7f), time);
                }
                else if (ListWheel[i].transform.localPosition.y <= -300 && ListWheel[i].transform.localPosition.y > -450)
                {
                    ListWheel[i].transform.localPosition = Vector3.Lerp(new Vector3(0, -300, 0), new Vector3(0, -450, 0), time);
                    ListWheel[i].transform.localScale = Vector3.Lerp(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), time);
                }
                else if (ListWheel[i].transform.localPosition.y <= -450 && ListWheel[i].transform.localPosition.y > -600)
                {
                    ListWheel[i].transform.localPosition = Vector3.Lerp(new Vector3(0, -450, 0), new Vector3(0, -600, 0), time);
                    ListWheel[i].transform.localScale = Vector3.Lerp(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), time);
                }
                else if (ListWheel[i].transform.localPosition.y <= -600 && ListWheel[i].transform.localPosition.y > -750)
                {
                    ListWheel[i].transform.localPosition = Vector3.Lerp(new Vector3(0, -600, 0), new Vector3(0, -750, 0), time);
                    ListWheel[i].transform.localScale = Vector3.Lerp(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), time);
                }
                else if (ListWheel[i].transform.localPosition.y <= -750 && ListWheel[i].transform.localPosition.y > -900)
                {
                    ListWheel[i].transform.localPosition = Vector3.Lerp(new Vector3(0, -750, 0), new Vector3(0, -900, 0), time);
                    ListWheel[i].transform.localScale = Vector3.Lerp(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), time);
                }
                else if (ListWheel[i].transform.localPosition.y <= -900 && ListWheel[i].transform.localPosition.y > -1050)
                {
                    ListWheel[i].transform.localPosition = Vector3.Lerp(new Vector3(0, -900, 0), new Vector3(0, -1050, 0), time);
                    ListWheel[i].transform.localScale = Vector3.Lerp(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), time);
                }
                else if (ListWheel[i].transform.localPosition.y <= -1050)
                {
                    ListWheel[i].transform.localPosition = new Vector3(0, 450, 0);
                    ListWheel[i].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                }
                // y passes through FixPosition before the stop check, which compares it with
                // exactly 0.
                ListWheel[i].transform.localPosition = new Vector3(0, FixPosition(ListWheel[i].transform.localPosition.y), 0);
                // Stopping needs three things at once: an item exactly centred, which happens only
                // as a step ends; speed already lowered to x ≤ 2.5, meaning t was 2.5 or less at
                // an earlier step end; and that item's text equal to earnStar. Until all three
                // hold, the wheel keeps turning, and x stays at 2 once t is 2 or below.
                if (ListWheel[i].transform.localPosition.y == 0 && x <= 2.5f && ListWheel[i].transform.Find("Text").GetComponent<Text>().text == earnStar)
                {
                    Debug.Log(i);

                    CurrentSpin.text = ListWheel[i].transform.Find("Text").GetComponent<Text>().text;

                    LastSpin.text = "You lucky-spinned today!";

                    isSpin = false;
                    SoundController.instance.DestroySoundAt("Spin");
                    SoundController.instance.PlaySoundBonus();
                }
            }
            // A finished step restarts progress at 0 and picks the next speed, so speed changes
            // only between steps.
            if (time >= 1)
            {

                SetX();
                time = 0;

            }
        }
    }

    /// <summary>
    /// Maps the remaining countdown t in half-unit bands to x: above 7 gives 7.5, each half unit
    /// lower gives 0.5 less, and 2 or below gives 2. Example: t = 5.2 falls in (5, 5.5] and gives x
    /// = 5.5.
    /// </summary>
    void SetX()
    {
        if (t > 7)
        {

            x = 7.5f;
        }
        else if (t > 6.5f)
        {
            x = 7;
        }
        else if (t > 6)
        {
            x = 6.5f;
        }
        else if (t > 5.5f)
        {
            x = 6;
        }
        else if (t > 5)
        {
            x = 5.5f;
        }
        else if (t > 4.5)
        {
            x = 5;
        }
        else if (t > 4)
        {
            x = 4.5f;
        }
        else if (t > 3.5f)
        {
            x = 4;
        }
        else if (t > 3)
        {
            x = 3.5f;
        }
        else if (t > 2.5f)
        {
            x = 3;
        }
        else if (t > 2)
        {
            x = 2.5f;
        }

        else
        {
            x = 2;
        }
    }


    /// <summary>
    /// Compares the remainder of pos modulo 1, which keeps the sign of pos, with 0.001 and 0.999;
    /// dividing a float by 1 leaves firstNumber equal to pos.
    /// </summary>
    private float FixPosition(float pos)
    {
        float lastNumber = pos % 1;
        float firstNumber = pos / 1;
        if (lastNumber < 0.001f)
        {
            return firstNumber;
        }
        else if (lastNumber > 0.999f)
        {
            return firstNumber + 1;
        }
        return pos;
    }

    void UpdateCurrentSpin()
    {
        // Shows the text of the first item found exactly at y = 0.
        for (int i = 0; i < ListWheel.Count; i++)
        {
            if (ListWheel[i].transform.localPosition.y == 0)
            {
                Debug.Log(i);

                CurrentSpin.text = ListWheel[i].transform.Find("Text").GetComponent<Text>().text;
                return;
            }
        }
    }

    #region Button

    public void OnButtonBack()
    {
        // Ignored while spinning, so the screen cannot be left mid-spin.
        if (isSpin == true)
            return;
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowMain();
    }

    public void OnButtonSetting()
    {
        if (isSpin == true)
            return;
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowPopupSetting();
    }

    public void Spin()
    {
        if (isSpin == true)
            return;
        SoundController.instance.PlaySoundClick();

        // ReceiveGift == 1 marks the free spin as already used.
        if (CLobby.Instance.Me.ReceiveGift == 1)
        {
            CGui.Instance.ShowPopupOk("Out of move!");
            return;
        }
        SoundController.instance.PlaySoundSpin();
        // The reward request goes out before the animation begins.
        CPacketHandler.Instance.RequestFreeXu();
        isSpin = true;
        time = 0;
        x = 7.5f;
        // The float overload of Random.Range gives a countdown from 7 to 10.
        t = Random.Range(7f, 10f);
        CurrentSpin.text = "0";
        // Set locally at once, so a second tap is refused even before any server reply.
        CLobby.Instance.Me.ReceiveGift = 1;
        StartCoroutine(SpinWheel(time));


    }
    #endregion
    IEnumerator SpinWheel(float time)
    {

        yield return new WaitForSeconds(time);
    }
}
