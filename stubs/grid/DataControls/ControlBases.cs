// Stand-in for the control suite's missing control bases: the editor base (ASPxEditorBase) and its
// text, text box, drop-down and date kinds, the editors that the editor property classes create
// (ASPxSpinEdit, ASPxButtonEdit, ASPxDateEdit, ASPxCalendar, ASPxListBox, ASPxDropDownList,
// ASPxRadioButtonList, ASPxImage, ASPxBinaryImage), and the non-visual component base
// (ASPxWebComponent). Written from their callers in 001; they render plain HTML (the suite's client
// scripts are not in the repository).
using System;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxDataControls {
	public class ValidateValueEventArgs : EventArgs {
		object value;
		bool isValid = true;
		public ValidateValueEventArgs(object value) { this.value = value; }
		public object Value { get { return value; } set { this.value = value; } }
		public bool IsValid { get { return isValid; } set { isValid = value; } }
	}
	public delegate void ValidateValueEventHandler(object sender, ValidateValueEventArgs e);

	/// <summary>
	/// An editor of one value: it keeps the value in view state, shows it as text in view mode
	/// (RenderViewer) or as an input in edit mode (RenderEditor), reads the posted value back
	/// (GetEditValue) and tells of a change (OnEditValueChanged). Its editor-specific settings are an
	/// EditorProperties object the editor creates or is handed.
	/// </summary>
	public abstract class ASPxEditorBase : ASPxWebControl, IPostBackDataHandler {
		public const string EditorClientScriptObjectClass = "ASPxClientEditorBase";
		static readonly object EventValidateValue = new object();
		EditorProperties editorProperties;
		protected bool fEditMode = true;
		readonly bool standAlone = true;

		protected ASPxEditorBase() { }
		protected ASPxEditorBase(EditorProperties editorProperties, bool editMode) {
			this.editorProperties = editorProperties;
			fEditMode = editMode;
			standAlone = false;
		}

		/// <summary>True for an editor placed on a page, false for one its properties object created inside another control.</summary>
		public bool StandAlone { get { return standAlone; } }
		public bool EditMode { get { return fEditMode; } set { fEditMode = value; } }
		public EditorProperties EditorProperties {
			get {
				if (editorProperties == null) {
					editorProperties = CreateEditorProperties();
					if (editorProperties != null) editorProperties.SetEditor(this);
				}
				return editorProperties;
			}
			set { editorProperties = value; if (value != null) value.SetEditor(this); }
		}
		[Bindable(true), DefaultValue(null)]
		public object Value {
			get { return ViewState["Value"]; }
			set { ViewState["Value"] = value; }
		}
		public virtual bool ReadOnly {
			get { return GetBooleanProperty("ReadOnly", false); }
			set { SetBooleanProperty("ReadOnly", false, value); }
		}
		public event ValidateValueEventHandler ValidateValue {
			add { Events.AddHandler(EventValidateValue, value); }
			remove { Events.RemoveHandler(EventValidateValue, value); }
		}

		protected virtual EditorProperties CreateEditorProperties() { return null; }
		protected internal virtual bool SupportEditMode() { return true; }
		protected internal bool IsEditorReadOnly() { return ReadOnly || !Enabled; }
		protected virtual string GetViewerText() { return GetDisplayText(); }
		public virtual string GetDisplayTextByValue(object value) { return value == null ? "" : value.ToString(); }
		public string GetDisplayText() { return GetDisplayTextByValue(Value); }
		protected virtual string GetDisplayEditText() { return GetDisplayText(); }
		protected virtual TextMode GetTextMode() { return TextMode.Text; }
		protected virtual int GetMaxLength() { return 0; }
		protected virtual Unit GetEditorWidth() { return Width; }
		protected virtual Unit GetEditorHeight() { return Height; }
		protected virtual bool HasUnboundItem() { return false; }
		/// <summary>Takes the value of a data row (or the value given) into the editor.</summary>
		public virtual void BindValues(DataControllerRow row, object value, bool renderValueDirectly) { Value = value; }
		protected virtual void DataBindInternal(bool rebind, bool lockValue, bool raiseOnDataBinding) {
			if (raiseOnDataBinding) OnDataBinding(EventArgs.Empty);
		}
		protected virtual void CreateControlHierarchy(bool editMode) { }
		protected virtual void PrepareControlHierarchy(bool editMode) { }
		protected virtual void PreRenderInternal(bool editMode, bool isPattern) { }
		protected virtual void RegisterClientIncludeScript(Page page, string path) { }
		/// <summary>The script lines that create the client object in localVarName.</summary>
		protected virtual void GetCreateClientObjectScript(StringBuilder stb, string localVarName, string dataControllerName, int fieldIndex) {
			stb.Append("var " + localVarName + " = new " + GetClientObjectClass() + "(\"" + RenderID + "\");\n");
		}
		/// <summary>The value posted for this editor: the form field named RenderID.</summary>
		protected virtual object GetEditValue() { return GetRequestParam(RenderID); }
		protected virtual void OnEditValueChanged() { }
		protected string GetRequestParam(string name) {
			return Page != null && Page.Request != null ? Page.Request.Params[name] : null;
		}
		/// <summary>View mode: the display text in a span.</summary>
		protected virtual void RenderViewer(HtmlTextWriter writer) {
			writer.AddAttribute(HtmlTextWriterAttribute.Id, RenderID);
			writer.RenderBeginTag(HtmlTextWriterTag.Span);
			writer.Write(System.Web.HttpUtility.HtmlEncode(GetViewerText()));
			writer.RenderEndTag();
		}
		/// <summary>Edit mode: a text input named RenderID holding the edit text.</summary>
		protected virtual void RenderEditor(HtmlTextWriter writer) {
			writer.AddAttribute(HtmlTextWriterAttribute.Id, RenderID);
			writer.AddAttribute(HtmlTextWriterAttribute.Name, RenderID);
			writer.AddAttribute(HtmlTextWriterAttribute.Type, GetTextMode() == TextMode.Password ? "password" : "text");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, GetDisplayEditText());
			if (GetMaxLength() > 0) writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, GetMaxLength().ToString());
			if (IsEditorReadOnly()) writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
		}
		protected override void OnInit(EventArgs e) {
			base.OnInit(e);
			if (Page != null && fEditMode && SupportEditMode()) Page.RegisterRequiresPostBack(this);
		}
		protected override void OnPreRender(EventArgs e) {
			base.OnPreRender(e);
			PreRenderInternal(fEditMode && SupportEditMode(), false);
			if (Page != null) RegisterClientIncludeScript(Page, GetScriptFilesPath());
		}
		protected override void Render(HtmlTextWriterEx writer) {
			if (fEditMode && SupportEditMode()) RenderEditor(writer); else RenderViewer(writer);
		}
		bool IPostBackDataHandler.LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection) {
			if (!fEditMode || !SupportEditMode() || IsEditorReadOnly()) return false;
			object value = GetEditValue();
			if (Equals(value, Value)) return false;
			ValidateValueEventArgs args = new ValidateValueEventArgs(value);
			ValidateValueEventHandler handler = (ValidateValueEventHandler)Events[EventValidateValue];
			if (handler != null) handler(this, args);
			if (!args.IsValid) return false;
			Value = args.Value;
			return true;
		}
		void IPostBackDataHandler.RaisePostDataChangedEvent() { OnEditValueChanged(); }
	}
	public abstract class ASPxTextEditBase : ASPxEditorBase {
		protected ASPxTextEditBase() { }
		protected ASPxTextEditBase(EditorProperties editorProperties, bool editMode) : base(editorProperties, editMode) { }
	}
	public abstract class ASPxTextBoxBase : ASPxTextEditBase {
		protected ASPxTextBoxBase() { }
		protected ASPxTextBoxBase(EditorProperties editorProperties, bool editMode) : base(editorProperties, editMode) { }
	}
	public abstract class ASPxDropDownListBase : ASPxTextBoxBase {
		protected ASPxDropDownListBase() { }
		protected ASPxDropDownListBase(EditorProperties editorProperties, bool editMode) : base(editorProperties, editMode) { }
	}
	public abstract class ASPxListEditBase : ASPxEditorBase {
		public const string ListEditBaseClientScriptObjectClass = "ASPxClientListEditBase";
		protected ASPxListEditBase() { }
		protected ASPxListEditBase(EditorProperties editorProperties, bool editMode) : base(editorProperties, editMode) { }
	}
	public abstract class ASPxDateEditBase : ASPxDropDownListBase {
		public const string DateEditBaseClientScriptObjectClass = "ASPxClientDateEditBase";
		protected ASPxDateEditBase() { }
		protected ASPxDateEditBase(EditorProperties editorProperties, bool editMode) : base(editorProperties, editMode) { }
	}

	/// <summary>A control that renders nothing of its own on the page (a page-wide settings holder).</summary>
	public abstract class ASPxWebComponent : ASPxWebControlBase { }
}
