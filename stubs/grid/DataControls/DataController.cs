// Stand-in for the control suite's missing data controller (ASPxDataController) and its enums: it holds
// a data source (a DataView, DataTable, DataSet or any list), makes one DataControllerRow per record and
// reads and writes the records' fields by name, so that a row's indexer reaches the data source.
// Written from its callers in 001 (DataControllerRow, DataControllerColumn, the column collection) and
// from what the grid in 014 needs; it is not the suite's code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using DevExpress.Web.ASPxDataControls.Internal;

namespace DevExpress.Web.ASPxDataControls {
	public enum SortingOrder { None, Ascending, Descending }
	/// <summary>How much to rebuild on DataBind; every value rebuilds the rows from the data source.</summary>
	public enum Rebind { No, Yes, None, All, GroupsWithPageInfo }
	public enum DataMode { Browse, Edit }
	public enum PartialSearchMode { Off, BeginsWith }

	public interface IDataControllerOwner { }

	[ToolboxItem(false)]
	public class ASPxDataController : Component {
		readonly IDataControllerOwner owner;
		readonly DataControllerColumnCollection columns;
		readonly ArrayList sortedColumns = new ArrayList();
		readonly DataControllerRowArray rows = new DataControllerRowArray();
		object dataSource;
		bool autoDataSourceChanging = true;

		public ASPxDataController(IDataControllerOwner owner) {
			this.owner = owner;
			columns = new DataControllerColumnCollection(this);
		}
		public const string DataControllerClientScriptObjectClass = "ASPxClientDataController";
		public IDataControllerOwner DataControllerOwner { get { return owner; } }
		ProcessingMode processingMode = ProcessingMode.Server;
		/// <summary>Where the rows are worked on: on the server (post-backs) or in the browser.</summary>
		public ProcessingMode ProcessingMode { get { return processingMode; } set { processingMode = value; } }
		/// <summary>The ID of the controller's client object: its site name, or the owner control's render ID.</summary>
		public string RenderID {
			get {
				if (Site != null) return Site.Name;
				ASPxWebControlBase control = owner as ASPxWebControlBase;
				return control != null ? control.RenderID : "";
			}
		}
		/// <summary>A controller owned by a control is there for others while that control is visible.</summary>
		public bool IsVisible() {
			System.Web.UI.Control control = owner as System.Web.UI.Control;
			return control == null || Utils.IsVisible(control);
		}
		public DataControllerColumnCollection Columns { get { return columns; } }
		public ArrayList SortedColumns { get { return sortedColumns; } }
		public bool AutoDataSourceChanging {
			get { return autoDataSourceChanging; }
			set { autoDataSourceChanging = value; }
		}
		public object DataSource {
			get { return dataSource; }
			set { dataSource = value; }
		}
		public new bool DesignTime { get { return base.DesignMode; } }
		public int RowCount { get { return rows.Count; } }
		public DataControllerRow GetRow(int index) { return rows[index]; }
		public int IndexOf(DataControllerRow row) { return rows.IndexOf(row); }
		public DataControllerColumn ColumnByFieldName(string fieldName) { return columns.ColumnByFieldName(fieldName); }
		public virtual bool GetIsNull() { return false; }

		/// <summary>The records of the data source: a DataSet gives its first table's view, a table its default view.</summary>
		public static IEnumerable GetRecords(object dataSource) {
			DataSet ds = dataSource as DataSet;
			if (ds != null) dataSource = ds.Tables.Count > 0 ? ds.Tables[0] : null;
			DataTable table = dataSource as DataTable;
			if (table != null) return table.DefaultView;
			IListSource listSource = dataSource as IListSource;
			if (listSource != null) return listSource.GetList();
			return dataSource as IEnumerable;
		}

		/// <summary>Rebuilds the rows (one a record) and the columns (one a field) from the data source.</summary>
		public virtual void DataBind(Rebind rebind) {
			rows.Clear();
			columns.BeginUpdate();
			try {
				columns.Clear();
				IEnumerable records = GetRecords(dataSource);
				if (records == null) return;
				PropertyDescriptorCollection props = records is ITypedList ? ((ITypedList)records).GetItemProperties(null) : null;
				foreach (object record in records) {
					if (props == null) props = TypeDescriptor.GetProperties(record);
					rows.Add(new DataControllerRow(this, record));
				}
				if (props != null)
					foreach (PropertyDescriptor prop in props)
						columns.Add(new DataControllerColumn(this, prop));
			} finally {
				columns.CancelUpdate();
			}
		}
		public virtual void SynchronizeDataState() { }
		public virtual void SynchronizeState() { }

		public object GetRowValue(object record, int index) {
			return GetRowValue(record, columns[index].DataField);
		}
		public object GetRowValue(object record, string fieldName) {
			DataControllerRow row = record as DataControllerRow;
			if (row != null) {
				DataControllerColumn column = ColumnByFieldName(fieldName);
				object value = column != null ? row.GetValue(column.Index) : null;
				return value ?? GetRowValue(row.DataSourceItem, fieldName);
			}
			if (record == null) return null;
			DataRowView view = record as DataRowView;
			if (view != null) return view.Row.Table.Columns.Contains(fieldName) ? view.Row[fieldName] : null;
			PropertyDescriptor prop = TypeDescriptor.GetProperties(record).Find(fieldName, true);
			if (prop == null) throw new ArgumentException("No field \"" + fieldName + "\" in the data source.");
			return prop.GetValue(record);
		}
		public void SetRowValue(object record, int index, object value) {
			SetRowValue(record, columns[index].DataField, value);
		}
		/// <summary>Writes straight to the record (for a DataRowView, to its DataRow, so that the view and the table see it at once).</summary>
		public void SetRowValue(object record, string fieldName, object value) {
			DataRowView view = record as DataRowView;
			if (view != null) {
				view.Row[fieldName] = value ?? DBNull.Value;
				return;
			}
			PropertyDescriptor prop = TypeDescriptor.GetProperties(record).Find(fieldName, true);
			if (prop == null) throw new ArgumentException("No field \"" + fieldName + "\" in the data source.");
			prop.SetValue(record, value);
		}
		/// <summary>Keeps the value in the row; with post, it goes on to the record too.</summary>
		public void SetRowValue(DataControllerRow row, int index, object value, bool post, string editFormatString) {
			SetRowValue(row, columns[index].DataField, value, post, editFormatString);
		}
		public void SetRowValue(DataControllerRow row, string fieldName, object value, bool post, string editFormatString) {
			DataControllerColumn column = ColumnByFieldName(fieldName);
			if (column != null) row.SetValue(column.Index, value);
			if (post && row.DataSourceItem != null) SetRowValue(row.DataSourceItem, fieldName, value);
		}
		/// <summary>Raised after a row's value was written.</summary>
		public event EventHandler Changed;
		public virtual void DataChanged() {
			if (Changed != null) Changed(this, EventArgs.Empty);
		}
		public bool IsColumnReadOnly(DataControllerColumn column) {
			return column.ReadOnly || (column.PropDesc != null && column.PropDesc.IsReadOnly);
		}
		/// <summary>Takes the column's data type from the data source field of its name.</summary>
		public void AssignColumnProperties(DataControllerColumn column) {
			DataControllerColumn bound = column.PropDesc == null ? ColumnByFieldName(column.DataField) : null;
			if (bound != null && bound != column && bound.PropDesc != null)
				column.SetDataType(bound.PropDesc.PropertyType);
		}
		public void OnColumnDataFieldChanged(DataControllerColumn column) { }
		public void OnColumnInsert(DataControllerColumn column) { }
		public void OnColumnRemoveComplete() { }
	}
}
