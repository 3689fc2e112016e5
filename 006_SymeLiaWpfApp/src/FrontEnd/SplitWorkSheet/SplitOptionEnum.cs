using SymeLia.WpfApp.Common.SplitWorksheet;
using log4net;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.WpfApp.FrontEnd.SplitWorkSheet
{
	/// <summary>
	/// Where the split pieces are stored; each value picks one output layout.
	/// </summary>
	public enum SplitOptionEnum
	{
		/// <summary>
		/// 拆解出来的工作表都存放在当前工作簿中
		/// </summary>
		AllSplitItemSaveasCurrentWorkbook,

		/// <summary>
		/// 将拆解出来的都放在不同的工作簿，但是感觉此法并不好，占用太多相应的资源
		/// </summary>
		AllSplitItemSaveasNewWorkbook,

		/// <summary>
		/// 所有的拆出来的工作表都存放在一个工作簿的多个工作表中
		/// </summary>
		AllSplitItemSaveasAddWorkbook,

		/// <summary>
		/// 同一主键的数据放在一个工作簿，其中细分字段数据分别存放在该工作簿的不同工作表中
		/// </summary>
		ParimaryField2NewWorkbook_MinorField2Worksheet
	}//ENd of 'SplitOptionEnum
}
