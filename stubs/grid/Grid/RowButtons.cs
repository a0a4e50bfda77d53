// Stand-in for the grid's missing row-button pieces that 014's RowBtnColumn.cs builds on: the button
// kinds, the row-button column base (cells holding one command button each), the template container
// cell of a row button, the column's client-side event set and its control builder. Written from the
// callers in RowBtnColumn.cs. The buttons render as images (or a template) whose click calls the client
// script named by the column; the suite's client scripts are not in the repository, and the grid
// stand-in has no edit mode, so the clicks do nothing on the server.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxDataControls;

namespace DevExpress.Web.ASPxGrid {
	public enum RowButton { Insert, Append, Edit, Delete, Post, Cancel, Empty, Indicator }

	/// <summary>A column whose cells hold row command buttons, not data.</summary>
	public class RowBtnBaseColumn : Column {
		/// <summary>True when the item kind shows a button of its own (not Empty).</summary>
		protected virtual bool IsBtnActive(ItemType itemType) { return false; }
		/// <summary>A preview row is shown under the item and both heights are absolute: the button cell covers both.</summary>
		protected bool NeedAddPreviewHeight(ASPxGridItem item, Unit height) {
			return ASPxGrid.ShowItemPreview(item) && !height.IsEmpty && height.Type != UnitType.Percentage
				&& !ASPxGrid.PreviewHeight.IsEmpty && ASPxGrid.PreviewHeight.Type == height.Type;
		}
		/// <summary>A cell of this column that is the naming container of a template.</summary>
		protected TableCell CreateTemplateCell(ASPxGridItem item, bool dataBind) {
			return new ASPxGridCell(ASPxGrid, this, item, Width);
		}
		/// <summary>
		/// The button of a cell: an image (its hot-track and pressed images swapped in on the mouse) or, when a
		/// template goes inside buttons, a block holding the template; active buttons get the click script and
		/// a hand cursor. Its CSS class is the prefix followed by the button kind.
		/// </summary>
		protected WebControl CreateRowButton(TableCell cell, ASPxGridItem item, RowButton button, string id, string imageUrl,
			string hotTrackImageUrl, string pressedImageUrl, string title, Unit width, Unit height, bool active,
			string cssPrefix, string clickScript, ITemplate template) {
			WebControl control;
			if (template != null) {
				control = new WebControl(HtmlTextWriterTag.Div);
				template.InstantiateIn(control);
			} else if (imageUrl != "") {
				control = new WebControl(HtmlTextWriterTag.Img);
				control.Attributes["src"] = imageUrl;
				control.Attributes["alt"] = title;
				if (hotTrackImageUrl != "") {
					control.Attributes["onmouseover"] = "this.src='" + hotTrackImageUrl + "'";
					control.Attributes["onmouseout"] = "this.src='" + imageUrl + "'";
				}
				if (pressedImageUrl != "") {
					control.Attributes["onmousedown"] = "this.src='" + pressedImageUrl + "'";
					control.Attributes["onmouseup"] = "this.src='" + (hotTrackImageUrl != "" ? hotTrackImageUrl : imageUrl) + "'";
				}
			} else
				control = new WebControl(HtmlTextWriterTag.Span);
			control.Attributes["id"] = id;
			if (title != "") control.ToolTip = title;
			if (cssPrefix != "") control.CssClass = cssPrefix + button.ToString();
			if (!width.IsEmpty && width.Type != UnitType.Percentage) control.Width = width;
			if (!height.IsEmpty && height.Type != UnitType.Percentage) control.Height = height;
			if (active && IsBtnActive(item.ItemType) && clickScript != "") {
				control.Attributes["onclick"] = clickScript;
				control.Style["cursor"] = "pointer";
			}
			return control;
		}
	}

	/// <summary>The template container of a row button: the grid, the item, the button kind, its image and size.</summary>
	public class ASPxGridRowBtnCell : TableCell, INamingContainer {
		readonly ASPxGrid grid;
		readonly ASPxGridItem item;
		readonly RowButton button;
		readonly string imageUrl;
		public ASPxGridRowBtnCell(ASPxGrid grid, ASPxGridItem item, RowButton button, string imageUrl, Unit width, Unit height) {
			this.grid = grid;
			this.item = item;
			this.button = button;
			this.imageUrl = imageUrl;
			if (!width.IsEmpty) Width = width;
			if (!height.IsEmpty && height.Type != UnitType.Percentage) Height = height;
		}
		public ASPxGrid Grid { get { return grid; } }
		public ASPxGridItem Item { get { return item; } }
		public RowButton Button { get { return button; } }
		public string ImageUrl { get { return imageUrl; } }
	}

	/// <summary>Client handlers of a row-button column (set by name through the base).</summary>
	public class ASPxGridRowBtnColumnClientSideEvents : ASPxGridClientSideEventsBase {
		public ASPxGridRowBtnColumnClientSideEvents(Column column) : base(column) { }
		public override void Assign(ClientSideEvents source) {
			if (source == null) return;
			foreach (string name in source.GetHandlerNames())
				SetEventHandler(name, new ClientSideEventHandler(source.GetHandlerFunction(name)));
		}
		protected override string GetClientObjectClass() { return "ASPxClientGridRowBtnColumn"; }
	}
}

namespace DevExpress.Web.ASPxGrid.Internal {
	/// <summary>Parses a row-button column's markup: its template as an inner property.</summary>
	public class RowBtnColumnBuilder : ControlBuilder {
		public override bool AllowWhitespaceLiterals() { return false; }
	}
}
