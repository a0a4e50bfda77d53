// Stand-in for the grid control itself (ASPxGrid), which the repository lacks: it binds a data source
// (a DataView, DataTable or DataSet, sorted by its columns' sort settings), renders the current page of
// rows as an HTML table with the shown columns in VisibleIndex order, header and item templates, a pager,
// and raises the events the admin pages handle (header click and sorting, paging, item creation). Columns
// are kept in view state with their type. Written from its callers in 008 and 014; not the vendor's code,
// and no client-side script of the vendor is needed.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxDataControls;

namespace DevExpress.Web.ASPxGrid {
	[ParseChildren(true), PersistChildren(false), ToolboxData("<{0}:ASPxGrid runat=server></{0}:ASPxGrid>")]
	public class ASPxGrid : WebControl, INamingContainer, IPostBackEventHandler, IDataControllerOwner, IClientSideEventsOwner, ISerialPropertiesOwner, IOptionsOwner {
		public const string GridClientScriptObjectClass = "ASPxClientGrid";
		readonly ColumnCollection columns;
		readonly DataGridRowCollection rows = new DataGridRowCollection();
		readonly ASPxGridItemCollection items = new ASPxGridItemCollection();
		readonly ArrayList templatePatterns = new ArrayList();
		object dataSource;
		ASPxDataController dataController;
		DataGridRow focusedRow;
		bool needRebuild;
		bool bound;

		static readonly object EventItemCreated = new object();
		static readonly object EventHeaderClick = new object();
		static readonly object EventColumnSorting = new object();
		static readonly object EventPageSizeChanging = new object();
		static readonly object EventColumnMoving = new object();
		static readonly object EventGroupIndexChanging = new object();
		static readonly object EventBarButtonClick = new object();

		public ASPxGrid() {
			columns = new ColumnCollection(this);
			appearanceOptions = new AppearanceOptions(this);
		}

