/*
 * Holds the spotlight options as static properties with defaults: off, rows and columns on, and an
 * empty colour. ReadConfigInfo overwrites each one from its own user-config key when the stored
 * text parses.
 */
using System.Drawing;
using LANLAVAN.Language;

namespace LANLAVAN.Model
{
    /// <summary>
    /// 聚光灯设置：是否开启、颜色、是否高亮行/列。保存在用户配置中，启动时由 ReadConfig 读入。
    /// </summary>
    public static class SpotLightInfo
    {
        public static bool IsOpen { get; set; }

        public static Color CurrentColor { get; set; }

        /// <summary>
        /// 高亮所在行
        /// </summary>
        public static bool Row { get; set; } = true;

        /// <summary>
        /// 高亮所在列
        /// </summary>
        public static bool Column { get; set; } = true;

        /// <summary>
        /// 从用户配置读入设置；没有保存过的项保持原值
        /// </summary>
        public static void ReadConfigInfo()
        {
            bool flag;
            int color;
            // bool.TryParse accepts "True" or "false" in any case. A missing or unparsable value
            // leaves the property as it was.
            if (bool.TryParse(UserConfigHelper.GetValue("SpotLightIsOpen"), out flag)) IsOpen = flag;
            if (bool.TryParse(UserConfigHelper.GetValue("SpotLightRow"), out flag)) Row = flag;
            if (bool.TryParse(UserConfigHelper.GetValue("SpotLightColumn"), out flag)) Column = flag;
            // The colour is stored as a signed ARGB int: for example, -65536 is 0xFFFF0000, which
            // is opaque red.
            if (int.TryParse(UserConfigHelper.GetValue("SpotLightColor"), out color)) CurrentColor = Color.FromArgb(color);
        }
    }
}
