/*
 * Counts the number shown in a Text down by one each second once BeginCount has been called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownForAnimation : MonoBehaviour
{

    [SerializeField]
    private Text countDownBegin;
    [SerializeField]
    private int countDownNow;


    private float time;
    private bool beginCount;

    // Start is called before the first frame update
    void Start()
    {
        // The starting value comes from the label, so its text must parse as an int or Start
        // throws.
        countDownNow = int.Parse(countDownBegin.text);

        time = 0;
        beginCount = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (beginCount)
        {
            time += GameData.Instance().DeltaTime;
            if (time > 1f)
            {
                // Subtracting one keeps the leftover fraction, so 1.25 becomes 0.25 and the ticks
                // stay on whole seconds.
                time--;
                countDownNow--;
                countDownBegin.text = countDownNow.ToString();
            }
        }
    }

    public void BeginCount()
    {
        beginCount = true;
    }
}
