/*
 * Shows a day banner: Play activates the object, sets the text and plays its animation, and
 * DayTipsOver hides the object again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_DayTips : MonoBehaviour
{
    [SerializeField]
    Text text;

    Animation Animation { get { return GetComponent<Animation>(); } }
    internal void DayTipsOver()
    {
        gameObject.SetActive(false);
    }

    internal void Play(string Word)
    {
        gameObject.SetActive(true);
        text.text = Word;
        Animation.Play();
    }
}
