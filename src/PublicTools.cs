/*
 * Shared helpers that reset an Animation to the first frame of a clip, format seconds as a clock
 * string, and shorten large ints with K, M or B.
 */
using UnityEngine;

public static class PublicTools
{
    public static void RestoreAnimation(Animation animation, string name)
    {
        // Playing the clip, sampling at time 0 and then disabling the state poses the object at
        // the clip's first frame and stops the clip from advancing.
        AnimationState animationState = animation[name];
        animation.Play(name);
        animationState.time = 0.0f;
        animationState.enabled = true;
        animation.Sample();
        animationState.enabled = false;
    }

    /// <summary>
    /// 时间转换，秒转00：00:00字符串格式
    /// </summary>
    /// <param name="second">秒</param>
    /// <returns></returns>
    public static string TransTimeSecondIntToString(int second)
    {
        string temp_str = string.Empty;

        //时
        int temp_hour = second / 3600;
        //分
        int temp_minute = second % 3600 / 60;
        //秒
        int temp_second = second % 60;

        // Hours appear only when nonzero: 3725 gives 01:02:05, while 125 gives 02:05.
        if (temp_hour > 0)
        {
            if (temp_hour < 10)
            {
                temp_str += "0" + temp_hour;
            }
            else
            {
                temp_str += temp_hour;
            }
            temp_str += ":";
        }

        if (temp_minute < 10)
        {
            temp_str += "0" + temp_minute;
        }
        else
        {
            temp_str += temp_minute;
        }


        temp_str += ":";

        if (temp_second < 10)
        {
            temp_str += "0" + temp_second;
        }
        else
        {
            temp_str += temp_second;
        }

        return temp_str;
    }

    /// <summary>
    /// int数据转换，显示用（K、M、B）
    /// </summary>
    /// <param name="point"></param>
    /// <returns></returns>
    public static string TransNumPointIntToString(object point)
    {
        string temp_str = string.Empty;

        // Only boxed ints are shortened; any other type, such as a long or a float, is returned
        // through ToString.
        if (point is int)
        {
            int temp_int = Mathf.Abs((int)point);
            float temp_valueB = (temp_int / 1000000000f);
            float temp_valueM = (temp_int % 1000000000) / 1000000f;
            float temp_valueK = (temp_int % 1000000) / 1000f;
            // Picks the largest unit whose whole part is at least one and truncates to one
            // decimal: 1234567 gives 1.2M, 1500 gives 1.5K and 999 stays 999.
            if (Mathf.FloorToInt(temp_valueB) >= 1)
            {
                temp_str = Mathf.FloorToInt(temp_int * 10f / 1000000000) / 10f + "B";
            }
            else if (Mathf.FloorToInt(temp_valueM) >= 1)
            {
                temp_str = Mathf.FloorToInt(temp_int * 10f / 1000000) / 10f + "M";
            }
            else if (Mathf.FloorToInt(temp_valueK) >= 1)
            {
                temp_str = Mathf.FloorToInt(temp_int * 10f / 1000) / 10f + "K";
            }
            else
            {
                temp_str = temp_int + string.Empty;
            }

            // The sign is taken from the original value and added in front of the formatted
            // absolute value, so -1500 becomes -1.5K.
            if ((int)point < 0)
            {
                temp_str = "-" + temp_str;
            }
        }
        else
        {
            temp_str = point.ToString();
        }

        return temp_str;
    }
}
