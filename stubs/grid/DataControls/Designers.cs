// Stand-in for the control suite's missing Visual Studio designer framework that Design/ of 001 builds
// on: the control designers (smart-tag verbs open the designer form on the control), the designer form's
// groups and items, the frame buffer hooks, the collaborators that tie a frame's WinForms controls to
// properties of the edited object, and the picker base of the colour picker. Design time only (never run
// under Mono). Written from the callers in Design/.
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Web.ASPxDataControls.Design.WinControls.Utils.Design;

namespace DevExpress.Web.ASPxDataControls.Design {
	/// <summary>A control designer that offers the suite's verbs: About, the designer form and its pages.</summary>
	public class ASPxControlDesignerBase : System.Web.UI.Design.ControlDesigner, IGetDesignerFrames {
		public void ShowAbout() { ASPxWebControlBase.About(); }
		/// <summary>Opens the designer form on the control, at the page of the given caption ("" for the first).</summary>
		protected void ShowDesigner(string itemCaption) {
			WebControlDesignerForm form = new WebControlDesignerForm();
			form.InitEditingObject(Component, Component.Site != null ? Component.Site.Name : Component.GetType().Name);
			form.Tag = itemCaption;
			form.ShowDialog();
		}
		public void ShowDesigner() { ShowDesigner(""); }
		public void EditAutoFormat() { ShowDesigner("Auto Format"); }
		public void EditClientEvents() { ShowDesigner(DesignerItemsManager.ClientSideEventsItemNavBarCaption); }
		public void EditColumns() { ShowDesigner("Columns"); }
		public virtual bool HasAutoFormat() { return false; }
		public virtual bool HasColumns() { return false; }
		public virtual bool HasClientEvents() { return TypeDescriptor.GetProperties(Component)["ClientSideEvents"] != null; }
		/// <summary>The pages of the designer form: client-side events when the control has them.</summary>
		public virtual DesignerItem[] GetDesignerItems() {
			ArrayList items = new ArrayList();
			if (HasClientEvents())
				items.Add(new ASPxDesignerItem("Main", DesignerItemsManager.ClientSideEventsItemNavBarCaption, "", typeof(Frames.ClientEventsEditorFrame), null, null));
			return (DesignerItem[])items.ToArray(typeof(DesignerItem));
		}
	}
	/// <summary>The designer of a control linked to a data controller: it edits DataControllerID.</summary>
	public class ASPxLinkedDataControlDesigner : ASPxControlDesignerBase {
		public string DataControllerID {
			get { PropertyDescriptor prop = TypeDescriptor.GetProperties(Component)["DataControllerID"]; return prop != null ? (string)prop.GetValue(Component) : ""; }
			set { PropertyDescriptor prop = TypeDescriptor.GetProperties(Component)["DataControllerID"]; if (prop != null) prop.SetValue(Component, value); }
		}
	}

	/// <summary>A component designer that hands the designer form its pages.</summary>
	public interface IGetDesignerFrames {
		DesignerItem[] GetDesignerItems();
	}
	/// <summary>A designer that knows the field names of its control's data.</summary>
	public interface IFieldNameProvider {
		string[] GetFieldNameArray();
	}

	/// <summary>Images embedded in the assembly, found by the end of their resource name.</summary>
	public class ImagesManager {
		public static Image GetImageFromResource(string name) {
			System.Reflection.Assembly asm = typeof(ImagesManager).Assembly;
			foreach (string resource in asm.GetManifestResourceNames())
				if (resource.EndsWith(name, StringComparison.OrdinalIgnoreCase))
					return Image.FromStream(asm.GetManifestResourceStream(resource));
			return null;
		}
	}

