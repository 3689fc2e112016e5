/*
 * Maps a ribbon control Id to an image by reading the Id as a ResourcePathNameDict name. Any Id
 * that does not parse gets the default icon instead.
 */
using Microsoft.Office.Core;
using System.Drawing;

using SymeLia.Common.KResources;
using System;

using log4net;
using System.Reflection;
using SymeLia.ProfessionalTab;

namespace SymeLia.RibbonUI
{
    /// <summary>
    /// Ribbon
    /// </summary>
    public static class Ribbon4Icon
    {
        #region 获取图标

        public static Bitmap GetShowIcon(string id)
        {
            try
            {
                // Enum.Parse is case-sensitive. An Id that is not a ResourcePathNameDict name
                // throws, is logged, and leads to 默认图标 being returned.
                return Resources.GetResource((ResourcePathNameDict)Enum.Parse(typeof(ResourcePathNameDict), id));

            }
            catch (Exception err)
            {
                log.Error(err);
                return Resources.GetResource(ResourcePathNameDict.默认图标);
            }
        }
        #endregion
        #region 成员变量

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

    }
}
