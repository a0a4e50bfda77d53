// Stand-in for the control suite's missing Visual Studio designer types (designer forms, frames,
// auto-preview sets) that the design-time files of 001 and 014 build on. They exist only so those files
// compile: design time never runs under Mono. A form shows the frame it is given and nothing else.
// Written from the callers in Design/ of 001 and 014.
using System;
using System.Windows.Forms;
using DevExpress.Web.ASPxDataControls.Design.Helpers;

namespace DevExpress.Web.ASPxDataControls.Design.WinControls.Utils.Design {
	/// <summary>A named set of controls a designer form previews.</summary>
	public class AutoPreviewControlSet {
		public string Name;
		public System.Web.UI.Control[] Controls;
	}
}

namespace DevExpress.Web.ASPxDataControls.Design {
	public delegate void ApplyButtonClickHandler(object sender, EventArgs e);
	public delegate void OkButtonClickHandler(object sender, EventArgs e);

	/// <summary>Base of the editor frames shown in a designer form.</summary>
	public class ASPxFrame : UserControl {
		StartUpInfoBase startUpInfo;
		object editingObject;
		public StartUpInfoBase StartUpInfo { get { return startUpInfo; } set { startUpInfo = value; } }
		public virtual object EditingObject { get { return editingObject; } set { editingObject = value; } }
		public virtual void InitFrame() { }
	}

	/// <summary>The designer's main form: edits one component.</summary>
	public class WebControlDesignerForm : Form {
		static bool isRuning;
		StartUpInfoBase startUpInfo;
		object editingObject;
		public static bool IsRuning { get { return isRuning; } }
		public StartUpInfoBase StartUpInfo { get { return startUpInfo; } set { startUpInfo = value; } }
		public object EditingObject { get { return editingObject; } }
		public void InitEditingObject(object instance, string caption) {
			editingObject = instance;
			Text = caption;
		}
		protected override void OnLoad(EventArgs e) { isRuning = true; base.OnLoad(e); }
		protected override void OnClosed(EventArgs e) { isRuning = false; base.OnClosed(e); }
	}

	/// <summary>A form holding one frame of the given type.</summary>
	public class WebControlPopupDesignerForm : Form {
		readonly ASPxFrame frame;
		object editingComponent, editingValue;
		public WebControlPopupDesignerForm(Type frameType) {
			frame = (ASPxFrame)Activator.CreateInstance(frameType);
			frame.Dock = DockStyle.Fill;
			Controls.Add(frame);
		}
		public ASPxFrame Frame { get { return frame; } }
		public object EditingComponent { get { return editingComponent; } set { editingComponent = value; } }
		public object EditingValue { get { return editingValue; } set { editingValue = value; } }
		public string CaptionForm { get { return Text; } set { Text = value; } }
		public void InitFrame() {
			frame.EditingObject = editingValue;
			frame.InitFrame();
		}
	}
}
