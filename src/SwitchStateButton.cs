/*
 * Abstract base for a button with three visual states, each a separate child Button: UpdateState
 * shows the one matching a BtnSwitchType, hides the other two, stores the action for that state
 * and plays its entry animation. Clicks are forwarded to the action stored for the visible button,
 * and subclasses decide how progress, cooldown and percentage values are drawn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class SwitchStateButton : MonoBehaviour
{
    [SerializeField]
    protected Button Button_Press;
    [SerializeField]
    protected Button Button_Unpressible;
    [SerializeField]
    protected Button Button_Activation;
    [SerializeField]
    protected Text CoolProcessText;
    [SerializeField]
    protected Image Image_Bar;
    [SerializeField]
    protected Image image_ActivationBar;
    [SerializeField]
    protected Animation Animation;

    /// <summary>
    /// One action per state; UpdateState replaces only the one for the state it switches to, so the
    /// others keep whatever was stored earlier.
    /// </summary>
    private Action NormalAction;
    private Action UnpressibleAction;
    private Action ActivationAction;

    void Start ()
    {
        Button_Press.onClick.AddListener(NormalPress);
        Button_Activation.onClick.AddListener(ActivationPress);
        Button_Unpressible.onClick.AddListener(UnpressiblePress);
    }

    private void OnEnable()
    {
        // The activation bar is optional, so it is reset to empty only when assigned, while
        // Image_Bar is required and set full.
        if (image_ActivationBar)
        {
            image_ActivationBar.fillAmount = 0;
        }
        Image_Bar.fillAmount = 1;
        // Lets the subclass redraw its own progress display as full each time the button is
        // enabled.
        UpdateProcess(1);
    }

    private void UnpressiblePress()
    {
        if (UnpressibleAction!=null)
        {
            UnpressibleAction.Invoke();
        }
    }

    void ActivationPress()
    {
        if (ActivationAction != null)
        {
            ActivationAction.Invoke();
        }
    }

    void NormalPress()
    {
        Debug.Log("按钮回调");
        if (NormalAction != null)
        {
            NormalAction.Invoke();
        }
    }

    internal void UpdateState(BtnSwitchType btnSwitchType, Action action)
    {
        switch (btnSwitchType)
        {
            case BtnSwitchType.Normal:
                NormalAction = action;
                Button_Press.gameObject.SetActive(true);
                PlayAnim("UIEffect_PressAction");

                Button_Unpressible.gameObject.SetActive(false);
                Button_Activation.gameObject.SetActive(false);

                break;
            case BtnSwitchType.Unpressible:
                UnpressibleAction = action;
                Button_Press.gameObject.SetActive(false);
                Button_Unpressible.gameObject.SetActive(true);
                PlayAnim("UIEffect_UnpressibleAction");
                Button_Activation.gameObject.SetActive(false);

                break;
            case BtnSwitchType.Activation:
                ActivationAction = action;
                Button_Press.gameObject.SetActive(false);
                Button_Unpressible.gameObject.SetActive(false);
                Button_Activation.gameObject.SetActive(true);
                PlayAnim("UIEffect_ActivationPress");

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each of these swaps to the standing clip of one state after its entry clip.
    /// </summary>
    void OnPressEnterOver()
    {
        PlayAnim("UIEffect_PressStand");
    }

    void OnActivationEnterOver()
    {        
        PlayAnim("UIEffect_ActivationStand");        
    }

    void OnUnPressibleEnterOver()
    {        
        PlayAnim("UIEffect_UnpressibleStand");        
    }



    /// <summary>
    /// Searches the Animation component's states by name and, on a match, stops whatever plays,
    /// makes that state's clip the default and plays it; an unknown name does nothing.
    /// </summary>
    void PlayAnim(string str)
    {
        foreach (AnimationState state in Animation)
        {
            if (str.Equals(state.name))
            {
                Animation.Stop();
                Animation.clip = state.clip;
                Animation.Play();
            }
        }
    }


    /// <summary>
    /// 更新进度条
    /// </summary>
    internal abstract void UpdateProcess(float process);

    /// <summary>
    /// 更新CD进度条
    /// </summary>
    internal abstract void UpdateCDProcess(float process);

    internal abstract void UpdatePercentage(float During,float Remain);
}
