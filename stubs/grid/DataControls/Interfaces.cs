// Stand-in for the control suite's missing owner, listener and navigation interfaces that the run-time
// files of 001 implement or call. Their members are those the files of 001 implement explicitly or call;
// written from those callers, not from the suite's code.
using System.Collections;
using System.Web.UI;

namespace DevExpress.Web.ASPxDataControls {
	/// <summary>An object that has a look and feel, and so takes part in the look-and-feel chain.</summary>
	public interface ILookAndFeelOwner {
		LookAndFeel GetLookAndFeel();
		LookAndFeel GetParentLookAndFeel();
		ASPxLookAndFeelController GetLookAndFeelController();
		bool GetDefaultNative();
		bool GetDefaultUseHotTrackStyle();
		bool GetDefaultUsePressedStyle();
		bool SupportNativeRender();
		void ApplyControlStyleToActualStyle(LookAndFeelStyle controlStyle, LookAndFeelStyle style, LookAndFeelStyleKind styleKind);
		void OnLookAndFeelChanged();
		void OnLookAndFeelControllerChanged();
	}
	public interface ILookAndFeelStyleOwner {
		void OnLookAndFeelStyleChanged();
	}
	public interface IPathsOwner {
		void OnPathsChanged();
	}

	/// <summary>A control that answers partial-page callbacks.</summary>
	public interface ICallBackListener {
		string CallBackID { get; }
		bool CallBacksEnabled { get; }
		void AddCallBackListeners(ArrayList listeners);
		void AddCreateClientScript(HashAttributeCollection scripts);
		void PreRender();
		void ProcessPostBack(string args);
		void Render(HtmlTextWriter writer);
	}

	/// <summary>A control bound to a data controller, told of its changes and asked before each edit.</summary>
	public interface IDataControllerListener {
		bool BeforeCancel();
		bool BeforeDeleteRow(DataControllerRow row);
		bool BeforeNewRow(DataControllerRow beforeRow, bool append);
		bool BeforeStartEdit(DataControllerRow row);
		bool BeforeUpdate();
		bool CanEdit();
		bool GetReadOnly();
		bool ValidateEditValues();
		int GetPageSize();
		int[] GetVisibleRows();
		void DataModeChanged();
		void DataSourceChanged();
		void DesignerDataSourceChanged();
		void DesignerDataSourceNameChanged();
		void DoCancel();
		void DoDeleteRow(DataControllerRow row);
		void DoNewRow(bool append);
		void DoNewRowInternal(DataControllerRow beforeRow, DataControllerRow newRow, bool append);
		void DoStartEdit();
		void DoUpdate();
		void FocusedChanged();
		void ProcessingModeChanged();
		void ReadOnlyChanged();
		void RebindingNeeded();
		void RemoveRowInternal(DataControllerRow row);
		void RowDeleted();
		void StoreEditValues();
	}

	/// <summary>A control that hands out its data controller to the controls linked to it.</summary>
	public interface IGetDataController {
		ASPxDataController GetDataController();
		/// <summary>The name the designer shows for the data controller.</summary>
		string GetDataControllerName();
		void AddListener(IDataControllerListener listener);
		void RemoveListener(IDataControllerListener listener);
	}

	/// <summary>A control designer that takes the name of a control's data source.</summary>
	public interface IDesignDataSourceOwner {
		void SetDataSource(string dataSource);
	}

	/// <summary>A navigator bar: told when the navigated data changes.</summary>
	public interface INavigator {
		void ClientSideModeChanged();
		void DataModeChanged();
		void FirstVisibleIndexChanged();
		void FocusedChanged();
		void PageSizeChanged();
		void RecordCountChanged();
		void RowCountChanged();
		void SearchStateChanged();
		void StatusTextChanged();
		void VisibleRowCountChanged();
	}
}

namespace DevExpress.XtraEditors.Controls { }

namespace DevExpress.Web.ASPxDataControls {
	/// <summary>Data that a navigator bar moves through, edits and searches.</summary>
	public interface INavigatable {
		bool IsBound { get; }
		DataMode DataMode { get; }
		ProcessingMode ProcessingMode { get; set; }
		int FirstVisibleIndex { get; }
		int LastVisibleIndex { get; }
		int RecordCount { get; }
		string StatusText { get; }
		bool PostBackOnEnteringEditMode { get; }
		bool PostBackOnPostingDataChanges { get; }
		string GetName();
		void AddNavigator(INavigator navigator);
		void RemoveNavigator(INavigator navigator);
		void MoveFirst();
		void MovePrev();
		void MoveNext();
		void MoveLast();
		void NewRow(bool append);
		void DeleteRow();
		void StartEdit();
		void PostChanges();
		void CancelEdit();
		void Refresh();
		bool CanIncrementalSearch();
		void SearchRow(int columnIndex, string text);
		int[] GetSearchColumnIndexes();
		string[] GetSearchColumnCaptions();
		int GetCurrentSearchColumnIndex();
		string GetCurrentSearchString();
	}
	/// <summary>Navigable data that is shown in pages.</summary>
	public interface INavigatableEx : INavigatable {
		int CurrentPageIndex { get; set; }
		int PageSize { get; set; }
		int PageCount { get; }
		int PageIndexButtonCount { get; }
		int RowCount { get; }
		int VisibleRowCount { get; }
		void MoveNextPage();
		void MovePrevPage();
	}
}
