/*
 * Keeps two UI Text components showing the same string: setting Text writes both, but setting
 * Color tints only the normal one.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextShadow : MonoBehaviour
{
    [SerializeField] string text;
    [SerializeField] Text normal;
    [SerializeField] Text shadow;
    Color color;
    public string Text
    {
        get => text; set { text = value; if (normal) { normal.text = text; } if (shadow) { shadow.text = text; } }
    }

    public Color Color { get => color; set { color = value; if (normal) { normal.color = color; } } }
}
