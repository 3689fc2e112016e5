namespace SymeLia.Common.Authority
{
    /// <summary>
    /// Holds the function type, either set by the constructor or assigned after the default
    /// constructor.
    /// </summary>
    public class FunctionInfo
    {
        /// <summary>
        /// 相应功能类型
        /// </summary>
        public FunctionType FunctionType { get; set; }

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public FunctionInfo()
        {

        }

        /// <summary>
        /// 构造函数，初始化相应功能类型
        /// </summary>
        /// <param name="functionType"></param>
        public FunctionInfo(FunctionType functionType)
        {
            // The default constructor leaves FunctionType at the enum's zero value.
            this.FunctionType = functionType;
        }
    }
}
