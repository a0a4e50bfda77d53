// Stand-in for the control suite's missing look-and-feel classes: the LookAndFeel settings object of a
// control (kind and styles, kept in view state; the actual style of a part is the kind's preset from
// Internal/LookAndFeel*StdStyles.cs, then the page controller's, the parent's and the control's own
// style, then the owner's control style), and the small look-and-feel controls (editor frame, button,
// scroll bar) that editors and the navigator render through. Written from their callers in 001; the
// suite's client scripts and images are not in the repository, so the controls render plain HTML.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxDataControls.Internal;

namespace DevExpress.Web.ASPxDataControls {
	public enum LookAndFeelKind { Default, Style3D, Flat, HotFlat, UltraFlat, Office11 }

	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class LookAndFeel : StateManager, ILookAndFeelStyleOwner {
		readonly ILookAndFeelOwner owner;
		LookAndFeelButtonStyle buttonStyle, scrollBarButtonStyle;
		LookAndFeelStyle editorStyle, labelStyle, popupStyle;
		public LookAndFeel(ILookAndFeelOwner owner) { this.owner = owner; }
		public ILookAndFeelOwner Owner { get { return owner; } }
		public LookAndFeelKind Kind {
			get { return (LookAndFeelKind)GetEnumProperty("Kind", LookAndFeelKind.Default); }
			set { SetEnumProperty("Kind", LookAndFeelKind.Default, value); Changed(); }
		}
		public LookAndFeelButtonStyle ButtonStyle { get { return GetStyle(ref buttonStyle, true) as LookAndFeelButtonStyle; } }
		public LookAndFeelButtonStyle ScrollBarButtonStyle { get { return GetStyle(ref scrollBarButtonStyle, true) as LookAndFeelButtonStyle; } }
		public LookAndFeelStyle EditorStyle { get { return GetStyle(ref editorStyle, false); } }
		public LookAndFeelStyle LabelStyle { get { return GetStyle(ref labelStyle, false); } }
		public LookAndFeelStyle PopupStyle { get { return GetStyle(ref popupStyle, false); } }
		LookAndFeelStyle GetStyle<T>(ref T field, bool button) where T : LookAndFeelStyle {
			if (field == null) {
				field = (T)(button ? new LookAndFeelButtonStyle(this) : new LookAndFeelStyle(this));
				if (IsTrackingViewState) ((IStateManager)field).TrackViewState();
			}
			return field;
		}
		void ILookAndFeelStyleOwner.OnLookAndFeelStyleChanged() { Changed(); }
		protected void Changed() { if (owner != null) owner.OnLookAndFeelChanged(); }

		/// <summary>The page's look-and-feel controller's settings, when the owner has a controller.</summary>
		LookAndFeel GetControllerLookAndFeel(ILookAndFeelOwner owner) {
			ASPxLookAndFeelController controller = owner != null ? owner.GetLookAndFeelController() : null;
			LookAndFeel laf = controller != null ? ((ILookAndFeelOwner)controller).GetLookAndFeel() : null;
			return laf != this ? laf : null;
		}
		/// <summary>The kind in force: the own one, else the parent's, else the controller's.</summary>
		public LookAndFeelKind GetActualKind() {
			if (Kind != LookAndFeelKind.Default) return Kind;
			LookAndFeel parent = owner != null ? owner.GetParentLookAndFeel() : null;
			if (parent != null && parent != this) return parent.GetActualKind();
			LookAndFeel controller = GetControllerLookAndFeel(owner);
			return controller != null ? controller.Kind : LookAndFeelKind.Default;
		}
		/// <summary>The preset styles of a kind; Default has the plain set.</summary>
		static LookAndFeelKindStdStyles GetStdStyles(LookAndFeelKind kind) {
			switch (kind) {
				case LookAndFeelKind.Style3D: return new LookAndFeelStyle3DKindStdStyles();
				case LookAndFeelKind.Flat: return new LookAndFeelFlatKindStdStyles();
				case LookAndFeelKind.HotFlat: return new LookAndFeelHotFlatKindStdStyles();
				case LookAndFeelKind.UltraFlat: return new LookAndFeelUltraFlatKindStdStyles();
				case LookAndFeelKind.Office11: return new LookAndFeelOffice11KindStdStyles();
				default: return new LookAndFeelKindStdStyles();
			}
		}
		/// <summary>Native render: the owner can render natively and asks for it by default.</summary>
		public bool IsActualNative() {
			return owner != null && owner.SupportNativeRender() && owner.GetDefaultNative();
		}

		delegate LookAndFeelStyle StdStyleGetter(LookAndFeelKindStdStyles std);
		delegate LookAndFeelStyle OwnStyleGetter(LookAndFeel laf);
		LookAndFeelStyle GetActualStyle(ILookAndFeelOwner styleOwner, LookAndFeelStyleKind styleKind, LookAndFeelStyle style, StdStyleGetter std, OwnStyleGetter own) {
			style.CopyFrom(std(GetStdStyles(GetActualKind())));
			LookAndFeel controller = GetControllerLookAndFeel(styleOwner);
			if (controller != null) style.CopyFrom(own(controller));
			LookAndFeel parent = owner != null ? owner.GetParentLookAndFeel() : null;
			if (parent != null && parent != this) style.CopyFrom(own(parent));
			style.CopyFrom(own(this));
			if (styleOwner != null) styleOwner.ApplyControlStyleToActualStyle(GetControlStyle(styleOwner), style, styleKind);
			return style;
		}
		/// <summary>The style set on the owner control itself (for editor properties, on their editor).</summary>
		static LookAndFeelStyle GetControlStyle(ILookAndFeelOwner styleOwner) {
			LookAndFeelStyle style = new LookAndFeelStyle();
			WebControl control = styleOwner as WebControl;
			EditorProperties properties = styleOwner as EditorProperties;
			if (control == null && properties != null) control = properties.Editor;
			if (control != null && control.ControlStyleCreated) style.CopyFrom(control.ControlStyle);
			return style;
		}
		public LookAndFeelButtonStyle GetActualButtonStyle(ILookAndFeelOwner styleOwner) {
			LookAndFeelButtonStyle style = (LookAndFeelButtonStyle)GetActualStyle(styleOwner, LookAndFeelStyleKind.Button, new LookAndFeelButtonStyle(),
				delegate(LookAndFeelKindStdStyles std) { return std.GetStandaloneButtonStyle(); }, delegate(LookAndFeel laf) { return laf.ButtonStyle; });
			style.HotTrackStyle.CopyFrom(GetStdStyles(GetActualKind()).GetStandaloneButtonHotTrackStyle());
			style.PressedStyle.CopyFrom(GetStdStyles(GetActualKind()).GetStandaloneButtonPressedStyle());
			style.HotTrackStyle.CopyFrom(ButtonStyle.HotTrackStyle);
			style.PressedStyle.CopyFrom(ButtonStyle.PressedStyle);
			return style;
		}
		public LookAndFeelStyle GetActualEditorStyle(ILookAndFeelOwner styleOwner) {
			return GetActualStyle(styleOwner, LookAndFeelStyleKind.Editor, new LookAndFeelStyle(),
				delegate(LookAndFeelKindStdStyles std) { return std.GetEditorStyle(); }, delegate(LookAndFeel laf) { return laf.EditorStyle; });
		}
		public LookAndFeelStyle GetActualLabelStyle(ILookAndFeelOwner styleOwner) {
			return GetActualStyle(styleOwner, LookAndFeelStyleKind.Lable, new LookAndFeelStyle(),
				delegate(LookAndFeelKindStdStyles std) { return std.GetLabelStyle(); }, delegate(LookAndFeel laf) { return laf.LabelStyle; });
		}
		public LookAndFeelStyle GetActualPopupStyle(ILookAndFeelOwner styleOwner) {
			return GetActualStyle(styleOwner, LookAndFeelStyleKind.Popup, new LookAndFeelStyle(),
				delegate(LookAndFeelKindStdStyles std) { return std.GetPopupStyle(); }, delegate(LookAndFeel laf) { return laf.PopupStyle; });
		}
		/// <summary>A status section: the kind's status preset, over which the label styles go.</summary>
		public LookAndFeelStyle GetActualStatusSectionStyle(ILookAndFeelOwner styleOwner) {
			return GetActualStyle(styleOwner, LookAndFeelStyleKind.Lable, new LookAndFeelStyle(),
				delegate(LookAndFeelKindStdStyles std) { return std.GetStatusSectionStyle(); }, delegate(LookAndFeel laf) { return laf.LabelStyle; });
		}
		/// <summary>The page's controller came or went: the owner re-renders with the new defaults.</summary>
		public void OnLookAndFeelControllerChanged(bool disposing) {
			if (owner != null) owner.OnLookAndFeelControllerChanged();
		}
		/// <summary>The controller's default settings changed.</summary>
		public void OnDefaultLookAndFeelChanged() { Changed(); }

		protected override object SaveViewState() {
			object[] state = new object[] { base.SaveViewState(), Save(buttonStyle), Save(scrollBarButtonStyle), Save(editorStyle), Save(labelStyle), Save(popupStyle) };
			foreach (object o in state) if (o != null) return state;
			return null;
		}
		static object Save(LookAndFeelStyle style) { return style != null ? ((IStateManager)style).SaveViewState() : null; }
		protected override void LoadViewState(object savedState) {
			object[] state = savedState as object[];
			if (state == null) return;
			base.LoadViewState(state[0]);
			if (state[1] != null) ((IStateManager)ButtonStyle).LoadViewState(state[1]);
			if (state[2] != null) ((IStateManager)ScrollBarButtonStyle).LoadViewState(state[2]);
			if (state[3] != null) ((IStateManager)EditorStyle).LoadViewState(state[3]);
			if (state[4] != null) ((IStateManager)LabelStyle).LoadViewState(state[4]);
			if (state[5] != null) ((IStateManager)PopupStyle).LoadViewState(state[5]);
		}
		protected override void TrackViewState() {
			base.TrackViewState();
			foreach (LookAndFeelStyle style in new LookAndFeelStyle[] { buttonStyle, scrollBarButtonStyle, editorStyle, labelStyle, popupStyle })
				if (style != null) ((IStateManager)style).TrackViewState();
		}
		public override string ToString() { return string.Empty; }
	}
}

