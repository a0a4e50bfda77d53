// Stand-in, temporary: the least of the control suite's types that Design/ASPxTypeEditor.cs (named by the
// attribute of ClientSideEventHandler, which the grid's client-side events use) and the kept files of 001
// refer to, while the files of 001 that hold or need the full types are left out of the build (README).
// EditorListItemCollection, EditorButtonCollection and BarItemsCollectionEditorFrame stand in for the
// classes of those names in the left-out ListItem.cs, EditorButton.cs and
// Design/Frames/BarItemsCollectionEditorFrame.cs: when those files are built, their entries here go.
namespace DevExpress.Web.ASPxDataControls {
	public class BarItemCollection : Collection { }
	public class LookAndFeel { }
	public class EditorListItemCollection : Collection { }
	public class EditorButtonCollection : Collection { }
	public class ASPxEditorBase { public const string EditorClientScriptObjectClass = "ASPxClientEditorBase"; }
	public class ASPxListEditBase { public const string ListEditBaseClientScriptObjectClass = "ASPxClientListEditBase"; }
	public class ASPxDateEditBase { public const string DateEditBaseClientScriptObjectClass = "ASPxClientDateEditBase"; }
}
namespace DevExpress.Web.ASPxDataControls.Design.Frames {
	public class CollectionEditorFrame : ASPxFrame { }
	public class BarItemsCollectionEditorFrame : CollectionEditorFrame { }
}
namespace DevExpress.Web.ASPxDataControls {
	public class BarButton {
		readonly BarButtonType buttonType;
		public BarButton(BarButtonType buttonType) { this.buttonType = buttonType; }
		public BarButtonType ButtonType { get { return buttonType; } }
	}
}
