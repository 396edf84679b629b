/*
 * Flies a coin or gem icon along a MovePath to a target. When the flight ends, it reports its
 * value once and destroys itself.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

internal class GoldEntity : AMonoEntity
{
    [SerializeField]
    private TweenTransform tween;

    public int MyValue;

    [SerializeField] private Image icon;

    [SerializeField] private float delay;
    [SerializeField] private bool isDelay;

    private System.Action<int> finish;

    private bool isstartTween = false;

    private MovePath movePath;

    public override void Init()
    {

    }

    public override void OnDestroyed()
    {
        TweenOver();
    }

    internal void SetMovePath(MovePath movePath)
    {
        this.movePath = movePath;
    }


    /// <summary>
    /// SetMovePath must run first, because the path is used here without a null check.
    /// </summary>
    public void StartTween(bool rotate, Sprite sprite, int index, Transform target, System.Action<int> action)
    {
        this.finish = action;
        icon.sprite = sprite;

        movePath.SetTarget(transform);
        if (!rotate)
        {
            icon.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
        icon.GetComponent<TweenRotation>().enabled = rotate;
        movePath.SetFromPointAndEndPoint(transform.position, target.position);
        movePath.SetOnFinished(TweenOver);
        if (isDelay)
        {
            // Delays are staggered by index: index 3 with a delay of 0.5 waits 1.8, and large
            // indexes stop at the cap of 5.
            movePath.SetDelay(Mathf.Clamp(1 + index * 0.1f + delay, 0, 5));
        }
        else
        {
            movePath.SetDelay(0);
        }
        movePath.Play();
    }

    public void TweenOver()
    {
        if (finish != null)
        {
            finish(MyValue);
            // Clearing the callback before DestroyEntity means the TweenOver call from OnDestroyed
            // finds no callback, so the value is paid only once. An entity destroyed mid-flight
            // still pays through OnDestroyed.
            finish = null;
            DestroyEntity();
        }
    }

    [ContextMenu("SetUp")]
    public void SetUp()
    {
        Debug.Log(transform.position);
        Debug.Log(transform.GetComponent<RectTransform>().position);
        Debug.Log(transform.GetComponent<RectTransform>().localPosition);
    }
}
