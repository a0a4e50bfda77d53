// Stand-in for the grid's missing column classes (Column, BoundColumn, ColumnCollection): a column keeps
// its settings and styles in view state, and fills the cells of its header and data items, from a
// template when it has one, else from its caption or its field's value. Written from the callers in 008
// (the admin pages) and 014 (BoundTemplateColumn, RowBtnColumn, GroupingIndentColumn); not the vendor's code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxDataControls;

namespace DevExpress.Web.ASPxGrid {
	public enum FixedColumPosition { Left, Right }

	public class Column : CollectionItem, IClientSideEventsOwner {
		const int NotSet = int.MinValue;
		static readonly string[] styleNames = { "Header", "Item", "AlternatingItem", "EditItem", "Footer", "GroupItem", "GroupedHeader" };
		readonly LookAndFeelStyle[] styles = new LookAndFeelStyle[styleNames.Length];

		/// <summary>The grid whose Columns hold this column, or null.</summary>
		[Browsable(false)]
		public ASPxGrid ASPxGrid {
			get { ColumnCollection columns = Owner as ColumnCollection; return columns != null ? columns.Owner as ASPxGrid : null; }
		}
		public new ColumnCollection Owner { get { return base.Owner as ColumnCollection; } }

		public virtual string HeaderText { get { return GetStringProperty("HeaderText", ""); } set { SetStringProperty("HeaderText", "", value); } }
		public virtual string FooterText { get { return GetStringProperty("FooterText", ""); } set { SetStringProperty("FooterText", "", value); } }
		public virtual Unit Width { get { return GetUnitProperty("Width", Unit.Empty); } set { SetUnitProperty("Width", Unit.Empty, value); } }
		public virtual int MinWidth { get { return GetIntProperty("MinWidth", 0); } set { SetIntProperty("MinWidth", 0, value); } }
		public virtual bool FixedWidth { get { return GetBooleanProperty("FixedWidth", false); } set { SetBooleanProperty("FixedWidth", false, value); } }
		/// <summary>Place among the grid's shown columns; below 0 the column is hidden. Setting it moves the other shown
		/// columns along (they are numbered again from 0).</summary>
		public virtual int VisibleIndex {
			get { int value = VisibleOrder; return value < 0 || ASPxGrid == null ? value : Array.IndexOf(ASPxGrid.GetVisibleColumns(), this); }
			set {
				if (ASPxGrid == null || value < 0) SetIntProperty("VisibleIndex", NotSet, value);
				if (ASPxGrid == null) return;
				ArrayList shown = new ArrayList(ASPxGrid.GetVisibleColumns());
				shown.Remove(this);
				if (value >= 0) shown.Insert(Math.Min(value, shown.Count), this);
				for (int i = 0; i < shown.Count; i++) ((Column)shown[i]).SetIntProperty("VisibleIndex", NotSet, i);
			}
		}
		/// <summary>The VisibleIndex last set, or the column's Index when unset: the shown columns are in this order.</summary>
		internal int VisibleOrder { get { int value = GetIntProperty("VisibleIndex", NotSet); return value == NotSet ? Index : value; } }
		internal bool VisibleIndexSet { get { return GetIntProperty("VisibleIndex", NotSet) != NotSet; } }
		public virtual bool ReadOnly { get { return GetBooleanProperty("ReadOnly", false); } set { SetBooleanProperty("ReadOnly", false, value); } }
		public virtual bool EnableSorting { get { return GetBooleanProperty("EnableSorting", true); } set { SetBooleanProperty("EnableSorting", true, value); } }
		public virtual bool EnableHeaderClick { get { return GetBooleanProperty("EnableHeaderClick", true); } set { SetBooleanProperty("EnableHeaderClick", true, value); } }
		public virtual bool EnableHeaderDragging { get { return GetBooleanProperty("EnableHeaderDragging", true); } set { SetBooleanProperty("EnableHeaderDragging", true, value); } }
		public virtual bool EnableColumnMoving { get { return GetBooleanProperty("EnableColumnMoving", true); } set { SetBooleanProperty("EnableColumnMoving", true, value); } }
		public virtual bool EnableColumnSizing { get { return GetBooleanProperty("EnableColumnSizing", true); } set { SetBooleanProperty("EnableColumnSizing", true, value); } }
		public virtual bool EnableGrouping { get { return GetBooleanProperty("EnableGrouping", true); } set { SetBooleanProperty("EnableGrouping", true, value); } }
		public virtual bool EnableGroupingButton { get { return GetBooleanProperty("EnableGroupingButton", true); } set { SetBooleanProperty("EnableGroupingButton", true, value); } }
		public virtual int GroupIndex { get { return GetIntProperty("GroupIndex", -1); } set { SetIntProperty("GroupIndex", -1, value); } }
		public virtual SortingOrder SortingOrder {
			get { return (SortingOrder)GetEnumProperty("SortingOrder", SortingOrder.None); }
			set { SetEnumProperty("SortingOrder", SortingOrder.None, value); }
		}
		/// <summary>Rank of this column among the sorted ones (lower sorts first); -1 when not ranked.</summary>
		public virtual int SortingIndex { get { return GetIntProperty("SortingIndex", -1); } set { SetIntProperty("SortingIndex", -1, value); } }

