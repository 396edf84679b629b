using System;
using UnityEngine;

namespace OSGGG
{
    /// <summary>
    /// 倒计时功能
    /// </summary>
    public class Timer
    {

        /// <summary>
        /// Forward mode counts time up from 0 to During. Reverse mode counts it down from During to
        /// 0.
        /// </summary>
        private float time;

        private float during;
        internal Action ActionSpeedOver; //计时完成回调函数
        internal Action<float> process;//计时过程中的回调

        /// <summary>
        /// 计时监听
        /// </summary>
        internal Action<float> processNum;

        /// <summary>
        /// 期间更换接受对象
        ///（与进行时间相关的公共变量，当另一个对象变化）
        /// </summary>
        internal Action<float, float> remainMax;

        /// <summary>
        /// 判断是否已经开始为真
        /// </summary>
        private bool isPlay;
        /// <summary>
        /// 判断是否已经暂停为真
        /// </summary>
        private bool isPause;
        /// <summary>
        /// 倒计时累加
        /// </summary>
        private bool forward = true;

        /// <summary>
        /// 
        /// 静息状态
        /// 
        /// </summary>
        public Timer()
        {

        }
        /// <summary>
        /// 
        /// 暂停地获取或获取程序。
        /// 
        /// </summary>
        public bool IsPause
        {
            get
            {
                return isPause;
            }
        }
        /// <summary>
        /// 
        /// 获取或获取程序
        /// 
        /// </summary>
        public bool IsPlay
        {
            get
            {
                return isPlay;
            }
        }
        /// <summary>
        /// 
        /// 获取或获取程序转发
        /// 
        /// </summary>
        public bool Forward
        {
            get
            {
                return forward;
            }
        }
        /// <summary>
        /// 
        /// 获取或设置延续公共变量，确定差值。
        /// 
        /// 当设置，如果计算出流逝的延续与动作差大于0，且是倒计时模式且发生偏差
        /// 计时器时间就与大于0的差值相关。
        /// </summary>
        internal float During
        {
            get
            {
                return during;
            }
            set
            {
                // In countdown mode, changing During shifts the remaining time by the same amount.
                // For example, going from 10 to 15 with 4 s left leaves 9 s. In forward mode only
                // the target moves.
                var oldDuring = during;
                during = value;
                var difference = Mathf.Abs(during - oldDuring);
                if (difference > 0 && !Forward)
                    time = time + during - oldDuring;
            }
        }
        /// <summary>
        /// 
        /// 上去公共变量
        /// 
        /// </summary>
        public float Time
        {
            get
            {
                return time;
            }
        }
        /// <summary>
        /// 
        /// 逻辑结束处理器与IsPlay为真
        /// 
        /// </summary>
        internal void Done()
        {
            // Acts only on a running timer, paused or not. It jumps to the end value, fires the
            // completion callback once, then stops.
            if (IsPlay)
            {
                if (Forward) time = During;
                else time = 0;

                isPlay = false;
                if (ActionSpeedOver != null) {
                    // Clearing before the call makes completion one-shot, so the callback must be
                    // set again before each run, and it may do so itself.
                    Action action = ActionSpeedOver;
                    ActionSpeedOver = null;
                    action();
                };
            }
        }

        /// <summary>
        /// 暂定倒计时
        /// </summary>
        internal void Pause()
        {
            isPause =true;
        }

        /// <summary>
        /// 继续倒计时
        /// </summary>
        internal void Continue()
        {
            isPause = false;
        }

        /// <summary>
        /// 开始顺向计时        
        /// </summary>
        internal void PlayForward()
        {
            // Restarting resets time and clears pause but keeps every callback.
            time = 0;
            isPlay = true;
            forward = true;
            isPause = false;
        }
        /// <summary>
        /// 
        /// 由计时器逻辑处理与间隔/更新状态栏
        /// 
        /// </summary>
        /// <param name="deltaTime"></param>
        internal void Update(float deltaTime)
        {
            // Stopped or paused timers ignore deltaTime entirely, so paused time is never made up
            // later.
            if (!IsPlay || IsPause) return;
            if (Forward)
            {
                // With During 0 nothing ticks and the timer stays playing. time can overshoot
                // During by part of a frame: with During 2, time 1.9 and a step of 0.2, process
                // receives 1.05.
                if (time < During)
                {
                    //递增计数器
                    time += deltaTime;
                    //侦听器不为空
                    if (process != null)
                        //计算纠错
                        process(time / During);

                    if (processNum != null)
                        processNum(time);
                    // remainMax gets (total, remaining). In forward mode, remaining can dip below
                    // zero on the last frame.
                    if (remainMax != null)
                        remainMax(During, During - time);

                    //如果超出时间
                    if (time >= During)
                    {
                        
                        // The progress callbacks above run first, so listeners see the final value
                        // before completion fires. The timer stops and the callback is cleared
                        // before it runs, so the callback may restart it with a new one.
                        isPlay = false;
                        if (ActionSpeedOver != null)
                        {
                            Action action = ActionSpeedOver;
                            ActionSpeedOver = null;
                            action();
                        }
                       
                    }
                }
            }
            else
            {
                // In reverse, process falls from 1 toward 0, and remainMax receives time itself as
                // the remaining value.
                if (time > 0)
                {
                    //递减计数器
                    time -= deltaTime;
                    //侦听器不为空
                    if (process != null)
                        //计算纠错
                        process(time / During);

                    if (processNum != null)
                        processNum(time);
                    if (remainMax != null)
                        remainMax(During, time);

                    //如果超出时间
                    if (time <= 0)
                    {
                        isPlay = false;
                        if (ActionSpeedOver != null)
                        {
                            Action action = ActionSpeedOver;
                            ActionSpeedOver = null;
                            action();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 
        /// 开始倒计时
        /// 
        /// </summary>
        internal void PlayReverse()
        {
            // Set During before calling this, since the countdown starts from the current During.
            // With During 0 it never ticks and completion never fires.
            time = During;
            isPlay = true;
            forward = false;
            isPause = false;
        }  
    }
}
