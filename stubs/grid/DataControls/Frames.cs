// Stand-in for the control suite's missing designer frames and designer captions that Design/ of 001
// and 014 name. Design time only: each frame is an empty panel over ASPxFrame.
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
}