	/// <summary>The base of pickers: a text box panel and a button panel; the button runs the picker and puts its result in the text.</summary>
	public class ASPxPicker : UserControl {
		protected Panel pnlTextBox = new Panel();
		protected Panel pnlButton = new Panel();
		protected TextBox tbText = new TextBox();
		protected Button btnPick = new Button();
		public ASPxPicker() {
			btnPick.Text = "...";
			btnPick.Dock = DockStyle.Fill;
			pnlButton.Dock = DockStyle.Right;
			pnlButton.Width = 24;
			pnlButton.Controls.Add(btnPick);
			tbText.Dock = DockStyle.Fill;
			pnlTextBox.Dock = DockStyle.Fill;
			pnlTextBox.Controls.Add(tbText);
			btnPick.Click += delegate { string value = RunPicker(); if (value != null) { Value = value; OnTextChanged(this, EventArgs.Empty); } };
			tbText.TextChanged += delegate { OnTextChanged(this, EventArgs.Empty); };
		}
		public virtual string Value { get { return tbText.Text; } set { tbText.Text = value; } }
		/// <summary>Raised when the picked text changed.</summary>
		public event EventHandler ValueChanged;
		protected void OnTextChanged(object sender, EventArgs e) { if (ValueChanged != null) ValueChanged(this, e); }
		/// <summary>Shows the picker; null when cancelled.</summary>
		protected virtual string RunPicker() { return null; }
	}
}

namespace DevExpress.Web.ASPxDataControls.Design.WinControls.Utils.Design {
	/// <summary>A page of the designer form: a frame type to show, or a click handler, with its caption and images.</summary>
	public class DesignerItem {
		readonly string caption, description;
		readonly Type frameType;
		readonly EventHandler click;
		readonly Image largeImage, smallImage;
		readonly object tag;
		public DesignerItem(string caption, string description, Type frameType, Image largeImage, Image smallImage, object tag) {
			this.caption = caption; this.description = description; this.frameType = frameType;
			this.largeImage = largeImage; this.smallImage = smallImage; this.tag = tag;
		}
		public DesignerItem(string caption, string description, EventHandler click, Image largeImage, Image smallImage) {
			this.caption = caption; this.description = description; this.click = click;
			this.largeImage = largeImage; this.smallImage = smallImage;
		}
		public string Caption { get { return caption; } }
		public string Description { get { return description; } }
		public Type FrameType { get { return frameType; } }
		public EventHandler Click { get { return click; } }
		public Image LargeImage { get { return largeImage; } }
		public Image SmallImage { get { return smallImage; } }
		public object Tag { get { return tag; } }
	}
	/// <summary>A named group of designer items.</summary>
	public class DesignerGroup : CollectionBase {
		readonly string caption, description;
		readonly Image image;
		readonly bool expanded;
		public DesignerGroup(string caption, string description, Image image, bool expanded) {
			this.caption = caption; this.description = description; this.image = image; this.expanded = expanded;
		}
		public string Caption { get { return caption; } }
		public string Description { get { return description; } }
		public bool Expanded { get { return expanded; } }
		public void Add(DesignerItem item) { List.Add(item); }
		public DesignerItem this[int index] { get { return (DesignerItem)List[index]; } }
	}
	public class DesignerGroupCollection : CollectionBase {
		public DesignerGroup this[string caption] {
			get { foreach (DesignerGroup group in List) if (group.Caption == caption) return group; return null; }
		}
		public DesignerGroup Add(string caption, string description, Image image, bool expanded) {
			DesignerGroup group = new DesignerGroup(caption, description, image, expanded);
			List.Add(group);
			return group;
		}
	}
	/// <summary>The list of pages of a designer form, built by CreateGroups.</summary>
	public abstract class BaseDesigner {
		readonly DesignerGroupCollection groups = new DesignerGroupCollection();
		public DesignerGroupCollection Groups { get { return groups; } }
		protected abstract void CreateGroups();
		/// <summary>Builds the groups (again).</summary>
		public void Init() { CreateGroups(); }
	}
}

namespace DevExpress.Web.ASPxDataControls.Design.Helpers { }

