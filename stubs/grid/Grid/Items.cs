// Stand-in for the grid's missing item, cell and row classes, its item kinds and its event arguments.
// Written from the callers in 008 (the admin pages) and 014; not the vendor's code.
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxDataControls;

namespace DevExpress.Web.ASPxGrid {
	public enum ItemType { Header, Footer, Item, AlternatingItem, EditItem, GroupItem, Preview, Search }

	/// <summary>One record of the grid's data (all pages), over the data controller's row.</summary>
	public class DataGridRow {
		readonly int index;
		readonly DataControllerRow dataControllerRow;
		bool expanded = true;
		internal DataGridRow(int index, DataControllerRow dataControllerRow) {
			this.index = index;
			this.dataControllerRow = dataControllerRow;
		}
		public int Index { get { return index; } }
		/// <summary>Grouping level; the grid does not group, so always 0.</summary>
		public int Level { get { return 0; } }
		public bool Expanded { get { return expanded; } set { expanded = value; } }
		/// <summary>The record's values by field name; a write goes to the data source.</summary>
		public DataControllerRow DataControllerRow { get { return dataControllerRow; } }
	}

	public class DataGridRowCollection : ReadOnlyCollectionBase {
		internal void Add(DataGridRow row) { InnerList.Add(row); }
		internal void Clear() { InnerList.Clear(); }
		public DataGridRow this[int index] { get { return (DataGridRow)InnerList[index]; } }
	}

	/// <summary>A rendered row of the grid: the header or a record of the current page.</summary>
	public class ASPxGridItem : TableRow {
		readonly ASPxGrid grid;
		readonly ItemType itemType;
		readonly int itemIndex;
		readonly DataGridRow row;
		public ASPxGridItem(ASPxGrid grid, ItemType itemType, int itemIndex, DataGridRow row) {
			this.grid = grid;
			this.itemType = itemType;
			this.itemIndex = itemIndex;
			this.row = row;
		}
		public ASPxGrid Grid { get { return grid; } }
		public ItemType ItemType { get { return itemType; } }
		/// <summary>Place of the record on the page; -1 for the header.</summary>
		public int ItemIndex { get { return itemIndex; } }
		public DataGridRow Row { get { return row; } }
		public DataControllerRow DataControllerRow { get { return row != null ? row.DataControllerRow : null; } }
		/// <summary>Also finds a control inside one of the item's cells (each cell is a naming container).</summary>
		protected override Control FindControl(string id, int pathOffset) {
			Control found = base.FindControl(id, pathOffset);
			if (found != null) return found;
			foreach (TableCell cell in Cells) {
				found = cell.FindControl(id.Substring(pathOffset));
				if (found != null) return found;
			}
			return null;
		}
	}

	public class ASPxGridItemCollection : ReadOnlyCollectionBase {
		internal void Add(ASPxGridItem item) { InnerList.Add(item); }
		internal void Clear() { InnerList.Clear(); }
		public ASPxGridItem this[int index] { get { return (ASPxGridItem)InnerList[index]; } }
	}

	/// <summary>A cell of an item; the naming container of the controls its column's template puts in it.</summary>
	public class ASPxGridCell : TableCell, INamingContainer {
		readonly ASPxGrid grid;
		readonly Column column;
		readonly ASPxGridItem item;
		public ASPxGridCell(ASPxGrid grid, Column column, ASPxGridItem item, Unit width) {
			this.grid = grid;
			this.column = column;
			this.item = item;
			if (!width.IsEmpty) Width = width;
		}
		public ASPxGrid Grid { get { return grid; } }
		public Column Column { get { return column; } }
		public ASPxGridItem Item { get { return item; } }
		public int ColumnIndex { get { return column != null ? column.Index : -1; } }
		/// <summary>The value the cell shows: the record's field for a bound column, else "" (never null).</summary>
		public object DataItem {
			get {
				object value = column != null && item != null && item.ItemType != ItemType.Header ? column.GetCellValue(item) : null;
				return value ?? "";
			}
		}
	}

	public class ItemEventArgs : EventArgs {
		readonly ASPxGridItem item;
		public ItemEventArgs(ASPxGridItem item) { this.item = item; }
		public ASPxGridItem Item { get { return item; } }
	}
	public delegate void ItemEventHandler(object sender, ItemEventArgs e);

	public class ColumnEventArgs : EventArgs {
		readonly Column column;
		public ColumnEventArgs(Column column) { this.column = column; }
		public Column Column { get { return column; } }
	}
	public class HeaderClickEventArgs : ColumnEventArgs { public HeaderClickEventArgs(Column column) : base(column) { } }
	public delegate void HeaderClickEventHandler(object sender, HeaderClickEventArgs e);
	public class ColumnSortingEventArgs : ColumnEventArgs { public ColumnSortingEventArgs(Column column) : base(column) { } }
	public delegate void ColumnSortingEventHandler(object sender, ColumnSortingEventArgs e);
	public class GroupIndexEventArgs : ColumnEventArgs {
		readonly int newGroupIndex;
		public GroupIndexEventArgs(Column column, int newGroupIndex) : base(column) { this.newGroupIndex = newGroupIndex; }
		public int NewGroupIndex { get { return newGroupIndex; } }
	}
	public delegate void GroupIndexEventHandler(object sender, GroupIndexEventArgs e);
	public class ColumnMovingEventArgs : ColumnEventArgs {
		readonly int newVisibleIndex;
		public ColumnMovingEventArgs(Column column, int newVisibleIndex) : base(column) { this.newVisibleIndex = newVisibleIndex; }
		public int NewVisibleIndex { get { return newVisibleIndex; } }
	}
	public delegate void ColumnMovingEventHandler(object sender, ColumnMovingEventArgs e);
	public class PageSizeEventArgs : EventArgs {
		readonly int newPageSize;
		public PageSizeEventArgs(int newPageSize) { this.newPageSize = newPageSize; }
		public int NewPageSize { get { return newPageSize; } }
	}
	public delegate void PageSizeEventHandler(object sender, PageSizeEventArgs e);
	public class BarButtonClickEventArgs : EventArgs {
		readonly BarButton barButton;
		public BarButtonClickEventArgs(BarButton barButton) { this.barButton = barButton; }
		public BarButton BarButton { get { return barButton; } }
	}
	public delegate void BarButtonClickEventHandler(object sender, BarButtonClickEventArgs e);
}
