/*
 * Loads bitmap resources from the Resources folder next to the add-in dll. Each file name comes
 * from the PathName attribute on the matching ResourcePathNameDict member, and every loaded bitmap
 * is cached so each member's file is read once per process.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using SymeLia.Common.KAssemblyInfo;

namespace SymeLia.Common.KResources
{
    /// <summary>
    /// 图片资源：插件 dll 目录下 Resources 目录中、由 ResourcePathNameDict 成员的 PathName 指定的文件。
    /// 文件不存在时抛出异常（调用方按需要改用默认图标）。
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Guarded by a lock on itself, so concurrent first requests neither load a file twice nor
        /// corrupt the dictionary. Cached bitmaps are shared by all callers, so disposing one
        /// breaks later users.
        /// </summary>
        private static readonly Dictionary<ResourcePathNameDict, Bitmap> s_cache = new Dictionary<ResourcePathNameDict, Bitmap>();

        public static Bitmap GetResource(ResourcePathNameDict resource)
        {
            lock (s_cache)
            {
                Bitmap bitmap;
                if (!s_cache.TryGetValue(resource, out bitmap))
                {
                    PathName pathName = typeof(ResourcePathNameDict).GetField(resource.ToString()).GetCustomAttribute<PathName>();
                    string file = Path.Combine(KDllHelper.GetDllPath(), "Resources", pathName.Name);
                    if (!File.Exists(file))
                    {
                        // This is thrown before anything is cached, so a missing file is looked
                        // for again on the next call.
                        throw new FileNotFoundException("图片资源不存在", file);
                    }
                    bitmap = new Bitmap(file);
                    s_cache[resource] = bitmap;
                }
                return bitmap;
            }
        }
    }
}
