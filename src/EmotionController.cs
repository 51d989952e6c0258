/*
 * Builds the emote picker on Start. It places 28 copies of EmotionSample under ObjectEmotion in a
 * grid of 7 columns, each showing the Emotions sprite at the same index the chat uses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EmotionController : MonoBehaviour {
    public List<Sprite> Emotions;
    public GameObject EmotionSample;
    public GameObject ObjectEmotion;
    public float StartX;
    public float StartY;
    public float SpaceX;
    public float SpaceY;
    public static EmotionController instance = null;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    // Use this for initialization
    void Start () {
        ShowListEmotion();
    }

    // Update is called once per frame
    void Update () {

    }
    public void ShowListEmotion()
    {
        // Emotions must hold at least 28 sprites, or the indexer throws.
        for (int i = 0; i <28; i++)
        {
            GameObject emote = Instantiate(EmotionSample);
            emote.transform.SetParent(ObjectEmotion.transform);
            if (i < 10)
            {
                // Names are padded to two digits, Emo00 to Emo27.
                emote.name = "Emo" + "0" + i;
            }
            else emote.name = "Emo" + i;
            emote.transform.GetComponentInChildren<Image>().sprite = Emotions[i];
            // Example: i = 9 gives column 2 and row 1, so the emote sits at (StartX + 2·SpaceX,
            // StartY − SpaceY).
            emote.transform.localPosition = new Vector3(StartX + SpaceX * (i % 7), StartY - (SpaceY * (i / 7)), 0);
            emote.transform.localScale = Vector3.one;
        }
    }
}