		#region Properties
		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColumnCollection Columns { get { return columns; } }
		[Browsable(false)]
		public DataGridRowCollection Rows { get { return rows; } }
		[Browsable(false)]
		public ASPxGridItemCollection Items { get { return items; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DataSource { get { return dataSource; } set { dataSource = value; } }
		[Browsable(false)]
		public DataGridRow FocusedRow { get { return focusedRow; } set { focusedRow = value; } }
		[DefaultValue(10)]
		public int PageSize {
			get { object v = ViewState["PageSize"]; return v != null ? (int)v : 10; }
			set { ViewState["PageSize"] = value; ResetControlsCreated(); }
		}
		[DefaultValue(0)]
		public int CurrentPageIndex {
			get { object v = ViewState["CurrentPageIndex"]; return v != null ? (int)v : 0; }
			set { ViewState["CurrentPageIndex"] = value; ResetControlsCreated(); }
		}
		/// <summary>Pages of PageSize rows the data fills (at least one); a PageSize of 0 or less puts every row on one page.</summary>
		[Browsable(false)]
		public int PageCount {
			get {
				if (PageSize <= 0 || rows.Count == 0) return 1;
				return (rows.Count + PageSize - 1) / PageSize;
			}
		}
		public int VisibleRowCount { get { return rows.Count; } }
		#endregion

		#region Events
		public event ItemEventHandler ItemCreated { add { Events.AddHandler(EventItemCreated, value); } remove { Events.RemoveHandler(EventItemCreated, value); } }
		public event HeaderClickEventHandler HeaderClick { add { Events.AddHandler(EventHeaderClick, value); } remove { Events.RemoveHandler(EventHeaderClick, value); } }
		public event ColumnSortingEventHandler ColumnSorting { add { Events.AddHandler(EventColumnSorting, value); } remove { Events.RemoveHandler(EventColumnSorting, value); } }
		public event PageSizeEventHandler PageSizeChanging { add { Events.AddHandler(EventPageSizeChanging, value); } remove { Events.RemoveHandler(EventPageSizeChanging, value); } }
		public event ColumnMovingEventHandler ColumnMoving { add { Events.AddHandler(EventColumnMoving, value); } remove { Events.RemoveHandler(EventColumnMoving, value); } }
		public event GroupIndexEventHandler GroupIndexChanging { add { Events.AddHandler(EventGroupIndexChanging, value); } remove { Events.RemoveHandler(EventGroupIndexChanging, value); } }
		public event BarButtonClickEventHandler BarButtonClick { add { Events.AddHandler(EventBarButtonClick, value); } remove { Events.RemoveHandler(EventBarButtonClick, value); } }

		protected virtual void OnItemCreated(ItemEventArgs e) { ItemEventHandler h = (ItemEventHandler)Events[EventItemCreated]; if (h != null) h(this, e); }
		protected virtual void OnHeaderClick(HeaderClickEventArgs e) { HeaderClickEventHandler h = (HeaderClickEventHandler)Events[EventHeaderClick]; if (h != null) h(this, e); }
		protected virtual void OnColumnSorting(ColumnSortingEventArgs e) { ColumnSortingEventHandler h = (ColumnSortingEventHandler)Events[EventColumnSorting]; if (h != null) h(this, e); }
		protected virtual void OnPageSizeChanging(PageSizeEventArgs e) { PageSizeEventHandler h = (PageSizeEventHandler)Events[EventPageSizeChanging]; if (h != null) h(this, e); }
		protected virtual void OnColumnMoving(ColumnMovingEventArgs e) { ColumnMovingEventHandler h = (ColumnMovingEventHandler)Events[EventColumnMoving]; if (h != null) h(this, e); }
		protected virtual void OnGroupIndexChanging(GroupIndexEventArgs e) { GroupIndexEventHandler h = (GroupIndexEventHandler)Events[EventGroupIndexChanging]; if (h != null) h(this, e); }
		protected virtual void OnBarButtonClick(BarButtonClickEventArgs e) { BarButtonClickEventHandler h = (BarButtonClickEventHandler)Events[EventBarButtonClick]; if (h != null) h(this, e); }
		#endregion

		#region Binding
		/// <summary>Every form rebinds from DataSource now.</summary>
		public void DataBind(Rebind rebind) { DataBind(); }
		public void DataBind(bool rebind) { DataBind(); }
		public override void DataBind() {
			OnDataBinding(EventArgs.Empty);
			bound = true;
			Rebuild();
		}
		/// <summary>Asks for the items to be built again before the grid renders (columns, templates or paging changed).</summary>
		public void ResetControlsCreated() { needRebuild = true; }
		/// <summary>Asks for the rows to be read again from the data source before the grid renders.</summary>
		public void ResetRowListCreated() { needRebuild = true; }
		public bool IsServerSideMode() { return true; }
		/// <summary>The grid does not group rows.</summary>
		public int GetGroupCount() { return 0; }

		void Rebuild() {
			needRebuild = false;
			BuildRows();
			CreateItems();
		}

		/// <summary>Sort expression of the columns' sort settings: by SortingIndex (unranked last), then column order.</summary>
		internal string GetSortExpression() {
			ArrayList sorted = new ArrayList();
			for (int i = 0; i < columns.Count; i++) {
				BoundColumn column = columns[i] as BoundColumn;
				if (column != null && column.DataField != "" && column.SortingOrder != SortingOrder.None) sorted.Add(column);
			}
			sorted.Sort(new SortRankComparer());
			StringBuilder sort = new StringBuilder();
			foreach (BoundColumn column in sorted) {
				if (sort.Length > 0) sort.Append(", ");
				sort.Append("[").Append(column.DataField).Append(column.SortingOrder == SortingOrder.Descending ? "] DESC" : "] ASC");
			}
			return sort.ToString();
		}
		class SortRankComparer : IComparer {
			public int Compare(object x, object y) {
				Column a = (Column)x, b = (Column)y;
				int ra = a.SortingIndex < 0 ? int.MaxValue : a.SortingIndex, rb = b.SortingIndex < 0 ? int.MaxValue : b.SortingIndex;
				return ra != rb ? ra.CompareTo(rb) : a.Index.CompareTo(b.Index);
			}
		}

		void BuildRows() {
			rows.Clear();
			IEnumerable records = ASPxDataController.GetRecords(dataSource);
			DataView view = records as DataView;
			string sort = GetSortExpression();
			if (view != null && sort != "") {
				foreach (string field in sort.Split(','))
					if (!view.Table.Columns.Contains(field.Trim().Split(']')[0].TrimStart('['))) { sort = ""; break; }
				if (sort != "") view.Sort = sort;
			}
			dataController = new ASPxDataController(this);
			dataController.DataSource = records;
			dataController.DataBind(Rebind.Yes);
			for (int i = 0; i < dataController.RowCount; i++)
				rows.Add(new DataGridRow(i, dataController.GetRow(i)));
		}

		/// <summary>The shown columns (VisibleIndex 0 or more) in VisibleIndex order.</summary>
		public Column[] GetVisibleColumns() {
			ArrayList visible = new ArrayList();
			for (int i = 0; i < columns.Count; i++)
				if (columns[i].VisibleOrder >= 0) visible.Add(columns[i]);
			visible.Sort(new VisibleOrderComparer());
			return (Column[])visible.ToArray(typeof(Column));
		}
		class VisibleOrderComparer : IComparer {
			public int Compare(object x, object y) {
				Column a = (Column)x, b = (Column)y;
				return a.VisibleOrder != b.VisibleOrder ? a.VisibleOrder.CompareTo(b.VisibleOrder) : a.Index.CompareTo(b.Index);
			}
		}

		/// <summary>Builds the header item and one item per record of the current page; each control gets an id from its place, so posted values find it again.</summary>
		void CreateItems() {
			Controls.Clear();
			ClearChildViewState();   // the new items take no state of the ones they replace
			items.Clear();
			templatePatterns.Clear();
			Table table = new Table();
			table.ID = "T";
			Controls.Add(table);
			Column[] visible = GetVisibleColumns();

			ASPxGridItem header = new ASPxGridItem(this, ItemType.Header, -1, null);
			AddItem(table, header, visible, "H");

			int pageIndex = Math.Max(0, Math.Min(CurrentPageIndex, PageCount - 1));
			if (pageIndex != CurrentPageIndex) ViewState["CurrentPageIndex"] = pageIndex;
			int start = PageSize > 0 ? pageIndex * PageSize : 0;
			int end = PageSize > 0 ? Math.Min(start + PageSize, rows.Count) : rows.Count;
			for (int i = start; i < end; i++) {
				int itemIndex = i - start;
				ASPxGridItem item = new ASPxGridItem(this, itemIndex % 2 == 0 ? ItemType.Item : ItemType.AlternatingItem, itemIndex, rows[i]);
				AddItem(table, item, visible, "R" + itemIndex);
			}
			// Template patterns serve the client-side mode only; this grid works server-side (IsServerSideMode).
			needRebuild = false;
		}

		void AddItem(Table table, ASPxGridItem item, Column[] visible, string idPrefix) {
			table.Rows.Add(item);
			items.Add(item);
			OnItemCreated(new ItemEventArgs(item));
			for (int i = 0; i < visible.Length; i++) {
				TableCell cell = visible[i].CreateCellCore(i, item);
				cell.ID = idPrefix + "C" + visible[i].Index;
				item.Cells.Add(cell);
				visible[i].InitializeCellCore(cell, i, item, true);
				visible[i].PrepareCellCore(cell, item);
			}
			foreach (TableCell cell in item.Cells)
				cell.DataBind();
		}

		internal void AddTemplatePattern(Control pattern) {
			templatePatterns.Add(pattern);
			Controls.Add(pattern);
		}
		#endregion

		#region Postback
		/// <summary>Arguments: "H:column index" (header click, then sorting), "P:page index", "S:page size".</summary>
		public void RaisePostBackEvent(string eventArgument) {
			if (eventArgument == null || eventArgument.Length < 3) return;
			int value;
			if (!int.TryParse(eventArgument.Substring(2), out value)) return;
			switch (eventArgument[0]) {
				case 'H':
					if (value < 0 || value >= columns.Count) return;
					Column column = columns[value];
					if (column.EnableHeaderClick) OnHeaderClick(new HeaderClickEventArgs(column));
					BoundColumn bound = column as BoundColumn;
					if (column.EnableSorting && bound != null && bound.DataField != "") {
						SortingOrder order = column.SortingOrder == SortingOrder.Ascending ? SortingOrder.Descending : SortingOrder.Ascending;
						for (int i = 0; i < columns.Count; i++)
							if (columns[i] != column) columns[i].SortingOrder = SortingOrder.None;
						column.SortingOrder = order;
						OnColumnSorting(new ColumnSortingEventArgs(column));
					}
					break;
				case 'P':
					OnBarButtonClick(new BarButtonClickEventArgs(new BarButton(BarButtonType.SelectPage)));
					CurrentPageIndex = value;
					break;
				case 'S':
					OnPageSizeChanging(new PageSizeEventArgs(value));
					PageSize = value;
					break;
			}
			ResetControlsCreated();
		}

		/// <summary>The script that posts the argument back to the grid.</summary>
		string PostBackScript(string argument) {
			return Page != null ? Page.ClientScript.GetPostBackEventReference(this, argument) : "";
		}
		#endregion

		#region Life cycle
		protected override void OnPreRender(EventArgs e) {
			// Items are built again from the changed state before the page's PreRender handlers read
			// them, and once more if those handlers change templates or paging.
			if (needRebuild && bound) Rebuild();
			base.OnPreRender(e);
			if (needRebuild && bound) Rebuild();
			foreach (ASPxGridItem item in items) {
				if (item.ItemType != ItemType.Header) continue;
				foreach (TableCell cell in item.Cells) {
					Column column = ((ASPxGridCell)cell).Column;
					if (column != null && (column.EnableHeaderClick || column.EnableSorting)) {
						cell.Attributes["onclick"] = PostBackScript("H:" + column.Index);
						cell.Style["cursor"] = "pointer";
					}
				}
			}
		}

		protected override void Render(HtmlTextWriter writer) {
			if (Controls.Count == 0) return;
			Table table = (Table)Controls[0];
			table.ApplyStyle(ControlStyle);
			foreach (string key in Attributes.Keys)
				table.Attributes[key] = Attributes[key];
			writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			table.RenderControl(writer);
			if (PageCount > 1) RenderPager(writer);
			foreach (Control pattern in templatePatterns)
				pattern.RenderControl(writer);
			writer.RenderEndTag();
		}

		void RenderPager(HtmlTextWriter writer) {
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "pager");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			for (int i = 0; i < PageCount; i++) {
				if (i == CurrentPageIndex) {
					writer.RenderBeginTag(HtmlTextWriterTag.B);
					writer.Write(i + 1);
					writer.RenderEndTag();
				} else {
					writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:" + PostBackScript("P:" + i));
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.Write(i + 1);
					writer.RenderEndTag();
				}
				writer.Write(" ");
			}
			writer.RenderEndTag();
		}

		protected override object SaveViewState() {
			return new object[] { base.SaveViewState(), columns.Save() };
		}
		protected override void LoadViewState(object savedState) {
			object[] state = savedState as object[];
			if (state == null) { base.LoadViewState(savedState); return; }
			base.LoadViewState(state[0]);
			if (state[1] != null) columns.Load(state[1]);
		}
		protected override void TrackViewState() {
			base.TrackViewState();
			columns.Track();
		}
		#endregion

		#region Grouping and appearance
		readonly AppearanceOptions appearanceOptions;
		LookAndFeelStyle groupIndentStyle;
		/// <summary>Whether the indicator column and the item previews are shown.</summary>
		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceOptions AppearanceOptions { get { return appearanceOptions; } }
		/// <summary>Width of one group indent cell.</summary>
		public Unit GroupRowIndent {
			get { object v = ViewState["GroupRowIndent"]; return v != null ? (Unit)v : new Unit(20); }
			set { ViewState["GroupRowIndent"] = value; ResetControlsCreated(); }
		}
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public LookAndFeelStyle GroupIndentStyle {
			get { if (groupIndentStyle == null) groupIndentStyle = new LookAndFeelStyle(); return groupIndentStyle; }
		}
		public LookAndFeelStyle GetActualGroupIndentStyle() { return GroupIndentStyle; }
		public string GetGroupRowIndentStyleName() { return ClientID + "_GRI"; }
		public string GetGroupLastRowIndentStyleName() { return ClientID + "_GLRI"; }
		public string GetExpandBtnExpandedCellStyleName() { return ClientID + "_EBE"; }
		public string GetExpandBtnCollapsedCellStyleName() { return ClientID + "_EBC"; }
		/// <summary>The CSS of the group indent style, for cells that keep the style's own class.</summary>
		HashAttributeCollection GetGroupIndentStyleAttributes() {
			HashAttributeCollection attributes = new HashAttributeCollection();
			CssStyleCollection css = GetActualGroupIndentStyle().GetStyleAttributes(this);
			foreach (string key in css.Keys) attributes.Add(key, css[key]);
			return attributes;
		}
		public HashAttributeCollection GetGroupRowIndentStyleAttributes() { return GetGroupIndentStyleAttributes(); }
		public HashAttributeCollection GetGroupLastRowIndentStyleAttributes() { return GetGroupIndentStyleAttributes(); }
		public HashAttributeCollection GetExpandBtnExpandedCellStyleAttributes() { return GetGroupIndentStyleAttributes(); }
		public HashAttributeCollection GetExpandBtnCollapsedCellStyleAttributes() { return GetGroupIndentStyleAttributes(); }
		/// <summary>Rows are neither grouped nor collapsed, so a row's place among the visible rows is its index.</summary>
		public int GetAbsoluteVisibleIndexByRowIndex(int rowIndex) { return rowIndex; }
		public int GetRowIndexByAbsoluteVisibleIndex(int visibleIndex) { return visibleIndex; }
		/// <summary>A data item shows a preview row when previews are on.</summary>
		public bool ShowItemPreview(ASPxGridItem item) {
			return AppearanceOptions.ShowPreview && (item.ItemType == ItemType.Item || item.ItemType == ItemType.AlternatingItem || item.ItemType == ItemType.EditItem);
		}
		/// <summary>Columns anchored to the given edge (other than the one given): the row-button columns pinned there.</summary>
		public int GetFixedColumnCount(FixedColumPosition position, Column except) { return Columns.GetRowBtnColumnCount(position, except); }
		#endregion

		#region Row buttons and sizes
		LayoutOptions layoutOptions;
		BarButtonToolTips buttonToolTips;
		ITemplate rowBtnTemplate;
		/// <summary>The ID the grid's elements and client object are named after.</summary>
		[Browsable(false)]
		public string RenderID { get { return ClientID; } }
		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LayoutOptions LayoutOptions { get { if (layoutOptions == null) layoutOptions = new LayoutOptions(this); return layoutOptions; } }
		/// <summary>Titles of the bar and row buttons.</summary>
		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BarButtonToolTips ButtonToolTips { get { if (buttonToolTips == null) buttonToolTips = new BarButtonToolTips(this); return buttonToolTips; } }
		/// <summary>The template of the row buttons of every row-button column that has none of its own.</summary>
		[Browsable(false), DefaultValue(null), PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(ASPxGridRowBtnCell))]
		public ITemplate RowBtnTemplate { get { return rowBtnTemplate; } set { rowBtnTemplate = value; ResetControlsCreated(); } }
		/// <summary>The width of a row-button column that sets none.</summary>
		public Unit RowBtnWidth { get { return GetUnit("RowBtnWidth", new Unit(20)); } set { ViewState["RowBtnWidth"] = value; ResetControlsCreated(); } }
		public Unit HeaderHeight { get { return GetUnit("HeaderHeight", Unit.Empty); } set { ViewState["HeaderHeight"] = value; ResetControlsCreated(); } }
		public Unit ItemHeight { get { return GetUnit("ItemHeight", Unit.Empty); } set { ViewState["ItemHeight"] = value; ResetControlsCreated(); } }
		/// <summary>The height of the edited item; empty takes ItemHeight.</summary>
		public Unit EditItemHeight { get { return GetUnit("EditItemHeight", Unit.Empty); } set { ViewState["EditItemHeight"] = value; ResetControlsCreated(); } }
		public Unit PreviewHeight { get { return GetUnit("PreviewHeight", Unit.Empty); } set { ViewState["PreviewHeight"] = value; ResetControlsCreated(); } }
		Unit GetUnit(string key, Unit defaultValue) { object v = ViewState[key]; return v != null ? (Unit)v : defaultValue; }
		public Unit GetHeaderHeight() { return HeaderHeight; }
		public Unit GetSearchItemHeight() { return ItemHeight; }
		/// <summary>Browse or edit; the grid stand-in only browses, so this stays Browse unless a caller sets it.</summary>
		[Browsable(false)]
		public DataMode DataMode { get { object v = ViewState["DataMode"]; return v != null ? (DataMode)v : DataMode.Browse; } set { ViewState["DataMode"] = value; } }
		public bool IsEditingMode() { return ASPxDataControls.Internal.Utils.IsEditMode(DataMode); }
		#endregion

		#region Images
		ASPxGridImages images;
		/// <summary>The URLs of the grid's images (bar and row buttons, indicator ...).</summary>
		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ASPxGridImages Images { get { if (images == null) images = new ASPxGridImages(this); return images; } }
		/// <summary>The URL of an image: the one set, else the default file name.</summary>
		public string GetImageFullNameCore(string imageName, string defaultName, bool ns4) {
			string name = string.IsNullOrEmpty(imageName) ? defaultName : imageName;
			return name == "" ? "" : ResolveUrl(name);
		}
		#endregion

		string IClientSideEventsOwner.GetUniqueId() { return UniqueID; }
		void ISerialPropertiesOwner.SerialPropertiesChanged(SerialPropertyHolder serialProperties) { ResetControlsCreated(); }
		void IOptionsOwner.OptionsChanged(Options options, string optionName) { ResetControlsCreated(); }
	}
}
