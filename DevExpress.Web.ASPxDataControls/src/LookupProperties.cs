/*
 * Configures a dropdown lookup editor whose items come from a bound data source, plus image and
 * binary-image editor settings. LookupProperties stores field names and a source, given as an
 * object, a pending component name or a data source control ID, and resolves them lazily through
 * GetListDataSourceView into a DataSourceView. ListDataBind then selects the rows, builds property
 * descriptors for the row type, checks KeyField and ListField, and fills Items with one entry per
 * distinct key. Changing any list setting clears the cached view, rows and descriptors and resets
 * _listBound, so the next ListDataBind call repopulates the list.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Collections;
using System.Web.UI.WebControls;
using System.Data;
using System.Reflection;
using System.Web;
using DevExpress.Web.ASPxDataControls.Internal;
using DevExpress.Web.ASPxDataControls.Design;

namespace DevExpress.Web.ASPxDataControls {
	/// <summary>
	/// Enumerating this object yields the column descriptors of the resolved list data.
	/// IDataBindingsAccessor exposes the ListDataSource binding entry that SetListDataSourceObject
	/// records.
	/// </summary>
	public class LookupProperties : DropDownListPropertiesBase, IEnumerable, IDataBindingsAccessor {
		DataBindingCollection _dataBindings;
		/// <summary>
		/// Object assigned as the list source; it must be null, an IListSource or an IEnumerable.
		/// </summary>
		object _listDataSource;
		/// <summary>
		/// Component name waiting for CheckListDataSourceString to resolve it; every
		/// SetListDataSourceObject call clears it to empty.
		/// </summary>
		private string listDataSourceString = "";
		/// <summary>
		/// Rows from the last Select on the list view, and the property descriptors built from
		/// them. Both are null until resolved and are reset whenever the source or member changes.
		/// </summary>
		IEnumerable resolvedListDataSource;
		PropertyDescriptorCollection listPropDescsCollection;
		/// <summary>
		/// False until ListDataBind has populated Items; every setter that affects the list clears
		/// it.
		/// </summary>
		bool _listBound = false;
		EventHandlerList _events;
		/// <summary>
		/// Cached data source and view with their validity flags. currentViewIsFromDataSourceID
		/// records whether the view came from ListDataSourceID, which decides whether a
		/// DataSourceViewChanged handler is attached.
		/// </summary>
		IDataSource currentDataSource;
		bool currentDataSourceValid;
		DataSourceView currentView;
		bool currentViewValid;
		bool currentViewIsFromDataSourceID;

		/// <summary>
		/// Key for the DataBinding handler in the lazily created EventHandlerList.
		/// </summary>
		private static readonly object EventDataBinding = new object();

		/// <summary>
		/// Binding expressions are resolved against the owning editor.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control BindingContainer { get { return Editor; } }

		[Category("Data"), Description("Supports the internal infrastructure of ASPxDataControls. Use the ASPxLookup.ListDataBinding event instead.")]
		public event EventHandler DataBinding {
			add { Events.AddHandler(EventDataBinding, value); }
			remove { Events.RemoveHandler(EventDataBinding, value); }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override EditorListItemCollection Items { get { return base.Items; } }

		#region DataBinding properties
		/// <summary>
		/// Gets or sets a name of a data source field, which values distinctly identify rows within the dropdown. 
		/// </summary>
		[
		ASPxSerializationVisiblity(ASPxSerializationVisiblity.LayoutVisible),
		Category("Data"),
		DefaultValue(""),
		NotifyParentProperty(true),
		Description("Gets or sets the name of the field whose values identify the dropdown's rows. "),
		TypeConverter(typeof(ASPxLookupEditorPropertiesFieldConverter))
		]
		public string KeyField {
			get { return GetStringProperty("KeyField", ""); }
			// Clearing _listBound makes the next ListDataBind rebuild Items with the new field.
			set { SetStringProperty("KeyField", "", value); _listBound = false; }
		}
		/// <summary>
		/// Gets or sets the name of the data source field that contains the URLs of graphic images which can be displayed in the editor items.
		/// </summary>
		[
		ASPxSerializationVisiblity(ASPxSerializationVisiblity.LayoutVisible),
		Category("Data"),
		DefaultValue(""),
		NotifyParentProperty(true),
		Description("Gets or sets the name of the field which contains the URLs of images that can be associated with the editor's list items."),
		TypeConverter(typeof(ASPxLookupEditorPropertiesFieldConverter))
		]
		public string ImageUrlField {
			get { return GetStringProperty("ImageUrlField", ""); }
			set { SetStringProperty("ImageUrlField", "", value); _listBound = false; }
		}
		/// <summary>
		/// Gets or sets the name of the data source's field, which values displayed in the dropdown.
		/// </summary>
		[
		ASPxSerializationVisiblity(ASPxSerializationVisiblity.LayoutVisible),
		Category("Data"),
		DefaultValue(""),
		NotifyParentProperty(true),
		Description("Gets or sets the name of the field whose values are displayed in the editor's dropdown list and edit box. "),
		TypeConverter(typeof(ASPxLookupEditorPropertiesFieldConverter))
		]
		public string ListField {
			get { return GetStringProperty("ListField", ""); }
			set { SetStringProperty("ListField", "", value); _listBound = false; }
		}
		/// <summary>
		/// Gets or sets the format string - the composition of the dropdown list field's value and text.
		/// </summary>
		[
		Category("Data"),
		DefaultValue(""),
		NotifyParentProperty(true),
		Description("Gets or sets the format pattern for the items displayed within the editor's dropdown list.")
		]
		public string ListFormatString {
			get { return GetStringProperty("ListFormatString", ""); }
			set { SetStringProperty("ListFormatString", "", value); _listBound = false; }
		}
		[
		ASPxSerializationVisiblity(ASPxSerializationVisiblity.Hidden),
		DefaultValue(""),
		Browsable(false)
		]
		public string ListDataSourceString {
			// Reads always return an empty string. The setter only records a component name, which
			// is looked up on the next read of ListDataSource or DataBindings.
			get { return ""; }
			set { listDataSourceString = value; }
		}
        [
        ASPxSerializationVisiblity(ASPxSerializationVisiblity.Hidden),
        NotifyParentProperty(true),
        DefaultValue(null),
        Browsable(false),
        Bindable(true),
        TypeConverter(typeof(ASPxLookupEditorPropertiesDataSourceConverter)),
        Description("Gets or sets the source of the data displayed within the lookup editor.")
        ]
        public object ListDataSource {
            get {
                // A pending component name is resolved first, so a source set by name is available
                // on the first read.
                CheckListDataSourceString();
                return _listDataSource;
            }
            set {
                SetListDataSourceObject(value);
            }
        }
		[
		Category("Data"),
		DefaultValue(""),
		NotifyParentProperty(true),
		Bindable(true),
		Description("Gets or sets the identifier of a source control in the current naming container to which ASPxLookup binds and from which it retrieves content based on the ListDataMember property."),
		TypeConverter(typeof(ASPxLookupEditorPropertiesDataSourceIDConverter))
		]
		public string ListDataSourceID {
			get { return GetStringProperty("ListDataSourceID", string.Empty); }
			set {
				// The literal "(None)" is stored as an empty ID, so choosing it clears the link to
				// a data source control.
				if(value == "(None)") value = string.Empty;
				SetStringProperty("ListDataSourceID", string.Empty, value);
				OnListDataPropertyChanged();
			}
		}
		/// <summary>
		/// Gets or sets the name of a specific table in a database to bind to the data source of the editor.
		/// </summary>
		[
		ASPxSerializationVisiblity(ASPxSerializationVisiblity.LayoutVisible),
		Category("Data"),
		DefaultValue(""),
		NotifyParentProperty(true),
		Description("Gets or sets a specific data member in a multimember data source of the editor."),
		TypeConverter(typeof(ASPxLookupEditorPropertiesDataMemberConverter))
		]
		public string ListDataMember {
			get { return GetStringProperty("ListDataMember", ""); }
			set {
				SetStringProperty("ListDataMember", "", value);
				// Dropping the cached source, view, rows and descriptors makes the next select
				// rebuild them for the new member.
				OnListDataPropertyChanged();
			}
		}
		/// <summary>
		/// Gets or sets a value which specifies whether the dropdown items are sorted by display text.
		/// </summary>
		[
		ASPxSerializationVisiblity(ASPxSerializationVisiblity.LayoutVisible),
		DefaultValue(true),
		NotifyParentProperty(true),
		Description("Gets or sets a value that specifies whether the items within the editor's dropdown list will be automatically sorted in ascending order.")
		]
		public bool SortByDisplayText {
			get { return GetBooleanProperty("SortByDisplayText", true); }
			set { SetBooleanProperty("SortByDisplayText", true, value); _listBound = false; }
		}
		#endregion
		#region hidden properties
		/// <summary>
		/// Created on first access, so objects without handlers carry no list. SaveViewState checks
		/// _events directly to avoid creating it.
		/// </summary>
		protected EventHandlerList Events {
			get {
				if(_events == null) {
					_events = new EventHandlerList();
				}
				return _events;
			}
		}
		#endregion

		public LookupProperties() {
		}
		internal LookupProperties(ASPxEditorBase editor)
			: base(editor) {
		}
		internal LookupProperties(EditorInplaceContainer container)
			: base(container) {
		}

		#region Methods
		/// <summary>
		/// Copies the lookup settings before the base settings. Reading prop.ListDataSource
		/// resolves any pending name on the source object, and each setter here clears this
		/// object's cached list state.
		/// </summary>
		public override void Assign(EditorProperties editorProperties) {
			if(editorProperties is LookupProperties) {
				LookupProperties prop = editorProperties as LookupProperties;
				ImageUrlField = prop.ImageUrlField;
				KeyField = prop.KeyField;
				ListField = prop.ListField;
				ListFormatString = prop.ListFormatString;
				ListDataSource = prop.ListDataSource;
				ListDataMember = prop.ListDataMember;
				SortByDisplayText = prop.SortByDisplayText;
				ListDataSourceID = prop.ListDataSourceID;
			}
			base.Assign(editorProperties);
		}
		protected internal override ASPxEditorBase CreateEditor(bool editState) {
			return new ASPxLookup(this, editState);
		}
		/// <summary>
		/// Invokes handlers added through the DataBinding event, including one that LoadViewState
		/// restored from view state.
		/// </summary>
		protected virtual void OnDataBinding(EventArgs e) {
			EventHandler handler = (EventHandler)Events[EventDataBinding];
			if(handler != null) {
				handler(this, e);
			}
		}
        /// <summary>
        /// Selects the list data, then enumerates its column descriptors rather than its rows.
        /// Returns null when the select produced no data.
        /// </summary>
        public IEnumerator GetEnumerator() {
            ResolveListDataSource();
            if(listPropDescsCollection == null) return null;
            return listPropDescsCollection.GetEnumerator();
        }
		/// <summary>
		/// Resolves listDataSourceString to a component only while no object is assigned. Because
		/// SetListDataSourceObject clears the string, each pending name is looked up until it is
		/// found and no longer.
		/// </summary>
		void CheckListDataSourceString() {
			if(_listDataSource == null && listDataSourceString != "") {
				// At design time the container comes from the Container's component container or
				// from the editor's site. Every component whose site name matches is assigned in
				// turn, so the last match wins.
				if(DesignTime) {
					IContainer container = (Container != null) ? Container.GetComponentContainer() : ((Editor != null && Editor.Site != null) ? Editor.Site.Container : null);
					if(container != null) {
						foreach(IComponent comp in container.Components) {
							if(comp.Site.Name == listDataSourceString) {
								SetListDataSourceObject(comp);
							}
						}
					}
				}
				else {
					// At run time the name is searched from the container control. When nothing is
					// found, the name stays pending and is tried again on the next read.
					object objectBinded = Utils.FindComponent(GetContainerControl(), listDataSourceString);
					if(objectBinded != null) {
						SetListDataSourceObject(objectBinded);
					}
				}
			}
		}
		#region Private members
		/// <summary>
		/// Returns the first non-public instance field of exactly type ASPxLookAndFeelController on
		/// the control's runtime type, or null. GetFields does not return private fields declared
		/// on base classes.
		/// </summary>
		protected ASPxLookAndFeelController FindLookAndFeelControllerInControl(Control control) {
			FieldInfo[] fields = control.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
			for(int i = 0; i < fields.Length; i++) {
				if(fields[i].FieldType == typeof(ASPxLookAndFeelController))
					return (ASPxLookAndFeelController)fields[i].GetValue(control);
			}
			return null;
		}
		/// <summary>
		/// Assigns the list source, invalidates the cached list state and keeps the DataBindings
		/// collection in step with the source's name.
		/// </summary>
		void SetListDataSourceObject(object value) {
			if(_listDataSource != value) {
				// A string passes this check because it is IEnumerable; other objects that are not
				// lists are rejected.
				if((value != null) && !(value is IListSource) && !(value is IEnumerable)) {
					throw new ArgumentException("An invalid list data source is being used. A valid data source must implement IEnumarable.");
				}
				// _listDataSource is set before DataBindings is read below, so
				// CheckListDataSourceString inside that getter finds an object and does nothing.
				_listDataSource = value;
				OnListDataPropertyChanged();

				// The binding name is the component's site name, or the string itself when the
				// source is a string. For example, a sited component named dsCustomers adds a
				// ListDataSource binding with expression dsCustomers, while null or an unsited
				// list removes the binding.
				string dataSourceName = null;
				IComponent comp = _listDataSource as IComponent;
				if((comp != null) && (comp.Site != null)) {
					dataSourceName = comp.Site.Name;
				}
				if(_listDataSource is string) {
					dataSourceName = (string)_listDataSource;
				}
				if((dataSourceName != null) && (dataSourceName != "")) {
					((IDataBindingsAccessor)this).DataBindings.Add(new DataBinding("ListDataSource", typeof(object), dataSourceName));
				}
				else {
					((IDataBindingsAccessor)this).DataBindings.Remove("ListDataSource");
				}
			}
			// Runs even when the value is unchanged, which ends any pending name lookup.
			listDataSourceString = "";
		}
		#endregion

		/// <summary>
		/// Fills Items once per invalidation, or on every call when rebind is true. Nothing happens
		/// at design time. _listBound is set even when the select returns no rows, so an empty
		/// source is not queried again on each call.
		/// </summary>
		internal void ListDataBind(bool rebind) {
			if(!_listBound || rebind) {
				if(!DesignTime) {
					if(Editor != null) {
						(Editor as ASPxLookup).OnListDataBinding(EventArgs.Empty);
					}
					// Editor and DataBinding handlers run before the source is resolved, so they
					// can still assign ListDataSource or ListDataSourceID.
					OnDataBinding(EventArgs.Empty);
					ResolveListDataSource();
					if(resolvedListDataSource != null) {
						// ValidateFields throws if KeyField or ListField is not a column; Items is
						// only cleared afterwards, so it stays untouched in that case.
						ValidateFields();
						PopulateListItems();
					}
					_listBound = true;
				}
			}
		}
		void ListDataSourceChanged() {
			_listBound = false;
		}
		/// <summary>
		/// Invalidates every cache. The next GetListDataSourceView call resolves the source and
		/// view again, and the next ListDataBind repopulates Items.
		/// </summary>
		protected void OnListDataPropertyChanged() {
			resolvedListDataSource = null;
			listPropDescsCollection = null;
			currentViewValid = false;
			currentDataSourceValid = false;
			ListDataSourceChanged();
		}
		#region Services
		/// <summary>
		/// In-place editors resolve through the container's control and standalone editors through
		/// the editor itself. This control is the naming scope for component and data source
		/// lookups.
		/// </summary>
		protected internal ASPxWebControlBase GetContainerControl() {
			if(Container == null) return Editor;
			return Container.GetContainerControl();
		}
		/// <summary>
		/// At run time a valid cached source is reused. Otherwise, and always at design time, the
		/// source control is looked up by ListDataSourceID, and null is returned when none
		/// implements IDataSource.
		/// </summary>
		protected IDataSource GetListDataSource() {
			if(!GetDesignTime() && currentDataSourceValid)
				if(currentDataSource != null) return currentDataSource;
            return Utils.GetDataSource(GetContainerControl(), ListDataSourceID, new Type[] { typeof(IDataSource) }) as IDataSource;
		}
		/// <summary>
		/// Raised by a view obtained through ListDataSourceID, so a change in that data source
		/// control forces a repopulation on the next bind.
		/// </summary>
		void OnListDataSourceViewChanged(object sender, EventArgs e) {
			ListDataSourceChanged();
		}
		/// <summary>
		/// ID used in error messages; for in-place editors it comes from the container.
		/// </summary>
		string GetControlID() {
			if(Container == null) return Editor.ID;
			return Container.GetEditorID(true);
		}
		/// <summary>
		/// Returns the cached view, rebuilding it when it is invalid and on every call at design
		/// time.
		/// </summary>
		protected DataSourceView GetListDataSourceView() {
			if(!currentViewValid || GetDesignTime()) {
				// Detaches from the previous view before replacing it, so an old data source
				// control no longer resets this object.
				if(currentView != null && currentViewIsFromDataSourceID)
					currentView.DataSourceViewChanged -= new EventHandler(OnListDataSourceViewChanged);
				currentDataSource = GetListDataSource();
				// Without a data source control, the assigned object and member are wrapped in a
				// ReadOnlyDataSource. With one, having ListDataSource set as well is reported
				// through Utils.ThrowTwoDataSourcesException.
				if(currentDataSource == null) {
					currentDataSource = new ReadOnlyDataSource(ListDataSource, ListDataMember);
				}
				else {
					if(ListDataSource != null)
						Utils.ThrowTwoDataSourcesException(GetControlID(), "ListDataSourceID", "ListDataSource");
				}
				currentDataSourceValid = true;
				// A null view is reported through Utils.ThrowViewNotFound for ListDataMember.
				DataSourceView view = currentDataSource.GetView(ListDataMember);
				if(view == null)
					Utils.ThrowViewNotFound(GetControlID(), "ListDataMember");
				// Only views from ListDataSourceID get the change handler, which matches the
				// detach condition above.
				this.currentViewIsFromDataSourceID = !String.IsNullOrEmpty(ListDataSourceID);
				this.currentView = view;
				if(currentView != null && currentViewIsFromDataSourceID)
					currentView.DataSourceViewChanged += new EventHandler(OnListDataSourceViewChanged);
				currentViewValid = true;
			}
			return currentView;
		}

		/// <summary>
		/// Select callback. It stores the rows and builds descriptors only for non-null data, so
		/// both stay null when the view returns nothing.
		/// </summary>
		void OnListDataSourceViewSelectCallback(IEnumerable data) {
			resolvedListDataSource = data;
			if(resolvedListDataSource != null) {
				listPropDescsCollection = CreateDescriptorCollection();
			}
		}
		void ResolveListDataSource() {
			// The result arrives through the callback, which sets resolvedListDataSource and
			// listPropDescsCollection.
			GetListDataSourceView().Select(DataSourceSelectArguments.Empty, OnListDataSourceViewSelectCallback);
		}
		/// <summary>
		/// Rebuilds Items from the resolved rows. It expects ValidateFields to have confirmed that
		/// KeyField and ListField exist.
		/// </summary>
		void PopulateListItems() {
			Items.Clear();
			// Holds the keys already added. The first row with a given key wins and later rows
			// with an equal key are skipped; for example, keys 1, 2, 1 give two items.
			ArrayList filter = new ArrayList();
			IEnumerator dataEnumerator = resolvedListDataSource.GetEnumerator();
			if(dataEnumerator != null) {
				if(dataEnumerator.MoveNext()) {
					do {
						object dataObject = dataEnumerator.Current;
						// The text and image URL come from Convert.ToString on the field values, so a
						// null value gives an empty string, while the key is kept as its original object.
						string text = Convert.ToString(listPropDescsCollection[ListField].GetValue(dataObject));
						object value = listPropDescsCollection[KeyField].GetValue(dataObject);
						// When ImageUrlField names no column, every item gets an empty image URL.
						string imageUrl = listPropDescsCollection[ImageUrlField] != null ? Convert.ToString(listPropDescsCollection[ImageUrlField].GetValue(dataObject)) : "";
						// ArrayList.IndexOf compares with Equals, so boxed keys of equal value
						// count as duplicates.
						if(filter.IndexOf(value) < 0) {
							filter.Add(value);
							EditorListItem listItem = new EditorListItem();
							// Only the display text is passed to string.Format, so the format can
							// use only placeholder {0}. For example, "Name: {0}" with text Bob
							// gives "Name: Bob".
							listItem.Text = ListFormatString != "" ? string.Format(ListFormatString, text) : text;
							listItem.Value = value;
							listItem.ImageUrl = imageUrl;
							Items.Add(listItem);
						}
					} while(dataEnumerator.MoveNext());
				}
			}
			// Sorting happens after all rows are added; when SortByDisplayText is false, items
			// keep the data order.
			if(SortByDisplayText)
				Items.Sort(new LookupItemsComparer());
		}
		/// <summary>
		/// Builds column descriptors for the resolved rows, trying these in order: ITypedList, the
		/// type of a public int indexer named Item, then the custom descriptor or runtime type of
		/// the first row.
		/// </summary>
		PropertyDescriptorCollection CreateDescriptorCollection() {
			PropertyDescriptorCollection columns;
			if((resolvedListDataSource is ITypedList)) {
				columns = ((ITypedList)resolvedListDataSource).GetItemProperties(new PropertyDescriptor[] { });
			}
			else {
				columns = null;
			}
			if(columns == null) {
				Type listType = null;
				object listItem = null;
				Type dataType = resolvedListDataSource.GetType();
				// For example, a List<Customer> exposes Item[int] typed Customer, so Customer's
				// properties become the columns. An ArrayList's indexer returns object, so the
				// first element's type is used instead.
				Type[] argTypes = new Type[] { System.Type.GetType("System.Int32") };
				PropertyInfo listTypeProp = dataType.GetProperty("Item",
					BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, null, null, argTypes, null);
				if(listTypeProp != null) {
					listType = listTypeProp.PropertyType;
				}
				if((listType == null) || (listType == System.Type.GetType("System.Object"))) {
					IEnumerator listEnumerator = resolvedListDataSource.GetEnumerator();
					if(listEnumerator.MoveNext()) {
						listItem = listEnumerator.Current;
					}
					if(listItem != null) {
						listType = listItem.GetType();
					}
				}
				// A first row with its own type descriptor supplies per-instance properties rather
				// than type-level ones.
				if((listItem != null) && (listItem is ICustomTypeDescriptor)) {
					columns = TypeDescriptor.GetProperties(listItem);
				}
				else {
					columns = TypeDescriptor.GetProperties(listType);
				}
			}
			// A source with no columns that can be found is rejected with an HttpException.
			if(columns.Count == 0) {
				throw new HttpException(string.Format("Can not retrieve data columns from the Data Source specified."));
			}
			return columns;
		}
		/// <summary>
		/// Skipped at design time. At run time KeyField and ListField must name columns, while
		/// ImageUrlField is optional.
		/// </summary>
		void ValidateFields() {
			if(DesignTime) return;
			if(listPropDescsCollection[KeyField] == null)
				throw new HttpException(string.Format("A field or property with the name '{0}' was not found on the selected datasource.", KeyField));
			if(listPropDescsCollection[ListField] == null)
				throw new HttpException(string.Format("A field or property with the name '{0}' was not found on the selected datasource.", ListField));
		}
		#endregion
		#endregion

		#region IDataBindingsAccessor Members
		/// <summary>
		/// Reading the collection first resolves a pending source name, which may add the
		/// ListDataSource binding.
		/// </summary>
		DataBindingCollection IDataBindingsAccessor.DataBindings {
			get {
				CheckListDataSourceString();
				if(_dataBindings == null) {
					_dataBindings = new DataBindingCollection();
				}
				return _dataBindings;
			}
		}

		/// <summary>
		/// Reports false without creating the collection.
		/// </summary>
		bool IDataBindingsAccessor.HasDataBindings { get { return _dataBindings != null && _dataBindings.Count > 0; } }
		#endregion

		#region IStateManager
		/// <summary>
		/// Expects the two-element array written by SaveViewState: the base state, then the
		/// DataBinding handler's method name.
		/// </summary>
		protected override void LoadViewState(object savedState) {
			if(savedState != null) {
				object[] states = (object[])savedState;
				if(states[0] != null)
					base.LoadViewState(states[0]);
				// The handler is rebuilt only for in-place editors, by binding the saved method
				// name to the control returned by Container.GetPersistedMethodTarget.
				// Delegate.CreateDelegate throws if that control has no matching method.
				if(Container != null && states[1] != null) {
					Control targetControl = Container.GetPersistedMethodTarget();
					EventHandler handler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), targetControl, (string)states[1]);
					Events.AddHandler(EventDataBinding, handler);
				}
			}
		}
		/// <summary>
		/// Only the handler's method name is persisted, and only when a Container exists and a
		/// DataBinding handler is attached; otherwise the second slot is null.
		/// </summary>
		protected override object SaveViewState() {
			object[] states = new object[2];
			states[0] = base.SaveViewState();
			if(Container != null && _events != null && Events[EventDataBinding] != null) {
				Delegate handler = Events[EventDataBinding];
				states[1] = handler.Method.Name;
			}
			else
				states[1] = null;
			return states;
		}
		#endregion
	}
	/// <summary>
	/// Shared image editor settings; Assign copies them between image property objects of any
	/// derived type.
	/// </summary>
	public abstract class ImagePropertiesBase : EditorProperties {
		/// <summary>
		/// AutoPostBack is read-only and hidden here; it returns the stored value, which defaults
		/// to false.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool AutoPostBack { get { return GetBooleanProperty("AutoPostBack", false); } }

		[ASPxSerializationVisiblity(ASPxSerializationVisiblity.LayoutVisible),
		DefaultValue(""), NotifyParentProperty(true)
		, Description("Gets or sets the text displayed when an image within the editor is unavailable.")
		]
		public string AltText {
			get { return GetStringProperty("AltText", ""); }
			set { SetStringProperty("AltText", "", value); }
		}
		[ASPxSerializationVisiblity(ASPxSerializationVisiblity.LayoutVisible),
		DefaultValue(ImageAlign.NotSet), NotifyParentProperty(true)
		, Description("Gets or sets the alignment of the image control in relation to the other items on the Web page.")
		]
		public ImageAlign ImageAlign {
			get { return (ImageAlign)GetEnumProperty("ImageAlign", ImageAlign.NotSet); }
			set {
				SetEnumProperty("ImageAlign", ImageAlign.NotSet, value);
			}
		}
		/// <summary>
		/// Gets or sets the height of the image within the image edit control.
		/// </summary>
		[ASPxSerializationVisiblity(ASPxSerializationVisiblity.LayoutVisible),
		DefaultValue(typeof(Unit), ""), NotifyParentProperty(true)
		, Description("Gets or sets the height of the image displayed within the image control.")
		]
		public Unit ImageHeight {
			get { return GetUnitProperty("ImageHeight", Unit.Empty); }
			set { SetUnitProperty("ImageHeight", Unit.Empty, value); }
		}
		/// <summary>
		/// Gets or sets the width of the image within the image edit control.
		/// </summary>
		[ASPxSerializationVisiblity(ASPxSerializationVisiblity.LayoutVisible),
		DefaultValue(typeof(Unit), ""), NotifyParentProperty(true)
		, Description("Gets or sets the width of the image displayed within the image controls.")
		]
		public Unit ImageWidth {
			get { return GetUnitProperty("ImageWidth", Unit.Empty); }
			set { SetUnitProperty("ImageWidth", Unit.Empty, value); }
		}

		public ImagePropertiesBase() {
		}
		internal ImagePropertiesBase(ASPxEditorBase editor)
			: base(editor) {
		}
		internal ImagePropertiesBase(EditorInplaceContainer container)
			: base(container) {
			// In-place editors start with AbsMiddle alignment; the other constructors keep the
			// NotSet default.
			ImageAlign = ImageAlign.AbsMiddle;
		}

		/// <summary>
		/// Copies the image settings, then the base settings, when the source is also image
		/// properties.
		/// </summary>
		public override void Assign(EditorProperties editorProperties) {
			if(editorProperties is ImagePropertiesBase) {
				ImagePropertiesBase props = editorProperties as ImagePropertiesBase;
				AltText = props.AltText;
				ImageAlign = props.ImageAlign;
				ImageHeight = props.ImageHeight;
				ImageWidth = props.ImageWidth;
			}
			base.Assign(editorProperties);
		}
	}

	/// <summary>
	/// Plain image editor settings; CreateEditor produces an ASPxImage.
	/// </summary>
	public class ImageProperties : ImagePropertiesBase {
		public ImageProperties() {
		}
		internal ImageProperties(ASPxEditorBase editor)
			: base(editor) {
		}
		internal ImageProperties(EditorInplaceContainer container)
			: base(container) {
		}
		protected internal override ASPxEditorBase CreateEditor(bool editState) {
			return new ASPxImage(this, editState);
		}
	}

	/// <summary>
	/// Adds the binary image content type, which defaults to Jpeg, and creates ASPxBinaryImage
	/// editors.
	/// </summary>
	public class BinaryImageProperties : ImagePropertiesBase {
		[DefaultValue(BinaryImageContentType.Jpeg)
		, ASPxSerializationVisiblity(ASPxSerializationVisiblity.LayoutVisible)
		, NotifyParentProperty(true)
		, Description("Gets or sets the type of the image displayed by the ASPxBinaryImage.")
		]
		public BinaryImageContentType ContentType {
			get { return (BinaryImageContentType)GetEnumProperty("ContentType", BinaryImageContentType.Jpeg); }
			set { SetEnumProperty("ContentType", BinaryImageContentType.Jpeg, value); }
		}

		public BinaryImageProperties() {
		}
		internal BinaryImageProperties(ASPxEditorBase editor)
			: base(editor) {
		}
		internal BinaryImageProperties(EditorInplaceContainer container)
			: base(container) {
		}
		/// <summary>
		/// ContentType is copied only from another BinaryImageProperties;
		/// ImagePropertiesBase.Assign then copies the shared image settings.
		/// </summary>
		public override void Assign(EditorProperties editorProperties) {
			if(editorProperties is BinaryImageProperties) {
				BinaryImageProperties props = editorProperties as BinaryImageProperties;
				ContentType = props.ContentType;
			}
			base.Assign(editorProperties);
		}
		protected internal override ASPxEditorBase CreateEditor(bool editState) {
			return new ASPxBinaryImage(this, editState);
		}
	}
}
