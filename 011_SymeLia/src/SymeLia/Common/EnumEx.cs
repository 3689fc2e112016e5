using System;

namespace SymeLia.Common
{
    /// <summary>
    /// Values match the major version numbers Excel reports. Example: Excel 2013 is 15.
    /// Excel2016_19 covers 2016 and 2019, which share 16.
    /// </summary>
    public enum ExcelVersion
    {
        Excel2007 = 12,
        Excel2010 = 14,
        Excel2013 = 15,
        Excel2016_19 = 16,
        /// <summary>
        /// 17 is the value given to versions after those covered by 16.
        /// </summary>
        Excel2019Plus = 17,
    }

    /// <summary>
    /// Et stands for the WPS spreadsheet process, compared with Excel at 0.
    /// </summary>
    public enum ProcessType
    {
        Excel = 0,
        Et = 1
    }

    /// <summary>
    /// Names follow the optional arguments of Workbooks.Open; the values are implicit and start at
    /// 0 in declared order, so reordering changes them.
    /// </summary>
    public enum Workbook_Open_Args_Type
    {
        // 按指定外部引用方式的设置来更新链接  
        UpdateLinks,

        // 以只读模式打开  
        ReadOnly,

        // 指定分列符  
        Format,

        // 打开的密码  
        Password,
        /// <summary>  
        /// 写保留权限的密码  
        /// 在如下条件下,如果该参数不给定  
        /// 则Excel会提示用户给定一个密码  
        /// 1.源文件写保留权限  
        /// 2.以存储权限打开  
        /// 3.但不提供IgnoreReadOnlyRecommended选项  
        /// </summary>  
        WriteResPassword,

        /// <summary>  
        /// 当Excel以源文件具有写保留权限打开  
        /// 并且不提供写保留权限密码时  
        /// 不使用此选项将以只读方式打开文档  
        /// 如果提供此属性则Excel忽略源文件的写保留权限直接以存储方式打开  
        /// 不提供密码也不会报错  
        /// </summary>  
        IgnoreReadOnlyRecommended,

        /// <summary>  
        /// 说明电子表格来源  
        /// 有效选项包括xlWindows和xlMacintosh（创建于Windows操作系统还是苹果Apple机）。  
        /// </summary>  
        Origin,

        /// <summary>  
        /// 用来修饰文件格式为xlDelimited的情况  
        /// 此处应传入一个delimiter类型的数据  
        /// 各种delimiter类型包括  
        /// xlTabDelimited  
        /// xlSemicolonDelimited  
        /// xlCommaDelimited  
        /// xlSpaceDelimited  
        /// </summary>  
        Delimiter,

        /// <summary>  
        /// 编辑模式打开，有效选项包括：  
        /// True局域网打开  
        /// False   只能本机打开  
        /// 当存储方式改为 true后局域网中的其他机器能够看到打开的内容  
        /// 而所有产生的改变也只能在新打开的机器中看到。  
        /// </summary>  
        /// <remarks>  
        /// 更加有趣检验方法是当新打开的机器使用SetValue进行了写能在原文件中通过调用Reload()重载文件而在WorkBook中看到结果，  
        /// 但原文件中的所有操作却不会更新到新打开机器中的WorkBoook中。  
        /// </remarks>  
        Editable,

        /// <summary>  
        /// 当该属性为True且文件不能以只读方式打开时  
        /// Excel给调用的应用程序发送一个FileOpenComplete消息，  
        /// 如果属性为 False或文件能够以只读方式打开将发送FilePreOpen消息。  
        /// </summary>  
        Notify,

        /// <summary>  
        /// 指定转换器类型传入Long类型数据  
        /// 该数据来自于电子表格支持的转换器  
        /// 可以从Excel中Workbooks.OpenText枚举该值  
        /// </summary>  
        Converter,

        /// <summary>  
        /// 决定是否将打开的文件添加到最近打开的文件列表。  
        /// true默认值添加  
        /// </summary>  
        AddToMru,

        /// <summary>  
        /// 决定在打开时是否保存到Excel的Local语言设置  
        /// </summary>  
        /// <remarks>false 默认值使用VBA的USA语言设置</remarks>  
        Local,

        /// <summary>  
        /// CorruptLoad 属性  
        /// 测试过没有效果  
        /// 是在加载有损坏时选择这些说明  
        /// xlNormalLoad：正常，所有 Excel 的现有的选项和设置都有效，使用如果电子表格损坏，用户将收到一个出现恢复模式的报告。  
        /// xlRepairFile：修复文件，如果文件被损坏，Excel 以修复模式打开文件，用户不报告出错。  
        /// xlExtractData：抽取数据，打开文件时，提取该文件的数据作为值。  
        /// 个人建议 使用 xlRepairFile，这样才是最安全的，并防止在客户机中存在有一些显示报错。  
        /// </summary>  
        CorruptLoad,
    }
}
