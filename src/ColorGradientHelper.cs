/*
 * Maps a fraction from 0 to 1 onto colors spaced evenly across that range. It blends the two
 * neighbouring colors linearly in all four channels, and a value of 1 or more returns the last
 * color.
 */
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// 颜色色阶帮助类
    /// </summary>
    public class ColorGradientHelper
    {
        /// <summary>
        /// 根据百分比计算实际插值颜色,首尾颜色不做插值
        /// </summary>
        /// <param name="colors">基础颜色数组</param>
        /// <param name="precent">计算百分比（0-1）</param>
        /// <returns></returns>
        public static Color CalcualteColor(Color[] colors,float precent)
        {
            if(precent>=1)
                return colors[colors.Length-1];

            // Width of one segment. For example, 3 colors give 0.5, so 0.75 falls in segment 1
            // with lerp 0.5, halfway from colors[1] to colors[2].
            float scale=1f/(colors.Length-1);

            //计算落在数组中的下标
            int index=(int)(precent/scale);
            if(index>=colors.Length-1)
                return colors[colors.Length-1];

            //插值去变化之前插值
            float beginPrecent=scale*index;

            float lerp=(precent-beginPrecent)/scale;//插值百分比

            Color beginColor=colors[index];
            Color endColor=colors[index+1];

            float t=1-lerp;

            float r=beginColor.r*t+endColor.r*lerp;
            float g=beginColor.g*t+endColor.g*lerp;
            float b=beginColor.b*t+endColor.b*lerp;
            float a=beginColor.a*t+endColor.a*lerp;

            return new Color(r,g,b,a);
        }
    }
}
