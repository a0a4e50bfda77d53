// Stand-in for the control suite's missing bar button types that grid and navigator click events carry:
// the button kinds and a button of one kind. Written from the callers in 001 and 008.
namespace DevExpress.Web.ASPxDataControls {
	public enum BarButtonType {
		MoveFirst, MovePrevPage, MovePrev, ChangePageSize, MoveNext, MoveNextPage, MoveLast, PageIndexes, GoToPage,
		SelectPage, InsertRow, AppendRow, EditRow, DeleteRow, Refresh, Post, Cancel, Search, Custom
	}
	/// <summary>Order as BarStatusSection.cs indexes its arrays by it.</summary>
	public enum BarStatusSectionType { Status, PageIndex, PageCount, VisibleInterval, TotalVisible, TotalRows, RecordCount, Custom }
}