		LookAndFeelStyle GetStyle(int index) {
			if (styles[index] == null) {
				styles[index] = new LookAndFeelStyle();
				((IStateManager)styles[index]).TrackViewState();
			}
			return styles[index];
		}
		public virtual LookAndFeelStyle HeaderStyle { get { return GetStyle(0); } }
		public virtual LookAndFeelStyle ItemStyle { get { return GetStyle(1); } }
		public virtual LookAndFeelStyle AlternatingItemStyle { get { return GetStyle(2); } }
		public virtual LookAndFeelStyle EditItemStyle { get { return GetStyle(3); } }
		public virtual LookAndFeelStyle FooterStyle { get { return GetStyle(4); } }
		public virtual LookAndFeelStyle GroupItemStyle { get { return GetStyle(5); } }
		public virtual LookAndFeelStyle GroupedHeaderStyle { get { return GetStyle(6); } }

		protected virtual string ColumnType { get { return GetType().Name; } }
		/// <summary>The editor kind of the column's cells in an edited row, and its settings (none by default).</summary>
		public virtual EditorType EditorType { get { return (EditorType)GetEnumProperty("EditorType", EditorType.Default); } set { SetEnumProperty("EditorType", EditorType.Default, value); } }
		public virtual EditorProperties EditorProperties { get { return null; } }

		public override void Assign(CollectionItem source) {
			Column column = source as Column;
			if (column == null) return;
			LoadViewState(column.SaveViewState());
		}

		protected override object SaveViewState() {
			object[] state = new object[styles.Length + 1];
			state[0] = base.SaveViewState();
			for (int i = 0; i < styles.Length; i++)
				if (styles[i] != null) state[i + 1] = ((IStateManager)styles[i]).SaveViewState();
			return state;
		}
		protected override void LoadViewState(object savedState) {
			object[] state = savedState as object[];
			if (state == null) return;
			base.LoadViewState(state[0]);
			for (int i = 0; i < styles.Length; i++)
				if (state[i + 1] != null) ((IStateManager)GetStyle(i)).LoadViewState(state[i + 1]);
		}

