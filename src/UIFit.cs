/*
 * On Awake, rescales each listed RectTransform by the ratio of the UIManager's RectTransform size
 * to the configured defaultX and defaultY, so UIManager.Instance must already be set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFit : MonoBehaviour
{
    [SerializeField] RectTransform[] rectTransforms;
    [SerializeField] float defaultX;
    [SerializeField] float defaultY;

    private void Awake()
    {
        for (int i = 0; i < rectTransforms.Length; i++)
        {
            OnFit(rectTransforms[i]);
        }
    }
    void OnFit(RectTransform rectTransform)
    {
        // Example: width 200, manager width 540 and defaultX 1080 give 200 * 540 / 1080 = 100.
        float x = rectTransform.sizeDelta.x * UIManager.Instance.GetComponent<RectTransform>().sizeDelta.x / defaultX;
        float y = rectTransform.sizeDelta.y * UIManager.Instance.GetComponent<RectTransform>().sizeDelta.y / defaultY;
        rectTransform.sizeDelta = new Vector2(x, y);
    }
    void Update()
    {

    }
}
