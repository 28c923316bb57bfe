using System;
using System.Runtime.InteropServices;

namespace ToolboxLibrary
{
    /// <summary>
    /// Windows calls used by the controls: the fade animation shown when a control is shown or
    /// hidden.
    /// </summary>
    public class WinAPI
    {
        /// <summary>
        /// Animation of a control when it is shown or hidden.
        /// </summary>
        public enum FadeType
        {
            None,
            Blend,
            SlideLeftToRight,
            SlideRightToLeft,
            SlideTopToBottom,
            SlideBottomToTop,
            Center
        }

        public const int AW_HOR_POSITIVE = 0x00000001;
        public const int AW_HOR_NEGATIVE = 0x00000002;
        public const int AW_VER_POSITIVE = 0x00000004;
        public const int AW_VER_NEGATIVE = 0x00000008;
        public const int AW_CENTER = 0x00000010;
        public const int AW_HIDE = 0x00010000;
        public const int AW_SLIDE = 0x00040000;
        public const int AW_BLEND = 0x00080000;

        /// <summary>
        /// Animates a window as it is shown or hidden.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool AnimateWindow(IntPtr hWnd, int dwTime, int dwFlags);

        /// <summary>
        /// Returns the AnimateWindow flags that show the control, or hide it when visible is
        /// false; 0 for None.
        /// </summary>
        public static int GetFadeFlag(FadeType fadeType, bool visible)
        {
            int flags;
            switch (fadeType)
            {
                case FadeType.Blend:
                    flags = AW_BLEND;
                    break;
                case FadeType.SlideLeftToRight:
                    flags = AW_SLIDE | AW_HOR_POSITIVE;
                    break;
                case FadeType.SlideRightToLeft:
                    flags = AW_SLIDE | AW_HOR_NEGATIVE;
                    break;
                case FadeType.SlideTopToBottom:
                    flags = AW_SLIDE | AW_VER_POSITIVE;
                    break;
                case FadeType.SlideBottomToTop:
                    flags = AW_SLIDE | AW_VER_NEGATIVE;
                    break;
                case FadeType.Center:
                    flags = AW_CENTER;
                    break;
                default:
                    return 0;
            }
            return visible ? flags : flags | AW_HIDE;
        }

        /// <summary>
        /// Sets fadeType to the value of that name; any other string gives None.
        /// </summary>
        public static void SetFadeFromString(string fade, ref FadeType fadeType)
        {
            fadeType = FadeType.None;
            foreach (FadeType value in Enum.GetValues(typeof(FadeType)))
            {
                if (value.ToString() == fade)
                    fadeType = value;
            }
        }

        /// <summary>
        /// Returns the name of fadeType.
        /// </summary>
        public static string GetFadeString(FadeType fadeType)
        {
            return fadeType.ToString();
        }

        /// <summary>
        /// Returns the names of all the fade types, separated by "|".
        /// </summary>
        public static string GetAllFadeString()
        {
            return string.Join("|", Enum.GetNames(typeof(FadeType)));
        }
    }
}
