/*
 * A custom attribute, allowed on any target kind, that holds one name string; the constructor sets
 * it once, and Name exposes it read-only.
 */
using System;

namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    /// <summary>
    /// 界面上显示的名称（查找替换的选项类、属性、枚举值）
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class UIFunctionAttribute : Attribute
    {
        public UIFunctionAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
