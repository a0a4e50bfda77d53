// Stand-in, temporary: BarItemsCollectionEditorFrame stands in for the class of that name in the
// left-out Design/Frames/BarItemsCollectionEditorFrame.cs (named by the kept Design/ASPxTypeEditor.cs);
// when that file is built, this file goes.
namespace DevExpress.Web.ASPxDataControls.Design.Frames {
	public class BarItemsCollectionEditorFrame : CollectionEditorFrame { }
}
