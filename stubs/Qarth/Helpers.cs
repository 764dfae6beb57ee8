// Replacement for the Qarth framework's small helpers, written from the game's calls.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Qarth
{
    public delegate void Run();

    public static class RandomHelper
    {
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }
    }

    public static class StringHelper
    {
        private static readonly string[] s_Units = { "", "K", "M", "B", "T", "aa", "bb", "cc", "dd", "ee", "ff", "gg" };

        /// <summary>Abbreviates by thousands: 999 stays "999", 1500 gives "1.5K", 2000000 gives "2M".</summary>
        public static string FormatBigMoney(BigInteger value)
        {
            System.Numerics.BigInteger n = System.Numerics.BigInteger.Parse(value.ToString());
            string sign = n < 0 ? "-" : "";
            n = System.Numerics.BigInteger.Abs(n);
            int unit = 0;
            System.Numerics.BigInteger scale = 1;
            while (n >= scale * 1000 && unit < s_Units.Length - 1)
            {
                scale *= 1000;
                unit++;
            }
            System.Numerics.BigInteger hundredths = n * 100 / scale;
            decimal shown = (decimal)hundredths / 100;
            return sign + shown.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + s_Units[unit];
        }

        public static string FormatBigBonus(BigInteger value)
        {
            return FormatBigMoney(value);
        }
    }

    public static class UIExtensions
    {
        public static RectTransform rectTransform(this Component component)
        {
            return component.transform as RectTransform;
        }

        public static Tween DoScrollHorizontal(this ScrollRect scrollRect, float position, float duration)
        {
            return DOTween.To(() => scrollRect.horizontalNormalizedPosition, v => scrollRect.horizontalNormalizedPosition = v, position, duration);
        }
    }

    /// <summary>Hands out sprites by name; there is no art, so each is a blank placeholder.</summary>
    public class ResLoader
    {
        public static ResLoader Allocate(string name)
        {
            return new ResLoader();
        }

        public Sprite FindSprite(string atlasName, string spriteName)
        {
            return new Sprite(spriteName);
        }
    }
}