namespace DevExpress.Web.ASPxDataControls.Design.Frames {
	/// <summary>Ties one WinForms control (text box, check box, combo box, numeric box) to a property of the edited object.</summary>
	public class UIControlsEditingObjectCollaborator {
		readonly Control control;
		readonly string propertyName;
		readonly Type propertyType;
		public UIControlsEditingObjectCollaborator(Control control, string propertyName, Type propertyType) {
			this.control = control; this.propertyName = propertyName; this.propertyType = propertyType;
		}
		public Control UIControl { get { return control; } }
		public string PropertyName { get { return propertyName; } }
		public Type PropertyType { get { return propertyType; } }
		object GetControlValue() {
			if (control is CheckBox) return ((CheckBox)control).Checked;
			if (control is NumericUpDown) return ((NumericUpDown)control).Value;
			if (control is ComboBox && ((ComboBox)control).SelectedItem != null) return ((ComboBox)control).SelectedItem;
			return control.Text;
		}
		void SetControlValue(object value) {
			if (control is CheckBox) ((CheckBox)control).Checked = Convert.ToBoolean(value);
			else if (control is NumericUpDown) ((NumericUpDown)control).Value = Convert.ToDecimal(value);
			else if (control is ComboBox && value != null && ((ComboBox)control).Items.Contains(value)) ((ComboBox)control).SelectedItem = value;
			else control.Text = Convert.ToString(value);
		}
		/// <summary>toControl: the property's value into the control; else the control's value into the property. True when a property changed.</summary>
		public bool Exchange(object editingObject, bool toControl) {
			PropertyDescriptor prop = TypeDescriptor.GetProperties(editingObject)[propertyName];
			if (prop == null) return false;
			if (toControl) { SetControlValue(prop.GetValue(editingObject)); return false; }
			object value = GetControlValue();
			if (value != null && !prop.PropertyType.IsInstanceOfType(value)) value = prop.Converter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, value);
			if (Equals(value, prop.GetValue(editingObject))) return false;
			prop.SetValue(editingObject, value);
			return true;
		}
	}
	public class UIControlsEditingObjectCollaboratorCollection : CollectionBase {
		public void Add(UIControlsEditingObjectCollaborator collaborator) { List.Add(collaborator); }
		public UIControlsEditingObjectCollaborator this[int index] { get { return (UIControlsEditingObjectCollaborator)List[index]; } }
	}
	/// <summary>The collaborators of one edited object, with a buffer of its values for Cancel.</summary>
	public class UIControlsEditingObjectCollaboratorManager {
		readonly object editingObject;
		readonly ToolTip toolTips;
		readonly UIControlsEditingObjectCollaboratorCollection collaborators = new UIControlsEditingObjectCollaboratorCollection();
		readonly Hashtable buffer = new Hashtable();
		public UIControlsEditingObjectCollaboratorManager(object editingObject, ToolTip toolTips) {
			this.editingObject = editingObject;
			this.toolTips = toolTips;
		}
		public object EditingObject { get { return editingObject; } }
		public UIControlsEditingObjectCollaboratorCollection Collaborators { get { return collaborators; } }
		/// <summary>Ties the control to the property of that name; the property's description becomes the control's tool tip.</summary>
		public void Add(Control control, string propertyName) {
			PropertyDescriptor prop = editingObject != null ? TypeDescriptor.GetProperties(editingObject)[propertyName] : null;
			collaborators.Add(new UIControlsEditingObjectCollaborator(control, propertyName, prop != null ? prop.PropertyType : typeof(string)));
			if (toolTips != null && prop != null && prop.Description != "") toolTips.SetToolTip(control, prop.Description);
		}
		/// <summary>toControls: the object's values into the controls; else the controls' values into the object. True when a property changed.</summary>
		public bool ExchangeData(bool toControls) {
			if (editingObject == null) return false;
			bool changed = false;
			for (int i = 0; i < collaborators.Count; i++) changed |= collaborators[i].Exchange(editingObject, toControls);
			return changed;
		}
		/// <summary>Keeps the object's current values.</summary>
		public void SaveData() {
			buffer.Clear();
			if (editingObject == null) return;
			for (int i = 0; i < collaborators.Count; i++) {
				PropertyDescriptor prop = TypeDescriptor.GetProperties(editingObject)[collaborators[i].PropertyName];
				if (prop != null) buffer[prop.Name] = prop.GetValue(editingObject);
			}
		}
		/// <summary>Puts the kept values back.</summary>
		public void LoadData() {
			if (editingObject == null) return;
			foreach (DictionaryEntry entry in buffer) {
				PropertyDescriptor prop = TypeDescriptor.GetProperties(editingObject)[(string)entry.Key];
				if (prop != null && !prop.IsReadOnly) prop.SetValue(editingObject, entry.Value);
			}
		}
	}
}
