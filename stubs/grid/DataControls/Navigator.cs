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
	}

	/// <summary>A bar item that is a button of one kind.</summary>
	public class BarButtonItem : BarItem {
		public BarButtonItem() { }
		public BarButtonItem(BarButtonType buttonType) { ButtonType = buttonType; }
		public BarButtonType ButtonType {
			get { return (BarButtonType)GetEnumProperty("ButtonType", BarButtonType.Custom); }
			set { SetEnumProperty("ButtonType", BarButtonType.Custom, value); }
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
