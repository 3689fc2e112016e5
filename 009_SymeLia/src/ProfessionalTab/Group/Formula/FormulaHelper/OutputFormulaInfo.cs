using System.Collections.Generic;

namespace  SymeLia.ProfessionalTab.Group.Formula.FormulaHelper
{
    /// <summary>
    /// 输出的公式信息
    /// </summary>
    public class OutputFormulaInfo
    {
        /// <summary>
        /// 是否动态数组
        /// </summary>
        public  bool IsDynamicArray { get; set; }

        /// <summary>
        /// 处理后的公式
        /// </summary>
        public string Formula { get; set; }

        /// <summary>
        /// 是否是数组
        /// </summary>
        public bool IsArray { get; set; }

        /// <summary>
        /// 数值类型
        /// </summary>
        public dynamic NumberFormatLocal { get; set; }

        /// <summary>
        /// 是否设置数值格式
        /// </summary>
        public bool IsSetNumberFormat { get; set; }
    }

    /// <summary>
    /// 参数信息
    /// </summary>
    public class ArgInfo
    {
        /// <summary>
        /// 参数
        /// </summary>
        public string ArgName { get; set; }
        /// <summary>
        /// 参数详情
        /// </summary>
        public string ArgDetail { get; set; }
    }

    /// <summary>
    /// 公式类型
    /// </summary>
    public class InputFormulaModel
    {
        /// <summary>
        /// 分类
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Descr { get; set; }
        /// <summary>
        /// 详情描述
        /// </summary>
        public string DetailDescr { get; set; }
        /// <summary>
        /// 参数描述
        /// </summary>
        public List<ArgInfo> Args { get; set; }

        /// <summary>
        /// 公式
        /// </summary>
        public string Formula { get; set; }
        /// <summary>
        /// 是否动态数组
        /// </summary>
        public bool IsDynamicArray { get; set; }
        /// <summary>
        /// 是否有可选参数
        /// </summary>
        public bool HasOptional { get; set; }

        /// <summary>
        /// 公式示例
        /// </summary>
        public string Sample { get; set; }

        /// <summary>
        /// 是否是数组
        /// </summary>
        public bool IsArray { get; set; }

        /// <summary>
        /// Returns Descr so a list or combo box that displays ToString shows the description; a
        /// null Descr gives null here.
        /// </summary>
        public override string ToString()
        {
            return this.Descr;
        }

        /// <summary>
        /// Neither format property is read in this class, and both stay null until set, unlike the
        /// flags, which default to false.
        /// </summary>
        public string NumberFormatIndex { get; set; }

        /// <summary>
        /// Kept as a plain string, so nothing here checks it is a valid number format.
        /// </summary>
        public string DefaultNumberFormat { get; set; }
    }
}
