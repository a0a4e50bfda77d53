/*
 * Provides typed, view-state-aware collections and the items they hold. Collection checks each
 * item's type on insert, links the item back to itself, and calls OnChanged after inserts,
 * removals and clears. While a BeginUpdate/EndUpdate pair is open, those notifications are
 * suppressed and a single one comes at EndUpdate. Items derive from StateManager, which keeps
 * properties in a StateBag. The collection saves and restores its items' states as an array,
 * optionally paired with each item's type name so mixed item types can be recreated.
 * DataControllerColumnCollection narrows this to DataControllerColumn, attaching each column to
 * its controller and forwarding insert and remove events to it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxDataControls {
	public class Collection: CollectionBase, IStateManager {
		/// <summary>
		/// Set by TrackViewState; items inserted afterwards start tracking at once so their later
		/// changes are saved.
		/// </summary>
		bool marked;
		object owner;
		/// <summary>
		/// Nesting depth of BeginUpdate calls; change notifications are suppressed while it is
		/// above zero.
		/// </summary>
		int lockCount;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public object Owner {
			get { return owner; }
		}
		[Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		protected bool Locked {
			get { return lockCount > 0; }
		}
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), Browsable(false)]
		protected bool Marked {
			get { return marked; }
			set { marked = value; }
		}

		public Collection() { }
		public Collection(object owner) {
			this.owner = owner;
		}
		protected internal void BeginUpdate() { lockCount++; }
		/// <summary>
		/// Decrements without notifying, so used alone it abandons an update; EndUpdate calls it
		/// before notifying.
		/// </summary>
		protected internal void CancelUpdate() { lockCount--; }
		/// <summary>
		/// Changed checks Locked, so with nested calls only the outermost EndUpdate raises
		/// OnChanged; two BeginUpdate calls followed by one EndUpdate leave the count at 1 and
		/// raise no event.
		/// </summary>
		protected internal void EndUpdate() {
			CancelUpdate();
			Changed();
		}
		/// <summary>
		/// Rebuilds the collection from fresh copies: each source item's runtime type is created
		/// through its parameterless constructor and filled with Assign, so the two collections
		/// share no items. The whole rebuild raises one change notification.
		/// </summary>
		public virtual void Assign(Collection source) {
			BeginUpdate();
			try {
				Clear();
				if (source != null) {
					for (int i = 0; i < source.Count; i++) {
						CollectionItem item = (CollectionItem)Activator.CreateInstance(source.GetItem(i).GetType());
						item.Assign(source.GetItem(i));
						Add(item);
					}
				}
			} finally {
				EndUpdate();
			}
		}
		public void Add(CollectionItem item) { List.Add(item); }
		/// <summary>
		/// An index outside 0..Count-1 appends instead of throwing; for example, AddAt(5, item) on
		/// three items adds it at position 3.
		/// </summary>
		public void AddAt(int index, CollectionItem item) {
			if (index >= 0 && index < List.Count)
				List.Insert(index, item);
			else
				List.Add(item);
		}
		public CollectionItem GetItem(int index) {
			return (CollectionItem)List[index];
		}
		/// <summary>
		/// Removing an item that is not in the collection does nothing.
		/// </summary>
		public void Remove(CollectionItem item) {
			int index = IndexOf(item);
			if (index >= 0)
				RemoveAt(index);
		}
		protected override void OnInsert(int index, object value) {
			// Accepts the item type and its subclasses only; anything else throws before the list
			// changes.
			if (value.GetType() != GetItemType() && !(value.GetType().IsSubclassOf(GetItemType())))
				throw new HttpException("The type of the object being added to the collection does not match the type of the collection's items.");
		}
		/// <summary>
		/// Runs once the item is in the list: tracking starts if this collection already tracks,
		/// the item learns its owner, and a change is signalled.
		/// </summary>
		protected override void OnInsertComplete(int index, object value) {
			if (marked)
				(value as IStateManager).TrackViewState();
			(value as CollectionItem).SetCollection(this);
			Changed();
		}
		/// <summary>
		/// The owner is cleared before removal, so the detached item's Index reports -1.
		/// </summary>
		protected override void OnRemove(int index, object value) {
			(value as CollectionItem).SetCollection(null);
		}
		protected override void OnRemoveComplete(int index, object value) {
			Changed();
		}
		/// <summary>
		/// Detaches every item while they are still listed, since OnClearComplete runs after the
		/// list is empty.
		/// </summary>
		protected override void OnClear() {
			for (int i = 0; i < List.Count; i++)
				(List[i] as CollectionItem).SetCollection(null);
		}
		protected override void OnClearComplete() {
			Changed();
		}
		/// <summary>
		/// Copies in enumeration order starting at index; the target must have room for Count
		/// elements from that position.
		/// </summary>
		public void CopyTo(Array array, int index) {
			IEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext()) {
				array.SetValue(enumerator.Current, index++);
			}
		}
		public void AddRange(CollectionItem[] items) {
			BeginUpdate();
			try {
				foreach (CollectionItem item in items)
					Add(item);
			} finally {
				EndUpdate();
			}
		}
		public int IndexOf(CollectionItem item) {
			return List.IndexOf(item);
		}
		public virtual Type GetItemType() {
			return typeof(CollectionItem);
		}
		/// <summary>
		/// Sorts the inner list directly, so no insert or remove hooks run and no change
		/// notification is raised.
		/// </summary>
		public void Sort(IComparer comparer) {
			InnerList.Sort(comparer);
		}
		/// <summary>
		/// Subclasses return true when items may be of different types; saving and loading then use
		/// the paired layout.
		/// </summary>
		protected virtual bool NeedSaveCollectionItemType() {
			return false;
		}
		protected virtual void OnChanged() { }

		private void Changed() {
			if (!Locked) OnChanged();
		}
		protected virtual bool IsTrackingViewState {
			get { return marked; }
		}
		/// <summary>
		/// The layout must match SaveViewState. In the paired layout states is [type0, state0,
		/// type1, state1, ...], so two items give length 4 and i steps by 2. Existing items are
		/// discarded, and each new item is added before its state loads, so it is already owned and
		/// tracking.
		/// </summary>
		protected virtual void LoadViewState(Object savedState) {
			if (savedState != null) {
				BeginUpdate();
				try {
					object[] states = (object[])savedState;
					List.Clear();
					if (NeedSaveCollectionItemType())
						for (int i = 0; i < states.Length; i += 2) {
							Type t = Type.GetType((string)states[i]);
							object item = Activator.CreateInstance(t);
							Add((CollectionItem)item);
							if (states[i + 1] != null)
								((IStateManager)item).LoadViewState(states[i + 1]);
						}
					else
						for (int i = 0; i < states.Length; i++) {
							object item = Activator.CreateInstance(GetItemType());
							Add((CollectionItem)item);
							if (states[i] != null)
								((IStateManager)item).LoadViewState(states[i]);
						}
				} finally {
					EndUpdate();
				}
			}
		}
		/// <summary>
		/// Saves a slot for every item, even one whose state is null, so the array length follows
		/// Count and positions line up with LoadViewState.
		/// </summary>
		protected virtual Object SaveViewState() {
			if (NeedSaveCollectionItemType()) {
				object[] states = new object[List.Count * 2];
				for (int i = 0; i < List.Count; i++) {
					states[2 * i] = List[i].GetType().AssemblyQualifiedName;
					states[2 * i + 1] = ((IStateManager)List[i]).SaveViewState();
				}
				return states;
			} else {
				object[] states = new object[List.Count];
				for (int i = 0; i < List.Count; i++) {
					states[i] = ((IStateManager)List[i]).SaveViewState();
				}
				return states;
			}
		}
		/// <summary>
		/// Also starts tracking in existing items; items inserted later pick it up in
		/// OnInsertComplete.
		/// </summary>
		protected virtual void TrackViewState() {
			marked = true;
			for (int i = 0; i < List.Count; i++) {
				((IStateManager)List[i]).TrackViewState();
			}
		}
		#region IStateManager Members

		bool IStateManager.IsTrackingViewState {
			get { return IsTrackingViewState; }
		}

		void IStateManager.LoadViewState(object savedState) {
			LoadViewState(savedState);
		}

		object IStateManager.SaveViewState() {
			return SaveViewState();
		}

		void IStateManager.TrackViewState() {
			TrackViewState();
		}

		#endregion
	}

	public class DataControllerColumnCollection: Collection {
		/// <summary>
		/// Set by the internal constructor; with the public constructor it stays null, and inserted
		/// columns then get a null controller.
		/// </summary>
		ASPxDataController owner;
		[System.ComponentModel.Description("Gets the column object that has the specified index in the column collection. ")]
		public new DataControllerColumn this[int index] {
			get { return GetItem(index) as DataControllerColumn; }
		}
		public DataControllerColumnCollection() : base() { }
		/// <summary>
		/// Exact, case-sensitive match on DataField; a null or empty name returns null, and among
		/// duplicates the first match wins.
		/// </summary>
		public DataControllerColumn ColumnByFieldName(string fieldName) {
			if (fieldName != null && fieldName != "") {
				for (int i = 0; i < Count; i++) {
					if (this[i].DataField == fieldName) return this[i];
				}
			}
			return null;
		}
		#region ICollection Members

		[System.ComponentModel.Description("Gets a value indicating whether access to the column collection is synchronized (thread-safe). ")]
		public bool IsSynchronized {
			get {
				return false;
			}
		}
		[System.ComponentModel.Description("Gets an object that can be used to synchronize access to the column collection.")]
		public object SyncRoot {
			get {
				return this;
			}
		}
		#endregion

		internal DataControllerColumnCollection(ASPxDataController owner) : base() { this.owner = owner; }

		public override Type GetItemType() {
			return typeof(DataControllerColumn);
		}
		/// <summary>
		/// Attaches the column to the controller before it enters the list. The controller hears of
		/// the insert only outside a BeginUpdate/EndUpdate block, so batch loads such as Assign and
		/// LoadViewState do not raise it per column.
		/// </summary>
		protected override void OnInsert(int index, object value) {
			base.OnInsert(index, value);
			DataControllerColumn column = value as DataControllerColumn;
			column.SetDataController(owner);
			if (!Locked) OnColumnInsert(column);
		}
		/// <summary>
		/// Unlike insertion, removal is forwarded to the controller even while updates are locked.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value) {
			base.OnRemoveComplete(index, value);
			OnColumnRemoveComplete();
		}
		protected internal void OnColumnInsert(DataControllerColumn column) {
			if (owner != null) owner.OnColumnInsert(column);
		}
		protected internal void OnColumnRemoveComplete() {
			if (owner != null) owner.OnColumnRemoveComplete();
		}
	}

	#region Data controller columns
	/// <summary>
	/// Plain list of columns with a field-name lookup that returns the first match or null; unlike
	/// ColumnByFieldName, it does not treat an empty name specially.
	/// </summary>
	internal class DataControllerColumns: ArrayList {
		protected internal new DataControllerColumn this[int index] {
			get { return (DataControllerColumn)base[index]; }
			set { base[index] = value; }
		}
		protected internal DataControllerColumn this[string fieldName] {
			get {
				for (int i = 0; i < this.Count; i++) {
					if (this[i].DataField == fieldName) return this[i];
				}
				return null;
			}
		}
	}
	#endregion

	#region StateManager

	/// <summary>
	/// Base for objects that keep their properties in a private StateBag; tracking starts in the
	/// constructor, so every property set after construction is recorded for saving.
	/// </summary>
	public class StateManager: IStateManager {
		StateBag stateBag;
		bool marked;
		protected StateBag ViewState { get { return stateBag; } }

		public StateManager() {
			stateBag = new StateBag();
			TrackViewState();
		}
		#region Get & Set properties functions
		//StateBag functions. 

		protected object GetObjectProperty(string key, object defaultValue) {
			// Each typed pair reads and writes the bag through Utils under a string key, so a
			// getter and its setter must use the same key and default.
			return DevExpress.Web.ASPxDataControls.Internal.Utils.GetObjectProperty(ViewState, key, defaultValue);
		}
		protected void SetObjectProperty(string key, object defaultValue, object value) {
			DevExpress.Web.ASPxDataControls.Internal.Utils.SetObjectProperty(ViewState, key, defaultValue, value);
		}

		protected object GetEnumProperty(string key, object defaultValue) {
			return DevExpress.Web.ASPxDataControls.Internal.Utils.GetEnumProperty(ViewState, key, defaultValue);
		}
		protected void SetEnumProperty(string key, object defaultValue, object value) {
			DevExpress.Web.ASPxDataControls.Internal.Utils.SetEnumProperty(ViewState, key, defaultValue, value);
		}

		protected bool GetBooleanProperty(string key, bool defaultValue) {
			return DevExpress.Web.ASPxDataControls.Internal.Utils.GetBooleanProperty(ViewState, key, defaultValue);
		}
		protected void SetBooleanProperty(string key, bool defaultValue, bool value) {
			DevExpress.Web.ASPxDataControls.Internal.Utils.SetBooleanProperty(ViewState, key, defaultValue, value);
		}

		protected string GetStringProperty(string key, string defaultValue) {
			return DevExpress.Web.ASPxDataControls.Internal.Utils.GetStringProperty(ViewState, key, defaultValue);
		}
		protected void SetStringProperty(string key, string defaultValue, string value) {
			DevExpress.Web.ASPxDataControls.Internal.Utils.SetStringProperty(ViewState, key, defaultValue, value);
		}

		protected int GetIntProperty(string key, int defaultValue) {
			return DevExpress.Web.ASPxDataControls.Internal.Utils.GetIntProperty(ViewState, key, defaultValue);
		}
		protected void SetIntProperty(string key, int defaultValue, int value) {
			DevExpress.Web.ASPxDataControls.Internal.Utils.SetIntProperty(ViewState, key, defaultValue, value);
		}

		protected decimal GetDecimalProperty(string key, decimal defaultValue) {
			return DevExpress.Web.ASPxDataControls.Internal.Utils.GetDecimalProperty(ViewState, key, defaultValue);
		}
		protected void SetDecimalProperty(string key, decimal defaultValue, decimal value) {
			DevExpress.Web.ASPxDataControls.Internal.Utils.SetDecimalProperty(ViewState, key, defaultValue, value);
		}

		protected Unit GetUnitProperty(string key, Unit defaultValue) {
			return DevExpress.Web.ASPxDataControls.Internal.Utils.GetUnitProperty(ViewState, key, defaultValue);
		}
		protected void SetUnitProperty(string key, Unit defaultValue, Unit value) {
			DevExpress.Web.ASPxDataControls.Internal.Utils.SetUnitProperty(ViewState, key, defaultValue, value);
		}

		protected System.Drawing.Color GetColorProperty(string key, System.Drawing.Color defaultValue) {
			return DevExpress.Web.ASPxDataControls.Internal.Utils.GetColorProperty(ViewState, key, defaultValue);
		}
		protected void SetColorProperty(string key, System.Drawing.Color defaultValue, System.Drawing.Color value) {
			DevExpress.Web.ASPxDataControls.Internal.Utils.SetColorProperty(ViewState, key, defaultValue, value);
		}
		#endregion

		#region IStateManager
		bool IStateManager.IsTrackingViewState {
			get { return IsTrackingViewState; }
		}

		void IStateManager.LoadViewState(object savedState) {
			LoadViewState(savedState);
		}

		object IStateManager.SaveViewState() {
			return SaveViewState();
		}

		void IStateManager.TrackViewState() {
			TrackViewState();
		}
		protected bool IsTrackingViewState {
			get { return marked; }
		}
		protected virtual void LoadViewState(object savedState) {
			// A null state leaves the bag unchanged.
			if (savedState != null)
				((IStateManager)ViewState).LoadViewState(savedState);
		}
		protected virtual object SaveViewState() {
			return ((IStateManager)ViewState).SaveViewState();
		}
		protected virtual void TrackViewState() {
			// Normally already on, since the constructor calls this method.
			marked = true;
			((IStateManager)ViewState).TrackViewState();
		}

		#endregion
		 
	}

	#endregion

	#region CollectionItem
	/// <summary>
	/// Item that knows its owning collection; only Collection's insert, remove and clear hooks set
	/// and clear that owner.
	/// </summary>
	public class CollectionItem: StateManager {
		protected Collection fOwner;
		[Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public virtual int Index {
			get {
				// Returns -1 when the item is detached; otherwise it searches the owner's list.
				if (Owner == null) return -1;
				return Owner.IndexOf(this);
			}
		}
		[Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public Collection Owner {
			get { return fOwner; }
		}

		public CollectionItem() { }
		/// <summary>
		/// Copies nothing here; subclasses override it, and Collection.Assign relies on that
		/// override to copy items.
		/// </summary>
		public virtual void Assign(CollectionItem source) { }
		public override string ToString() {
			return GetType().Name;
		}
		protected internal void SetCollection(Collection owner) { fOwner = owner; }
	}
	#endregion
}