		#region Templates
		protected virtual ITemplate GetHeaderTemplate() { return null; }
		protected virtual ITemplate GetItemTemplate() { return null; }
		protected virtual ITemplate GetEditItemTemplate() { return GetItemTemplate(); }
		protected virtual ITemplate GetGroupItemTemplate() { return null; }
		protected virtual ITemplate GetFooterTemplate() { return null; }
		protected virtual ITemplate GetRowBtnTemplate() { return null; }
		protected virtual ArrayList GetActiveTemplateArray() { return new ArrayList(); }
		protected virtual void RenderTemplatePatterns(HtmlTextWriter writer) { }
		protected virtual void CreateTemplatePatternControls() { }
		/// <summary>Renders a template instantiated in the given cell as a hidden pattern named after it.</summary>
		protected void UseTemplate(HtmlTextWriter writer, ITemplate template, TableCell container, string templateName) {
			new TemplatePatternControl(templateName, container, template).RenderControl(writer);
		}
		/// <summary>Adds a hidden pattern of the template to the grid's controls.</summary>
		protected void CreateTemplatePatternControl(string templateName, TableCell container, ITemplate template) {
			if (ASPxGrid != null) ASPxGrid.AddTemplatePattern(new TemplatePatternControl(templateName, container, template));
		}
		/// <summary>The name of the page method a compiled template builds with.</summary>
		protected string SaveTemplateState(CompiledTemplateBuilder template) {
			foreach (FieldInfo field in typeof(CompiledTemplateBuilder).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
				if (typeof(Delegate).IsAssignableFrom(field.FieldType)) {
					Delegate build = (Delegate)field.GetValue(template);
					if (build != null) return build.Method.Name;
				}
			return null;
		}
		/// <summary>The page or user control that holds the grid: the target of the template build methods.</summary>
		protected Control GetPersistedMethodTarget() {
			return ASPxGrid != null ? (Control)ASPxGrid.TemplateControl : null;
		}
		#endregion

		#region Client side
		protected virtual ClientSideEvents GetClientSideEvents() { return null; }
		protected virtual string CreateStartupClientSideEventsScript(string columnVar) {
			ClientSideEvents events = GetClientSideEvents();
			return events != null ? events.GetStartupScript(columnVar) : "";
		}
		protected virtual bool IsColumnSizingEnabled() { return EnableColumnSizing; }
		string IClientSideEventsOwner.GetUniqueId() {
			return (ASPxGrid != null ? ASPxGrid.UniqueID : "") + "_col" + Index;
		}
		#endregion

		#region Cells
		internal int GetRenderIndex() { return Index; }
		protected virtual bool ShowFooter() { return true; }
		protected virtual int GetLeftVisibleIndexEdge() { return 0; }
		protected virtual int GetRightVisibleIndexEdge() { return ASPxGrid != null ? ASPxGrid.Columns.Count - 1 : 0; }
		/// <summary>The value of the item's record this column shows; the base column shows none.</summary>
		protected internal virtual object GetCellValue(ASPxGridItem item) { return null; }

		protected virtual TableCell CreateCell(int columnIndex, ASPxGridItem item) {
			return new ASPxGridCell(ASPxGrid, this, item, Width);
		}
		/// <summary>Fills the cell: the template of the item's kind, else the caption or value; with dataBind the cell is bound.</summary>
		protected virtual bool InitializeCell(TableCell cell, int columnIndex, ASPxGridItem item, bool dataBind) {
			ITemplate template = null;
			switch (item.ItemType) {
				case ItemType.Header: template = GetHeaderTemplate(); break;
				case ItemType.Footer: template = GetFooterTemplate(); break;
				case ItemType.GroupItem: template = GetGroupItemTemplate(); break;
				case ItemType.EditItem: template = GetEditItemTemplate(); break;
				case ItemType.Item:
				case ItemType.AlternatingItem: template = GetItemTemplate(); break;
			}
			if (template != null)
				template.InstantiateIn(cell);
			else if (item.ItemType == ItemType.Header)
				cell.Text = HeaderText;
			else if (item.ItemType == ItemType.Footer)
				cell.Text = FooterText;
			else {
				object value = GetCellValue(item);
				cell.Text = value == null || value is DBNull ? "&nbsp;" : value.ToString();
			}
			return true;
		}
		/// <summary>Applies the column's style of the item's kind to the cell.</summary>
		protected virtual void PrepareCell(TableCell cell, ASPxGridItem item) {
			LookAndFeelStyle style;
			switch (item.ItemType) {
				case ItemType.Header: style = HeaderStyle; break;
				case ItemType.Footer: style = FooterStyle; break;
				case ItemType.GroupItem: style = GroupItemStyle; break;
				case ItemType.EditItem: style = EditItemStyle; break;
				case ItemType.AlternatingItem: style = AlternatingItemStyle.IsEmpty ? ItemStyle : AlternatingItemStyle; break;
				default: style = ItemStyle; break;
			}
			cell.MergeStyle(style);
			style.AddSidesTo(cell.Style);
			if (!Width.IsEmpty) cell.Width = Width;
			if (FixedWidth || style.FixedWidth) cell.Style["overflow"] = "hidden";
		}
		/// <summary>Puts a 1x1 blank image in an empty cell so that it keeps its size.</summary>
		protected void CreateEmptyImage(TableCell cell) {
			Image image = new Image();
			image.ImageUrl = ASPxGrid != null ? ASPxGrid.GetImageFullNameCore("1x1.gif", "1x1.gif", false) : "1x1.gif";
			image.Width = 1;
			image.Height = 1;
			cell.Controls.Add(image);
		}
		#endregion

		// The grid builds an item's cells through these (the steps themselves are protected, for the column kinds to override).
		internal TableCell CreateCellCore(int columnIndex, ASPxGridItem item) { return CreateCell(columnIndex, item); }
		internal bool InitializeCellCore(TableCell cell, int columnIndex, ASPxGridItem item, bool dataBind) { return InitializeCell(cell, columnIndex, item, dataBind); }
		internal void PrepareCellCore(TableCell cell, ASPxGridItem item) { PrepareCell(cell, item); }

		internal ArrayList ActiveTemplates { get { return GetActiveTemplateArray(); } }
		internal string StartupScript(string columnVar) { return CreateStartupClientSideEventsScript(columnVar); }
		internal object SaveState() { return SaveViewState(); }
		internal void LoadState(object state) { LoadViewState(state); }
		internal ITemplate HeaderTemplateCore { get { return GetHeaderTemplate(); } }
	}

