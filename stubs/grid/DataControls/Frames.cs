// Stand-in for the control suite's missing designer frames and designer captions that Design/ of 001
// and 014 name. Design time only (never run under Mono): the client-events, look-and-feel and filter
// frames are empty panels over ASPxFrame; the collection, object, editor settings and auto-format frames
// hold the controls and the hooks their subclasses in Design/ use. Written from those subclasses.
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
		protected System.Windows.Forms.ListBox lbCollection = new System.Windows.Forms.ListBox();
		protected System.Windows.Forms.Button buttonAdd = new System.Windows.Forms.Button();
		protected System.Windows.Forms.Button buttonRemove = new System.Windows.Forms.Button();
		protected System.Windows.Forms.Panel pnlListItems = new System.Windows.Forms.Panel();
		protected System.Windows.Forms.PropertyGrid pgMain = new System.Windows.Forms.PropertyGrid();
		int updateCount;
		/// <summary>The edited collection (the object the frame edits, or its collection property).</summary>
		protected Collection Collection { get { return EditingObject as Collection ?? GetCollection() as Collection; } }
		/// <summary>A new item for the Add button; null adds nothing.</summary>
		protected virtual CollectionItem CreateCollectionItem() { return null; }
		/// <summary>Between BeginUpdate and EndUpdate the list is reloaded once, at the end.</summary>
		protected void BeginUpdate() { updateCount++; }
		protected void EndUpdate() { if (--updateCount == 0) ReloadItemsList(); }
		/// <summary>Fills the list with the collection's items and shows the selected one in the property grid.</summary>
		protected void ReloadItemsList() {
			if (updateCount > 0) return;
			lbCollection.Items.Clear();
			if (Collection != null)
				for (int i = 0; i < Collection.Count; i++) lbCollection.Items.Add(Collection.GetItem(i));
			pgMain.SelectedObject = lbCollection.SelectedItem;
		}
		/// <summary>Remove needs an item to remove.</summary>
		protected virtual void SetEnableButtons(bool enable) { buttonRemove.Enabled = enable; }
		public override void InitFrame() {
			buttonAdd.Click += delegate {
				CollectionItem item = CreateCollectionItem();
				if (item == null || Collection == null) return;
				Collection.Add(item);
				ReloadItemsList();
				SetEnableButtons(true);
			};
			buttonRemove.Click += delegate {
				if (lbCollection.SelectedIndex < 0 || Collection == null) return;
				Collection.RemoveAt(lbCollection.SelectedIndex);
				ReloadItemsList();
				SetEnableButtons(Collection.Count > 0);
			};
			lbCollection.SelectedIndexChanged += delegate { pgMain.SelectedObject = lbCollection.SelectedItem; };
			ReloadItemsList();
			SetEnableButtons(Collection != null && Collection.Count > 0);
		}
	}

	/// <summary>
	/// The general settings page of an editor: text, tool tip, height, tab index, enabled and view state,
	/// each tied to the edited editor's property of that name; subclasses tie more in InitCollaborationManager.
	/// </summary>
	public class ASPxEditorGeneralSettingsEditorFrame : ASPxFrame {
		protected System.Windows.Forms.Label lText = new System.Windows.Forms.Label();
		protected System.Windows.Forms.Label bvlGeneral = new System.Windows.Forms.Label();
		protected System.Windows.Forms.TextBox tbText = new System.Windows.Forms.TextBox();
		protected System.Windows.Forms.TextBox tbToolTip = new System.Windows.Forms.TextBox();
		protected System.Windows.Forms.TextBox tbHeight = new System.Windows.Forms.TextBox();
		protected System.Windows.Forms.NumericUpDown udTabIndex = new System.Windows.Forms.NumericUpDown();
		protected System.Windows.Forms.CheckBox chbEnabled = new System.Windows.Forms.CheckBox();
		protected System.Windows.Forms.CheckBox chbViewState = new System.Windows.Forms.CheckBox();
		UIControlsEditingObjectCollaboratorManager manager;
		protected UIControlsEditingObjectCollaboratorManager CollaboratorManager {
			get {
				if (manager == null) {
					manager = new UIControlsEditingObjectCollaboratorManager(EditingObject, new System.Windows.Forms.ToolTip());
					InitCollaborationManager();
				}
				return manager;
			}
		}
		protected virtual void InitCollaborationManager() {
			AddCollaborator(tbText, "Text");
			AddCollaborator(tbToolTip, "ToolTip");
			AddCollaborator(tbHeight, "Height");
			AddCollaborator(udTabIndex, "TabIndex");
			AddCollaborator(chbEnabled, "Enabled");
			AddCollaborator(chbViewState, "EnableViewState");
		}
		protected void AddCollaborator(System.Windows.Forms.Control control, string propertyName) { CollaboratorManager.Add(control, propertyName); }
		/// <summary>An up-down changed: its value goes to the edited object.</summary>
		protected void OnUpDownControlValueChanged(object sender, System.EventArgs e) {
			if (CollaboratorManager.ExchangeData(false)) NotifyPropertyChanged();
		}
		protected override void FillBuffer() { CollaboratorManager.SaveData(); }
		protected override void FlushBuffer() { CollaboratorManager.LoadData(); }
		protected override void CopyDataFromComponent() { CollaboratorManager.ExchangeData(true); }
	}

	/// <summary>Edits one object's properties in a property grid under a caption.</summary>
	public class StringsObjectEditorFrame : ASPxFrame {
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
