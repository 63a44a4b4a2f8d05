/*
 * Shared palette of UI colors as public static Color fields, read through the class name. Unity
 * Color channels run from 0 to 1, so values written as n/255f express byte color values. An
 * omitted alpha defaults to 1, while customGray is black at 70% opacity.
 */
using UnityEngine;
namespace Velvomex.Renrevel.Utils
{
    public class ColorConstants
    {
        public static Color lightBlue = new Color(0.10192f, 0.58408f, 0.784f);

        public static Color darkBlue = new Color(0.04704f, 0.37240f, 0.51744f);

        public static Color darkPink = new Color(0.57624f, 0.33712f, 0.58016f);

        public static Color darkGreen = new Color(0.047058824f, 0.4f, 0.24313726f);

        public static Color darkYellow = new Color(1.0f, 0.65882355f, 0f);

        public static Color fillBarRed = new Color(0.8392157f, 0.36078432f, 0.30980393f);

        public static Color darkRed = new Color(0.69384f, 0.08624f, 0.08624f);

        public static Color customGray = new Color(0, 0, 0, 0.7f);

        public static Color customBlue = new Color(0.25872f, 0.7252f, 0.52136f, 1f);

        public static Color ResearchButtonDisableColor = new Color(64f / 255f, 64f / 255f, 64f / 255f);

        public static Color commonResearchButtonActiveColor = new Color(0, 82f / 255f, 54f / 255f);

        public static Color epicResearchButtonActiveColor = new Color(182f / 255f, 182f / 255f, 182f / 255f);

        /// <summary>
        /// Four sponsor colors picked by position, so valid indexes are 0 to 3; a larger index
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static Color[] sponsorColor = {
        
        new Color(0.21168f, 0.3528f, 0.588f),
        new Color(0.91728f, 0.32144f, 0.22736001f),
        new Color(0.16072f, 0.63896f, 0.9408f),
        new Color(0.3136f, 0.4508f, 0.59192f),
        };
    }
}
