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
		/// <summary>The frame's layout: a caption over a main panel split into a left and a right panel; the tool tips of its controls.</summary>
		protected Label lbCaption = new Label();
		protected Panel pnlMain = new Panel();
		protected Panel pnlLeft = new Panel();
		protected Panel pnlRight = new Panel();
		protected Splitter spVertical = new Splitter();
		protected ToolTip toolTips = new ToolTip();
		/// <summary>What the frame was started with (the edited object).</summary>
		protected ASPxFrame InitInfo { get { return this; } }
		StartUpInfoBase startUpInfo;
		object editingObject;
		bool saveButtonEnabled;
		/// <summary>Raised when the frame changed a property of the edited object.</summary>
		public event EventHandler PropertyChanged;
		protected void NotifyPropertyChanged() { if (PropertyChanged != null) PropertyChanged(this, EventArgs.Empty); }
		/// <summary>Whether the form's Save (apply) button is on.</summary>
		public bool SaveButtonEnabled { get { return saveButtonEnabled; } }
		protected void EnableSaveButton(bool enable) { saveButtonEnabled = enable; }
		/// <summary>Keeps the edited values (for Cancel), puts them back, and reads them into the frame's controls.</summary>
		protected virtual void FillBuffer() { }
		protected virtual void FlushBuffer() { }
		protected virtual void CopyDataFromComponent() { }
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

namespace DevExpress.Web.ASPxDataControls.Design {
	/// <summary>Designer helpers that the run-time and design-time files of 001 call.</summary>
	public class DesignUtils {
		/// <summary>True when the designed web project lies on this machine's file system.</summary>
		public static bool IsLocalProject(System.ComponentModel.ISite site) {
			System.Web.UI.Design.IWebApplication app = site.GetService(typeof(System.Web.UI.Design.IWebApplication)) as System.Web.UI.Design.IWebApplication;
			return app != null && app.RootProjectItem != null && !string.IsNullOrEmpty(app.RootProjectItem.PhysicalPath);
		}
		/// <summary>The designer of a sited control, or null.</summary>
		public static System.ComponentModel.Design.IDesigner GetControlDesigner(System.Web.UI.Control control) {
			if (control == null || control.Site == null) return null;
			System.ComponentModel.Design.IDesignerHost host = control.Site.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;
			return host != null ? host.GetDesigner(control) : null;
		}
		/// <summary>A type of the framework's designer assembly (System.Design) by its name, public or not.</summary>
		public static Type GetNonPublicTypeFromSystemDesignAssembly(string name) {
			foreach (Type type in typeof(System.ComponentModel.Design.CollectionEditor).Assembly.GetTypes())
				if (type.Name == name) return type;
			return null;
		}
	}
}

namespace DevExpress.Web.ASPxDataControls.Design.WinControls.Utils.About {
	/// <summary>
	/// Shows the About box of a product. No licence of the suite is known here, so the box always shows
	/// the evaluation note; the numbers of the caller (a product key) are not read.
	/// </summary>
	public class AboutSN {
		public static void Show(string title, Type type, int[] productCodes) {
			frmAbout.Show(title, type, true);
		}
	}
}

namespace DevExpress.Web.ASPxDataControls.Design.WinControls.Utils {
	// Event data of the suite's WinForms tool tips and view styles, named by the delegates of
	// Design/WinControls/Utils (their only users); they carry nothing more.
	public class ToolTipControllerShowEventArgs : EventArgs { }
	public class ToolTipControllerCalcSizeEventArgs : EventArgs { }
	public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs { }
	public class CheckIsNeedSerializeStyleEventArgs : EventArgs { }
	public class CreateViewStyleEventArgs : EventArgs { }
	/// <summary>What a tool tip shows for an object (the return value of IToolTipControlClient).</summary>
	public class ToolTipControlInfo {
		public object Object;
		public string Text;
	}
}