namespace DevExpress.Web.ASPxDataControls.Internal {
	public enum LookAndFeelLabelRenderStyle { Td, Table }
	public enum LookAndFeelLabelStyleType { Label, Editor, StatusLabel }
	public enum LookAndFeelButtonRenderStyle { Table, Td, TdWithMargin }
	public enum LookAndFeelButtonType { Button, StandaloneButton, ScrollBarButton }
	public enum LookAndFeelEditorRenderStyle { Table, Td }
	public enum LookAndFeelScrollBarRenderStyle { Table, Td }
	/// <summary>The element of an editor frame that takes the focus: the text input or the cell itself.</summary>
	public enum LookAndFeelEditorFocusedElement { Input, Td }

	/// <summary>
	/// A small control of the look-and-feel set, drawn for an owner control (whose look and feel it
	/// takes). Its render ID and register ID (the ID its client object is registered under) are set by
	/// the owner; CreateControlHierarchy builds the children and PrepareControlHierarchy sets them up.
	/// </summary>
	public class LookAndFeelControl : ASPxWebControlBase {
		/// <summary>Client handlers that keep a control from being dragged or its text selected.</summary>
		protected const string LFControlDragStartProcName = "return false;";
		protected const string LFControlSelectStartProcName = "return false;";
		Unit dropDownButtonWidth = Unit.Empty;
		string dropDownImageUrl, dropDownHotTrackImageUrl = "", dropDownPressedImageUrl = "";
		/// <summary>The width of a drop-down button; empty leaves it free-sized.</summary>
		public Unit DropDownButtonWidth { get { return dropDownButtonWidth; } set { dropDownButtonWidth = value; } }
		/// <summary>The drop-down button's image: the one set, else the owner's edtDropDown.gif.</summary>
		public string DropDownImageUrl {
			get { return dropDownImageUrl ?? (owner != null ? owner.GetImageFullName("", "edtDropDown.gif", false) : ""); }
			set { dropDownImageUrl = value; }
		}
		public string DropDownHotTrackImageUrl { get { return dropDownHotTrackImageUrl; } set { dropDownHotTrackImageUrl = value ?? ""; } }
		public string DropDownPressedImageUrl { get { return dropDownPressedImageUrl; } set { dropDownPressedImageUrl = value ?? ""; } }
		readonly ASPxWebControl owner;
		string renderID = "", registerID = "";
		bool enableHtmlTagsInText;
		LookAndFeelStyle labelStyle, editorStyle, popupStyle;
		public LookAndFeelControl(ASPxWebControl owner) { this.owner = owner; }
		public ASPxWebControl Owner { get { return owner; } }
		/// <summary>The owner's look and feel.</summary>
		public LookAndFeel LookAndFeel { get { return owner != null ? ((ILookAndFeelOwner)owner).GetLookAndFeel() : null; } }
		public new string RenderID { get { return renderID; } set { renderID = value ?? ""; } }
		protected override string GetRenderID() { return renderID; }
		public string RegisterID { get { return registerID; } set { registerID = value ?? ""; } }
		/// <summary>The register ID, or the render ID when none is set.</summary>
		protected string GetRegisterID() { return registerID != "" ? registerID : RenderID; }
		public bool EnableHtmlTagsInText { get { return enableHtmlTagsInText; } set { enableHtmlTagsInText = value; } }
		/// <summary>Styles set on this control over the look-and-feel ones.</summary>
		public LookAndFeelStyle LabelStyle { get { return labelStyle ?? (labelStyle = new LookAndFeelStyle()); } }
		public LookAndFeelStyle EditorStyle { get { return editorStyle ?? (editorStyle = new LookAndFeelStyle()); } }
		public LookAndFeelStyle PopupStyle { get { return popupStyle ?? (popupStyle = new LookAndFeelStyle()); } }
		protected override bool GetDesignTime() { return owner != null ? owner.DesignTime : base.GetDesignTime(); }
		protected internal override string GetVirtualScriptFilesPath() { return owner != null ? owner.GetVirtualScriptFilesPath() : base.GetVirtualScriptFilesPath(); }
		protected internal override string GetVirtualImageFilesPath() { return owner != null ? owner.GetVirtualImageFilesPath() : base.GetVirtualImageFilesPath(); }
		protected override bool IsServerFormRequired() { return false; }
		protected override bool IsBrowserSupported() { return true; }
		/// <summary>The editor style in force: the look and feel's, then this control's own.</summary>
		public LookAndFeelStyle GetEditorStyle() {
			LookAndFeelStyle style = new LookAndFeelStyle();
			if (LookAndFeel != null) style.CopyFrom(LookAndFeel.GetActualEditorStyle(Owner));
			style.CopyFrom(EditorStyle);
			return style;
		}
		/// <summary>Writes the CSS class and the inline style set on the control to the next tag.</summary>
		protected void RenderStyleAttributes(HtmlTextWriter writer) {
			if (CssClass != "") writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
			foreach (string key in Style.Keys) writer.AddStyleAttribute(key, Style[key]);
		}
		protected internal virtual void RegisterScripts(Page page) { }
		public virtual void CreateControlHierarchy() { }
		public virtual void PrepareControlHierarchy() { }
	}

