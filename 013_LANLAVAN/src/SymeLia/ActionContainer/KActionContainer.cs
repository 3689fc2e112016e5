using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using SymeLia.Common.IKActions;
using SymeLia.ProfessionalTab;

using log4net;

namespace SymeLia.ActionContainer
{
    /// <summary>
    /// K动作容器
    /// </summary>
    public static class KActionContainer
    {
        /// <summary>
        /// Runs once, before the first GetActionInstance call, and after Entry.Load. Only
        /// assemblies already loaded at this point whose full name starts with "SymeLia" are
        /// scanned. A type qualifies only if it implements IKAction and derives from KActionBase.
        /// </summary>
        static KActionContainer()
        {
            Entry.Load();

            var typeOfIKAction = typeof(IKAction);
            var typeOfKActionBase = typeof(KActionBase);
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (false == assembly.FullName.StartsWith("SymeLia")) continue;

                foreach (Type type in assembly.GetTypes())
                {
                    if ((false == typeOfIKAction.IsAssignableFrom(type)) || (false == type.IsSubclassOf(typeOfKActionBase))) continue;

                    foreach (object obj in type.GetCustomAttributes(typeof(KActionUIAttribute), true))
                    {
                        var attr = obj as KActionUIAttribute;
                        if (null == attr) continue;

                        foreach (string id in attr.Ids.Split(';'))
                        {
                            // Ids are separated by ';'. A trailing ';' adds an empty id. The same
                            // id on two types makes Add throw, which fails the type initializer,
                            // and every later use then throws TypeInitializationException.
                            s_typesDict.Add(id, type);
                        }
                    }
                }
            }
            s_isInit = true;
        }

        /// <summary>
        /// 获取ID关联的动作对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static IKAction GetActionInstance(string id)
        {
            // Instances are created lazily and then cached per id. An id with no registered type
            // throws KeyNotFoundException.
            if (false == s_actionsDict.Keys.Contains(id))
            {
                s_actionsDict.Add(id, (IKAction)Activator.CreateInstance(s_typesDict[id]));
            }
            return s_actionsDict[id];
        }

        #region 成员变量

        private static readonly Dictionary<string, Type> s_typesDict = new Dictionary<string, Type>();
        private static readonly Dictionary<string, IKAction> s_actionsDict = new Dictionary<string, IKAction>();
        private static bool s_isInit = false;
        #endregion
    }
}
