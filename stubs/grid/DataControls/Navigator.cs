// Stand-in for the control suite's missing navigator pieces: the bar item collections, the bar button
// kinds the navigator creates by type (DataNavigatorManager), the cells the bar renders them in, the
// interfaces of the data a navigator drives, and its event arguments. Written from the callers in
// ASPxDataNavigator.cs, BarItem.cs, BarStatusSection.cs and Internal/DataNavigatorManager.cs.
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxDataControls {
	/// <summary>Bar items of a control other than a navigator.</summary>
	public class BarItemCollectionBase : Collection {
		public BarItemCollectionBase(object owner) : base(owner) { }
		public BarItem this[int index] { get { return (BarItem)GetItem(index); } }
		public override Type GetItemType() { return typeof(BarItem); }
		protected override bool NeedSaveCollectionItemType() { return true; }
		/// <summary>The control the items render in.</summary>
		public Control OwnerControl { get { return Owner as Control; } }
	}

	/// <summary>The items of a navigator bar.</summary>
	public class BarItemCollection : BarItemCollectionBase {
		public BarItemCollection(object owner) : base(owner) { }
		/// <summary>The item of that name, or null.</summary>
		public BarItem GetItemByName(string name) {
			for (int i = 0; i < Count; i++)
				if (this[i].Name == name) return this[i];
			return null;
		}
		static BarButtonType GetButtonType(BarItem item) {
			return item is BarButtonItem ? ((BarButtonItem)item).ButtonType : BarButtonType.Custom;
		}
		static bool IsRegular(BarItem item) {
			if (item is BarButtonItem) return GetButtonType(item) != BarButtonType.Custom;
			return item is BarStatusSection && ((BarStatusSection)item).StatusSectionType != BarStatusSectionType.Custom;
		}
		static string GetOptionName(BarItem item) {
			return item is BarButtonItem ? GetButtonType(item).ToString() : ((BarStatusSection)item).StatusSectionType.ToString();
		}
		static bool GetOption(Options options, string name) {
			return (bool)options.GetType().GetProperty(name).GetValue(options, null);
		}
		/// <summary>Items to options: each button and status section switch is on when a visible item of its kind is in the bar.</summary>
		public void SynchronizeOptions(BarButtons buttons, BarStatusSections statusSections) {
			buttons.ClearAll();
			statusSections.ClearAll();
			for (int i = 0; i < Count; i++) {
				if (!IsRegular(this[i]) || !this[i].Visible) continue;
				Options options = this[i] is BarButtonItem ? (Options)buttons : statusSections;
				options.GetType().GetProperty(GetOptionName(this[i])).SetValue(options, true, null);
			}
		}
		/// <summary>
		/// Options to items: the regular items whose switch is on are kept (made visible) or added, those
		/// whose switch is off are removed; custom items stay. With keepOrder the kept items stay where they
		/// are and new ones go to the end; else the regular items come in the options' order, customs after.
		/// </summary>
		public void SynchronizeItems(BarButtons buttons, BarStatusSections statusSections, bool keepOrder) {
			System.Collections.ArrayList wanted = new System.Collections.ArrayList();
			foreach (BarButtonType type in Enum.GetValues(typeof(BarButtonType)))
				if (type != BarButtonType.Custom && GetOption(buttons, type.ToString())) wanted.Add(type);
			foreach (BarStatusSectionType type in Enum.GetValues(typeof(BarStatusSectionType)))
				if (type != BarStatusSectionType.Custom && GetOption(statusSections, type.ToString())) wanted.Add(type);
			System.Collections.ArrayList items = new System.Collections.ArrayList();
			System.Collections.ArrayList customs = new System.Collections.ArrayList();
			for (int i = 0; i < Count; i++) {
				BarItem item = this[i];
				if (!IsRegular(item)) { if (keepOrder) items.Add(item); else customs.Add(item); continue; }
				object kind = item is BarButtonItem ? (object)GetButtonType(item) : ((BarStatusSection)item).StatusSectionType;
				if (!wanted.Contains(kind)) continue;
				item.Visible = true;
				wanted.Remove(kind);
				items.Add(item);
			}
			foreach (object kind in wanted)
				items.Add(kind is BarButtonType ? Internal.DataNavigatorManager.CreateNavigatorBarButton((BarButtonType)kind)
					: Internal.DataNavigatorManager.CreateStatusBarSection((BarStatusSectionType)kind));
			if (!keepOrder) {
				items.Sort(new RegularOrderComparer());
				items.AddRange(customs);
			}
			BeginUpdate();
			try {
				Clear();
				foreach (BarItem item in items) Add(item);
			} finally { EndUpdate(); }
		}
		class RegularOrderComparer : System.Collections.IComparer {
			public int Compare(object x, object y) { return Rank(x).CompareTo(Rank(y)); }
			static int Rank(object item) {
				return item is BarButtonItem ? (int)((BarButtonItem)item).ButtonType : 100 + (int)((BarStatusSection)item).StatusSectionType;
			}
		}
	}

	/// <summary>
	/// A bar item that is a button of one kind. It renders one cell (per page for the page indexes) in
	/// the navigator's row: the navigator's button template when it has one, else a link whose click
	/// posts "CLICK:index[:page]" back to the navigator. The kinds that take a value (page size, go to
	/// page, select page, search) render an input named after the item's id, read back on post-back.
	/// </summary>
	public class BarButtonItem : BarItem {
		public BarButtonItem() { }
		public BarButtonItem(BarButtonType buttonType) { ButtonType = buttonType; }
		public BarButtonType ButtonType {
			get { return (BarButtonType)GetEnumProperty("ButtonType", BarButtonType.Custom); }
			set { SetEnumProperty("ButtonType", BarButtonType.Custom, value); }
		}
		protected override bool IsSupported() { return true; }
		string GetValue(string suffix) {
			System.Web.HttpContext context = System.Web.HttpContext.Current;
			return context != null ? context.Request.Params[GetId() + suffix] : null;
		}
		static int ParseInt(string s, int defaultValue) {
			int value;
			return s != null && int.TryParse(s.Trim(), out value) ? value : defaultValue;
		}
		/// <summary>The page size typed in (the current one when none).</summary>
		public int GetPageSizeValue() { return ParseInt(GetValue("Value"), PageSize); }
		/// <summary>The page typed in, counted from 1 by the user, as a page index.</summary>
		public int GetGoToPageValue() { return ParseInt(GetValue("Value"), CurrentPageIndex + 1) - 1; }
		/// <summary>The page chosen in the list, as a page index.</summary>
		public int GetSelectPageValue() { return ParseInt(GetValue("Value"), CurrentPageIndex); }
		public int GetSearchColumnIndexValue() { return ParseInt(GetValue("SearchColumn"), 0); }
		public string GetSearchTextValue() { return GetValue("SearchText") ?? ""; }

		protected internal override void CreateItemHierarchy(WebControl parentControl) {
			if (Bar == null) return;
			if (ButtonType == BarButtonType.PageIndexes) {
				int count = Math.Max(PageCount, 1);
				for (int page = 0; page < count; page++)
					CreateButtonCell(parentControl, (page + 1).ToString(), page);
				return;
			}
			CreateButtonCell(parentControl, Text != "" ? Text : ButtonType.ToString(), 0);
		}
		void CreateButtonCell(WebControl parentControl, string text, int buttonIndex) {
			ASPxBarButtonCell cell = Bar.CreateButtonTemplateContainer(ButtonType, "", text, GetWidth(), GetHeight(), buttonIndex);
			parentControl.Controls.Add(cell);
			if (ToolTip != "") cell.ToolTip = ToolTip;
			ITemplate template = GetTemplate() ?? Bar.ButtonTemplate;
			if (template != null) { template.InstantiateIn(cell); return; }
			switch (ButtonType) {
				case BarButtonType.ChangePageSize: AddInput(cell, "Value", PageSize.ToString()); break;
				case BarButtonType.GoToPage: AddInput(cell, "Value", (CurrentPageIndex + 1).ToString()); break;
				case BarButtonType.Search: AddInput(cell, "SearchText", CurrentSearchString); break;
				case BarButtonType.SelectPage:
					System.Text.StringBuilder sb = new System.Text.StringBuilder("<select name=\"" + GetId() + "Value\">");
					for (int i = 0; i < Math.Max(PageCount, 1); i++)
						sb.Append("<option value=\"" + i + "\"" + (i == CurrentPageIndex ? " selected=\"selected\"" : "") + ">" + (i + 1) + "</option>");
					cell.Controls.Add(new LiteralControl(sb.Append("</select>").ToString()));
					break;
			}
			HyperLink link = new HyperLink();
			link.Text = System.Web.HttpUtility.HtmlEncode(text);
			string argument = "CLICK:" + Index + (ButtonType == BarButtonType.PageIndexes ? ":" + buttonIndex : "");
			link.NavigateUrl = Bar.Page != null ? Bar.Page.ClientScript.GetPostBackClientHyperlink(Bar, argument) : "";
			if (ButtonType == BarButtonType.PageIndexes && buttonIndex == CurrentPageIndex) link.Font.Bold = true;
			cell.Controls.Add(link);
		}
		void AddInput(Control cell, string suffix, string value) {
			cell.Controls.Add(new LiteralControl("<input type=\"text\" size=\"4\" name=\"" + GetId() + suffix + "\" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(value ?? "") + "\" />"));
		}
	}

	public class BarButton : BarButtonItem {
		public BarButton() { }
		public BarButton(BarButtonType buttonType) : base(buttonType) { }
	}
	public class BarEditModeButton : BarButton {
		public BarEditModeButton() { }
		public BarEditModeButton(BarButtonType buttonType) : base(buttonType) { }
	}
	public class BarTwoStateEditorButton : BarButton {
		public BarTwoStateEditorButton() { }
		public BarTwoStateEditorButton(BarButtonType buttonType) : base(buttonType) { }
	}
	public class BarMultiButton : BarButton {
		public BarMultiButton() { }
		public BarMultiButton(BarButtonType buttonType) : base(buttonType) { }
	}
	public class BarEditorButton : BarButton {
		public BarEditorButton() { }
		public BarEditorButton(BarButtonType buttonType) : base(buttonType) { }
	}
	public class BarDropDownList : BarButton {
		public BarDropDownList() { }
		public BarDropDownList(BarButtonType buttonType) : base(buttonType) { }
	}
	public class BarDropDownListEditorButton : BarDropDownList {
		public BarDropDownListEditorButton() { }
		public BarDropDownListEditorButton(BarButtonType buttonType) : base(buttonType) { }
	}

	public class BarButtonClickEventArgs : EventArgs {
		readonly BarButtonItem item;
		bool handled;
		public BarButtonClickEventArgs(BarButtonItem item) { this.item = item; }
		public BarButtonItem Item { get { return item; } }
		/// <summary>Set by a handler that did the button's work itself.</summary>
		public bool Handled { get { return handled; } set { handled = value; } }
	}
	public delegate void BarButtonClickEventHandler(object sender, BarButtonClickEventArgs e);

	/// <summary>A command raised by a control inside a bar cell.</summary>
	public class CellCommandEventArgs : CommandEventArgs {
		readonly object commandSource;
		public CellCommandEventArgs(object commandSource, CommandEventArgs e) : base(e) { this.commandSource = commandSource; }
		public object CommandSource { get { return commandSource; } }
	}
	public delegate void CellCommandEventHandler(object sender, CellCommandEventArgs e);

	public class DataNavigatorItemEventArgs : EventArgs {
		readonly WebControl item;
		public DataNavigatorItemEventArgs(WebControl item) { this.item = item; }
		public WebControl Item { get { return item; } }
	}
	public delegate void DataNavigatorItemEventHandler(object sender, DataNavigatorItemEventArgs e);

	/// <summary>A cell of a bar row that is the naming container of a template; it keeps its size in fWidth and fHeight.</summary>
	public class ASPxTableCellBase : TableCell, INamingContainer {
		protected Unit fWidth, fHeight;
		readonly WebControl owner;
		readonly ASPxTableRow row;
		public ASPxTableCellBase(WebControl owner, ASPxTableRow row, Unit width, Unit height) {
			this.owner = owner;
			this.row = row;
			fWidth = width;
			fHeight = height;
		}
		public WebControl OwnerControl { get { return owner; } }
		public ASPxTableRow Row { get { return row; } }
	}
	/// <summary>The template container of a bar button: its kind, image, text and size.</summary>
	public class ASPxBarButtonCell : ASPxTableCellBase {
		readonly BarButtonType buttonType;
		readonly string imageUrl, text;
		public ASPxBarButtonCell(WebControl owner, ASPxTableRow row, BarButtonType buttonType, string imageUrl, string text, Unit width, Unit height)
			: base(owner, row, width, height) {
			this.buttonType = buttonType;
			this.imageUrl = imageUrl;
			this.text = text;
		}
		public BarButtonType ButtonType { get { return buttonType; } }
		public string ImageUrl { get { return imageUrl; } }
		public string Text { get { return text; } }
		public new Unit Width { get { return fWidth; } }
		public new Unit Height { get { return fHeight; } }
	}
	/// <summary>The container of one button of a multi-button item (a page index button).</summary>
	public class ASPxBarMultiButtonCell : ASPxBarButtonCell {
		readonly int buttonIndex;
		public ASPxBarMultiButtonCell(WebControl owner, ASPxTableRow row, BarButtonType buttonType, string imageUrl, string text, Unit width, Unit height, int buttonIndex)
			: base(owner, row, buttonType, imageUrl, text, width, height) {
			this.buttonIndex = buttonIndex;
		}
		public int ButtonIndex { get { return buttonIndex; } }
	}
	public class ASPxTableRow : TableRow { }
}
