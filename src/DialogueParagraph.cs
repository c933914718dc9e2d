/*
 * Serializable data for one dialogue paragraph: its text, an optional voice clip, a portrait and
 * an image.
 */
using UnityEngine;

[System.Serializable]
public class DialogueParagraph
{
    public string Paragraph;
    public AudioClip ParagraphAudioClip;
    public Sprite IconSprite;
    public Sprite DialogueSprite;
}