	/// <summary>A column that shows one field of the data source.</summary>
	public class BoundColumn : Column {
		[DefaultValue("")]
		public virtual string DataField { get { return GetStringProperty("DataField", ""); } set { SetStringProperty("DataField", "", value); } }
		protected internal override object GetCellValue(ASPxGridItem item) {
			if (item.Row == null || DataField == "") return null;
			return item.Row.DataControllerRow[DataField];
		}
	}

	public class ColumnCollection : Collection {
		/// <summary>The row-button columns anchored to the given edge, other than the one given.</summary>
		public int GetRowBtnColumnCount(FixedColumPosition position, Column except) {
			int count = 0;
			for (int i = 0; i < Count; i++) {
				RowBtnColumn column = GetItem(i) as RowBtnColumn;
				if (column != null && column != except && column.FixedPosition == position) count++;
			}
			return count;
		}
		public ColumnCollection(ASPxGrid owner) : base(owner) { }
		public Column this[int index] { get { return (Column)GetItem(index); } }
		public override Type GetItemType() { return typeof(Column); }
		/// <summary>Column types differ (BoundColumn, BoundTemplateColumn ...), so each is saved with its type.</summary>
		protected override bool NeedSaveCollectionItemType() { return true; }
		/// <summary>The bound column of that field (case-insensitive), or null.</summary>
		public Column ColumnByFieldName(string fieldName) {
			for (int i = 0; i < Count; i++) {
				BoundColumn column = this[i] as BoundColumn;
				if (column != null && string.Compare(column.DataField, fieldName, StringComparison.OrdinalIgnoreCase) == 0)
					return column;
			}
			return null;
		}
		/// <summary>A column added with its VisibleIndex set takes that place, as setting it in the grid does.</summary>
		protected override void OnInsertComplete(int index, object value) {
			base.OnInsertComplete(index, value);
			Column column = (Column)value;
			if (column.VisibleIndexSet) column.VisibleIndex = column.VisibleOrder;
		}
		protected override void OnChanged() {
			ASPxGrid grid = Owner as ASPxGrid;
			if (grid != null) grid.ResetControlsCreated();
		}
		internal object Save() { return ((IStateManager)this).SaveViewState(); }
		internal void Load(object state) { ((IStateManager)this).LoadViewState(state); }
		internal void Track() { ((IStateManager)this).TrackViewState(); }
	}
}
