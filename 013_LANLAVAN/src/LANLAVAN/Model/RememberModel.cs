/*
 * Plain holder pairing a position with a workbook, sheet and range address.
 */
namespace LANLAVAN.Model
{
	public class RememberModel
	{
		public int Posiztion
		{
			get;
			set;
		}

		public string WorkbookName
		{
			get;
			set;
		}

		public string SheetName
		{
			get;
			set;
		}

		public string RangeAddress
		{
			get;
			set;
		}
	}
}
