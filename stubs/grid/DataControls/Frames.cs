// Stand-in for the control suite's missing designer frames and designer captions that Design/ of 001
// and 014 name. Design time only (never run under Mono): the client-events, look-and-feel and filter
// frames are empty panels over ASPxFrame; the collection, object and auto-format frames hold the panels
// and the hooks their subclasses in Design/ use. Written from those subclasses.
namespace DevExpress.Web.ASPxDataControls.Design {
	/// <summary>Captions of the designer's navigation items.</summary>
	public class DesignerItemsManager {
		public const string ClientSideEventsItemNavBarCaption = "Client-Side Events";
		public const string LookAndFeelItemNavBarCaption = "Look And Feel";
		public const string LookAndFeelStyleFiltersItemNavBarCaption = "Style Filters";
		public const string BarItemsItemNavBarCaption = "Bar Items";
		public const string ButtonsItemNavBarCaption = "Buttons";
		public const string ListItemsItemNavBarCaption = "List Items";
	}
}

namespace DevExpress.Web.ASPxDataControls.Design.Frames {
	public class ClientEventsEditorFrame : ASPxFrame { }
	public class LookAndFeelDesignerFrame : ASPxFrame { }
	public class LookAndFeelStyleFilterEditorFrame : ASPxFrame { }

	/// <summary>Edits a collection property of the edited object: a caption over a left list panel and a right panel of controls.</summary>
	public class CollectionEditorFrame : ASPxFrame {
		protected System.Windows.Forms.Label lbCaption = new System.Windows.Forms.Label();
		protected System.Windows.Forms.Panel pnlMain = new System.Windows.Forms.Panel();
		protected System.Windows.Forms.Panel pnlLeft = new System.Windows.Forms.Panel();
		protected System.Windows.Forms.Panel pnlRight = new System.Windows.Forms.Panel();
		protected System.Windows.Forms.Panel pnlCollectionCtrls = new System.Windows.Forms.Panel();
		public CollectionEditorFrame() {
			lbCaption.Dock = System.Windows.Forms.DockStyle.Top;
			pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
			pnlCollectionCtrls.Dock = System.Windows.Forms.DockStyle.Top;
			pnlLeft.Controls.Add(pnlCollectionCtrls);
			pnlMain.Controls.Add(pnlRight);
			pnlMain.Controls.Add(pnlLeft);
		}
		/// <summary>The caption over the list of items.</summary>
		public string ListItemsCaption { get { return lbCaption.Text; } set { lbCaption.Text = value; } }
		/// <summary>The name of the edited object's collection property.</summary>
		protected virtual string GetCollectionPropertyName() { return ""; }
		/// <summary>The edited collection: the named property of the edited object.</summary>
		protected object GetCollection() {
			if (EditingObject == null) return null;
			System.ComponentModel.PropertyDescriptor prop = System.ComponentModel.TypeDescriptor.GetProperties(EditingObject)[GetCollectionPropertyName()];
			return prop != null ? prop.GetValue(EditingObject) : null;
		}
	}

	/// <summary>Edits one object's properties in a property grid under a caption.</summary>
	public class StringsObjectEditorFrame : ASPxFrame {
		protected System.Windows.Forms.Label lbCaption = new System.Windows.Forms.Label();
		protected System.Windows.Forms.Panel pnlMain = new System.Windows.Forms.Panel();
		protected System.Windows.Forms.Panel pnlLeft = new System.Windows.Forms.Panel();
		protected System.Windows.Forms.Panel pnlRight = new System.Windows.Forms.Panel();
		protected System.Windows.Forms.Splitter spVertical = new System.Windows.Forms.Splitter();
		protected System.Windows.Forms.PropertyGrid pgMain = new System.Windows.Forms.PropertyGrid();
		public StringsObjectEditorFrame() {
			lbCaption.Dock = System.Windows.Forms.DockStyle.Top;
			pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
			pgMain.Dock = System.Windows.Forms.DockStyle.Fill;
			pnlRight.Controls.Add(pgMain);
			pnlMain.Controls.Add(pnlRight);
			pnlMain.Controls.Add(spVertical);
			pnlMain.Controls.Add(pnlLeft);
		}
		protected virtual object GetEditingObject() { return EditingObject; }
		protected virtual string GetEditingObjectName() { return ""; }
		public override void InitFrame() {
			lbCaption.Text = GetEditingObjectName();
			pgMain.SelectedObject = GetEditingObject();
		}
	}

	/// <summary>
	/// Previews the edited control with a chosen auto format. The preview control is a copy of the
	/// edited one; subclasses add the script that fills it with sample data, the assemblies it needs and
	/// the markup it is persisted to.
	/// </summary>
	public class AutoFormatDesignerFrame : ASPxFrame {
		/// <summary>The control shown in the preview: the edited control.</summary>
		protected System.Web.UI.Control PreviewCtrl { get { return EditingObject as System.Web.UI.Control; } }
		/// <summary>The C# lines that bind the preview control to sample data.</summary>
		protected virtual string GetInitializeScript() { return ""; }
		/// <summary>Copies the assemblies the preview page needs into its bin folder.</summary>
		protected virtual void CopyAssembliesWhidbey(string tempBinDir) {
			string path = typeof(AutoFormatDesignerFrame).Assembly.Location;
			System.IO.File.Copy(path, System.IO.Path.Combine(tempBinDir, System.IO.Path.GetFileName(path)), true);
		}
		/// <summary>The names of the assemblies the preview page references.</summary>
		protected virtual string[] GetAssemblyNames() {
			return new string[] { "System", "System.Data", "System.Web", typeof(AutoFormatDesignerFrame).Assembly.GetName().Name };
		}
		/// <summary>The markup of the preview control.</summary>
		protected virtual string GetControlsPersist() {
			return PreviewCtrl != null ? "<" + PreviewCtrl.GetType().Name + " ID=\"" + PreviewCtrl.ID + "\" runat=\"server\" />" : "";
		}
	}
}
