// Stand-in for the control suite's missing editor enums, the list-item comparer and the read-only data source that the run-time files
// of 001 name. Written from those callers.
using System;

namespace DevExpress.Web.ASPxDataControls {
	public enum TextMode { Text, Password }
	public enum NumberOnError { Undo, Null }
	public enum DateOnError { Undo, Null, Today }
	public enum DropDownListStyle { DropDownList, DropDown }
	public enum BinaryImageContentType { Jpeg, Gif, Png, Bmp }
	public enum ProcessingMode { Server, Client, Intermediate }
	public enum LookAndFeelStyleKind { Control, Editor, Lable, Popup, Calendar, Button }

}

namespace DevExpress.Web.ASPxDataControls {
	/// <summary>Orders list items by their text (case-insensitive, current culture).</summary>
	public class LookupItemsComparer : System.Collections.IComparer {
		public int Compare(object x, object y) {
			return string.Compare(((EditorListItem)x).Text, ((EditorListItem)y).Text, true, System.Globalization.CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// A data source over an object and a member name, for a list that is given a data object rather
	/// than a data source control: a DataSet's table of that name (or its first), a list source's list,
	/// or the enumerable itself. (The framework's class of this name is not public.)
	/// </summary>
	public class ReadOnlyDataSource : System.Web.UI.IDataSource {
		readonly object dataSource;
		readonly string dataMember;
		public ReadOnlyDataSource(object dataSource, string dataMember) {
			this.dataSource = dataSource;
			this.dataMember = dataMember ?? "";
		}
		event EventHandler System.Web.UI.IDataSource.DataSourceChanged { add { } remove { } }
		public System.Web.UI.DataSourceView GetView(string viewName) {
			object data = dataSource;
			System.Data.DataSet ds = data as System.Data.DataSet;
			if (ds != null) {
				if (dataMember != "") data = ds.Tables.Contains(dataMember) ? ds.Tables[dataMember] : null;
				else data = ds.Tables.Count > 0 ? ds.Tables[0] : null;
				if (data == null) return null;
			}
			System.ComponentModel.IListSource listSource = data as System.ComponentModel.IListSource;
			if (listSource != null) data = listSource.GetList();
			return new View(this, viewName, data as System.Collections.IEnumerable);
		}
		public System.Collections.ICollection GetViewNames() { return new string[] { dataMember }; }

		class View : System.Web.UI.DataSourceView {
			readonly System.Collections.IEnumerable data;
			public View(System.Web.UI.IDataSource owner, string name, System.Collections.IEnumerable data) : base(owner, name ?? "") { this.data = data; }
			protected override System.Collections.IEnumerable ExecuteSelect(System.Web.UI.DataSourceSelectArguments arguments) { return data; }
		}
	}
}
