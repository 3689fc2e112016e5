/*
 * Holds one string address. Nothing else is stored or checked here.
 */
namespace LANLAVAN.Model
{
    public class ContentGotoModel
    {
        /// <summary>
        /// 跳转或覆盖区域地址
        /// </summary>
        public string Address { get; set; }

    }
}