	/// <summary>The frame of an editor: a text input (or other inner element) with its client handlers.</summary>
	public class LookAndFeelEditorBase : LookAndFeelControl {
		string inputID = "", inputName = "", text = "";
		string onBlur = "", onChange = "", onClick = "", onFocus = "", onKeyDown = "", onKeyPress = "", onKeyUp = "";
		string onMouseDown = "", onMouseUp = "", onSelectStart = "", onDragStart = "";
		bool readOnly, canFocus = true, useOwnerStyleAttributes;
		Unit scrollBarSize = Unit.Pixel(16);
		public LookAndFeelEditorBase(ASPxWebControl owner) : base(owner) { }
		public string InputID { get { return inputID; } set { inputID = value ?? ""; } }
		public string InputName { get { return inputName; } set { inputName = value ?? ""; } }
		public string Text { get { return text; } set { text = value ?? ""; } }
		public string OnBlur { get { return onBlur; } set { onBlur = value ?? ""; } }
		public string OnChange { get { return onChange; } set { onChange = value ?? ""; } }
		public string OnClick { get { return onClick; } set { onClick = value ?? ""; } }
		public string OnFocus { get { return onFocus; } set { onFocus = value ?? ""; } }
		public string OnKeyDown { get { return onKeyDown; } set { onKeyDown = value ?? ""; } }
		public string OnKeyPress { get { return onKeyPress; } set { onKeyPress = value ?? ""; } }
		public string OnKeyUp { get { return onKeyUp; } set { onKeyUp = value ?? ""; } }
		public string OnMouseDown { get { return onMouseDown; } set { onMouseDown = value ?? ""; } }
		public string OnMouseUp { get { return onMouseUp; } set { onMouseUp = value ?? ""; } }
		public string OnSelectStart { get { return onSelectStart; } set { onSelectStart = value ?? ""; } }
		public string OnDragStart { get { return onDragStart; } set { onDragStart = value ?? ""; } }
		public bool ReadOnly { get { return readOnly; } set { readOnly = value; } }
		public bool CanFocus { get { return canFocus; } set { canFocus = value; } }
		/// <summary>True when the owner's own style attributes go on the editor too.</summary>
		public bool UseOwnerStyleAttributes { get { return useOwnerStyleAttributes; } set { useOwnerStyleAttributes = value; } }
		/// <summary>The width of the scroll bar drawn next to a scrolling editor.</summary>
		public Unit ScrollBarSize { get { return scrollBarSize; } set { scrollBarSize = value; } }
		/// <summary>The client handlers and input settings, on the next tag.</summary>
		protected void AddInputAttributes(HtmlTextWriter writer) {
			if (OnBlur != "") writer.AddAttribute("onblur", OnBlur);
			if (OnFocus != "") writer.AddAttribute("onfocus", OnFocus);
			if (OnChange != "") writer.AddAttribute("onchange", OnChange);
			if (OnClick != "") writer.AddAttribute("onclick", OnClick);
			if (OnKeyDown != "") writer.AddAttribute("onkeydown", OnKeyDown);
			if (OnKeyUp != "") writer.AddAttribute("onkeyup", OnKeyUp);
			if (OnKeyPress != "") writer.AddAttribute("onkeypress", OnKeyPress);
			if (OnMouseDown != "") writer.AddAttribute("onmousedown", OnMouseDown);
			if (OnMouseUp != "") writer.AddAttribute("onmouseup", OnMouseUp);
			if (OnSelectStart != "") writer.AddAttribute("onselectstart", OnSelectStart);
			if (OnDragStart != "") writer.AddAttribute("ondragstart", OnDragStart);
			if (CanFocus && AccessKey != "") writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, AccessKey);
			if (CanFocus && TabIndex != 0) writer.AddAttribute(HtmlTextWriterAttribute.Tabindex, TabIndex.ToString());
			if (!Enabled) writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
			if (ReadOnly) writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
		}
	}

	/// <summary>A one-line editor frame: a table (or cell) holding the text input, an optional image and the children (a drop-down button).</summary>
	public class LookAndFeelEditor : LookAndFeelEditorBase {
		readonly LookAndFeelEditorRenderStyle renderStyle;
		string cursor = "", imageID = "";
		bool hasImage;
		Unit imageWidth = Unit.Empty, imageHeight = Unit.Empty;
		LookAndFeelEditorFocusedElement focusedElement = LookAndFeelEditorFocusedElement.Input;
		public LookAndFeelEditor(ASPxWebControl owner, LookAndFeelEditorRenderStyle renderStyle) : base(owner) { this.renderStyle = renderStyle; }
		public string Cursor { get { return cursor; } set { cursor = value ?? ""; } }
		public LookAndFeelEditorFocusedElement FocusedElement { get { return focusedElement; } set { focusedElement = value; } }
		public bool HasImage { get { return hasImage; } set { hasImage = value; } }
		public string ImageID { get { return imageID; } set { imageID = value ?? ""; } }
		public Unit ImageWidth { get { return imageWidth; } set { imageWidth = value; } }
		public Unit ImageHeight { get { return imageHeight; } set { imageHeight = value; } }
		protected override void Render(HtmlTextWriterEx writer) {
			LookAndFeelStyle style = GetEditorStyle();
			if (RenderID != "") writer.AddAttribute(HtmlTextWriterAttribute.Id, RenderID);
			if (!Width.IsEmpty) writer.AddStyleAttribute(HtmlTextWriterStyle.Width, Width.ToString());
			if (!Height.IsEmpty) writer.AddStyleAttribute(HtmlTextWriterStyle.Height, Height.ToString());
			if (ToolTip != "") writer.AddAttribute(HtmlTextWriterAttribute.Title, ToolTip);
			RenderStyleAttributes(writer);
			style.AddStyleAttributesToRender(writer, this);
			if (renderStyle == LookAndFeelEditorRenderStyle.Table) {
				writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
				writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
				writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
				writer.RenderBeginTag(HtmlTextWriterTag.Table);
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			}
			if (Cursor != "") writer.AddStyleAttribute("cursor", Cursor);
			if (FocusedElement == LookAndFeelEditorFocusedElement.Td) AddInputAttributes(writer);
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			if (HasImage) {
				if (ImageID != "") writer.AddAttribute(HtmlTextWriterAttribute.Id, ImageID);
				if (!ImageWidth.IsEmpty) writer.AddAttribute(HtmlTextWriterAttribute.Width, ImageWidth.ToString());
				if (!ImageHeight.IsEmpty) writer.AddAttribute(HtmlTextWriterAttribute.Height, ImageHeight.ToString());
				writer.AddAttribute(HtmlTextWriterAttribute.Alt, "");
				writer.RenderBeginTag(HtmlTextWriterTag.Img);
				writer.RenderEndTag();
			}
			if (InputID != "") writer.AddAttribute(HtmlTextWriterAttribute.Id, InputID);
			if (InputName != "") writer.AddAttribute(HtmlTextWriterAttribute.Name, InputName);
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
			if (FocusedElement == LookAndFeelEditorFocusedElement.Input) AddInputAttributes(writer);
			else if (ReadOnly) writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
			if (Cursor != "") writer.AddStyleAttribute("cursor", Cursor);
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			writer.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, "none");
			style.AddClassAttributesToRenderInnerElements(writer, this);
			style.AddFontAttributesToRender(writer, this);
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
			writer.RenderEndTag();
			RenderChildren(writer);
			if (renderStyle == LookAndFeelEditorRenderStyle.Table) {
				writer.RenderEndTag();
				writer.RenderEndTag();
			}
		}
	}

	/// <summary>A push button drawn as a table (or cell) with an image and a text, and client handlers for click, focus and the mouse.</summary>
	public class LookAndFeelButton : LookAndFeelControl {
		readonly LookAndFeelButtonRenderStyle renderStyle;
		readonly LookAndFeelButtonType buttonType;
		string text = "", imageUrl = "", imageHotTrackUrl = "", imagePressedUrl = "";
		string onClick = "", onFocus = "", onBlur = "", onMouseUp = "", onMouseDown = "";
		int imagePadding, textPaddingLeft, textPaddingRight, textPaddingTop, textPaddingBottom, textShifting, cellSpacing;
		bool useSpaceIndents, canFocus, fixedWidth;
		LookAndFeelButtonStyle buttonStyle;
		public LookAndFeelButton(ASPxWebControl owner) : this(owner, LookAndFeelButtonRenderStyle.Td) { }
		public LookAndFeelButton(ASPxWebControl owner, LookAndFeelButtonRenderStyle renderStyle) : this(owner, renderStyle, LookAndFeelButtonType.Button) { }
		public LookAndFeelButton(ASPxWebControl owner, LookAndFeelButtonRenderStyle renderStyle, LookAndFeelButtonType buttonType) : base(owner) {
			this.renderStyle = renderStyle;
			this.buttonType = buttonType;
		}
		public string Text { get { return text; } set { text = value ?? ""; } }
		public string ImageUrl { get { return imageUrl; } set { imageUrl = value ?? ""; } }
		public string ImageHotTrackUrl { get { return imageHotTrackUrl; } set { imageHotTrackUrl = value ?? ""; } }
		public string ImagePressedUrl { get { return imagePressedUrl; } set { imagePressedUrl = value ?? ""; } }
		public string OnClick { get { return onClick; } set { onClick = value ?? ""; } }
		public string OnFocus { get { return onFocus; } set { onFocus = value ?? ""; } }
		public string OnBlur { get { return onBlur; } set { onBlur = value ?? ""; } }
		public string OnMouseUp { get { return onMouseUp; } set { onMouseUp = value ?? ""; } }
		public string OnMouseDown { get { return onMouseDown; } set { onMouseDown = value ?? ""; } }
		public int ImagePadding { get { return imagePadding; } set { imagePadding = value; } }
		public int TextPaddingLeft { get { return textPaddingLeft; } set { textPaddingLeft = value; } }
		public int TextPaddingRight { get { return textPaddingRight; } set { textPaddingRight = value; } }
		public int TextPaddingTop { get { return textPaddingTop; } set { textPaddingTop = value; } }
		public int TextPaddingBottom { get { return textPaddingBottom; } set { textPaddingBottom = value; } }
		/// <summary>Pixels the text moves down and right while the button is pressed (client side).</summary>
		public int TextShifting { get { return textShifting; } set { textShifting = value; } }
		public int CellSpacing { get { return cellSpacing; } set { cellSpacing = value; } }
		/// <summary>Non-breaking spaces around the text.</summary>
		public bool UseSpaceIndents { get { return useSpaceIndents; } set { useSpaceIndents = value; } }
		public bool CanFocus { get { return canFocus; } set { canFocus = value; } }
		public bool FixedWidth { get { return fixedWidth; } set { fixedWidth = value; } }
		/// <summary>The button's own style, over the look-and-feel one.</summary>
		public LookAndFeelButtonStyle ButtonStyle { get { return buttonStyle ?? (buttonStyle = new LookAndFeelButtonStyle()); } }
		public BooleanEx UseHotTrackStyle { get { return ButtonStyle.UseHotTrackStyle; } set { ButtonStyle.UseHotTrackStyle = value; } }
		public BooleanEx UsePressedStyle { get { return ButtonStyle.UsePressedStyle; } set { ButtonStyle.UsePressedStyle = value; } }
		/// <summary>The button style in force: the look and feel's (standalone or bar button), then the own one.</summary>
		public LookAndFeelButtonStyle GetButtonStyle() {
			LookAndFeelButtonStyle style = new LookAndFeelButtonStyle();
			if (LookAndFeel != null) {
				if (buttonType == LookAndFeelButtonType.ScrollBarButton) style.CopyFrom(LookAndFeel.ScrollBarButtonStyle);
				else style.CopyFrom(LookAndFeel.GetActualButtonStyle(Owner));
			}
			style.CopyFrom(ButtonStyle);
			return style;
		}
		protected override void Render(HtmlTextWriterEx writer) {
			LookAndFeelButtonStyle style = GetButtonStyle();
			if (RenderID != "") writer.AddAttribute(HtmlTextWriterAttribute.Id, RenderID);
			if (ToolTip != "") writer.AddAttribute(HtmlTextWriterAttribute.Title, ToolTip);
			if (!Enabled) writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
			else {
				if (OnClick != "") writer.AddAttribute(HtmlTextWriterAttribute.Onclick, OnClick);
				if (OnMouseUp != "") writer.AddAttribute("onmouseup", OnMouseUp);
				if (OnMouseDown != "") writer.AddAttribute("onmousedown", OnMouseDown);
			}
			if (CanFocus) {
				writer.AddAttribute(HtmlTextWriterAttribute.Tabindex, TabIndex.ToString());
				if (AccessKey != "") writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, AccessKey);
				if (OnFocus != "") writer.AddAttribute("onfocus", OnFocus);
				if (OnBlur != "") writer.AddAttribute("onblur", OnBlur);
			}
			if (!Width.IsEmpty) writer.AddStyleAttribute(HtmlTextWriterStyle.Width, Width.ToString());
			if (!Height.IsEmpty) writer.AddStyleAttribute(HtmlTextWriterStyle.Height, Height.ToString());
			if (style.Margin > 0 && renderStyle == LookAndFeelButtonRenderStyle.TdWithMargin) writer.AddStyleAttribute("margin", style.Margin + "px");
			RenderStyleAttributes(writer);
			style.AddStyleAttributesToRender(writer, this);
			if (renderStyle == LookAndFeelButtonRenderStyle.Table) {
				writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
				writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
				writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, CellSpacing.ToString());
				writer.RenderBeginTag(HtmlTextWriterTag.Table);
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			}
			style.AddTableItemStyleAttributesToRender(writer, this);
			if (!style.Wrap || FixedWidth) writer.AddAttribute(HtmlTextWriterAttribute.Nowrap, "nowrap");
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			if (ImageUrl != "") {
				if (ImagePadding > 0) writer.AddStyleAttribute("padding", ImagePadding + "px");
				writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveClientUrl(ImageUrl));
				writer.AddAttribute(HtmlTextWriterAttribute.Alt, Text);
				writer.AddStyleAttribute("vertical-align", "middle");
				writer.RenderBeginTag(HtmlTextWriterTag.Img);
				writer.RenderEndTag();
			}
			if (Text != "") {
				writer.AddStyleAttribute("padding", TextPaddingTop + "px " + TextPaddingRight + "px " + TextPaddingBottom + "px " + TextPaddingLeft + "px");
				style.AddFontAttributesToRender(writer, this);
				writer.RenderBeginTag(HtmlTextWriterTag.Span);
				writer.Write(UseSpaceIndents ? "&nbsp;" + Utils.ReplaceHTMLSpecSymbols(Text) + "&nbsp;" : Utils.ReplaceHTMLSpecSymbols(Text));
				writer.RenderEndTag();
			}
			RenderChildren(writer);
			writer.RenderEndTag();
			if (renderStyle == LookAndFeelButtonRenderStyle.Table) {
				writer.RenderEndTag();
				writer.RenderEndTag();
			}
		}
	}

	/// <summary>A vertical scroll bar cell that scrolls the element of ScrollableID (client side; the element keeps its own scrolling without script).</summary>
	public class LookAndFeelScrollBar : LookAndFeelControl {
		readonly LookAndFeelScrollBarRenderStyle renderStyle;
		string scrollableID = "";
		bool storePosition = true;
		public LookAndFeelScrollBar(ASPxWebControl owner, LookAndFeelScrollBarRenderStyle renderStyle) : base(owner) { this.renderStyle = renderStyle; }
		public string ScrollableID { get { return scrollableID; } set { scrollableID = value ?? ""; } }
		/// <summary>True when the scroll position is kept over post-backs (in a hidden field named after the register ID).</summary>
		public bool StorePosition { get { return storePosition; } set { storePosition = value; } }
		protected override void Render(HtmlTextWriterEx writer) {
			if (RenderID != "") writer.AddAttribute(HtmlTextWriterAttribute.Id, RenderID);
			if (!Width.IsEmpty) writer.AddStyleAttribute(HtmlTextWriterStyle.Width, Width.ToString());
			if (!Height.IsEmpty) writer.AddStyleAttribute(HtmlTextWriterStyle.Height, Height.ToString());
			if (!Enabled) writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
			RenderStyleAttributes(writer);
			writer.RenderBeginTag(renderStyle == LookAndFeelScrollBarRenderStyle.Td ? HtmlTextWriterTag.Td : HtmlTextWriterTag.Div);
			if (StorePosition && GetRegisterID() != "") {
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
				writer.AddAttribute(HtmlTextWriterAttribute.Name, GetRegisterID() + "Pos");
				writer.RenderBeginTag(HtmlTextWriterTag.Input);
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
		}
	}
}
