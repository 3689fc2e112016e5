/*
 * A startup hook that loads saved feature settings; only the spotlight options are read from the
 * user config.
 */
using LANLAVAN.Model;

namespace LANLAVAN.Language
{
    /// <summary>
    /// 启动时读入保存的功能设置
    /// </summary>
    public static class ReadConfig
    {
        public static void LoadConfigs()
        {
            SpotLightInfo.ReadConfigInfo();
        }
    }
}
