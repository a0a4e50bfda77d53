// Stand-in for the grid's missing client-side event sets (the base of ASPxGridClientSideEvents and the
// column event sets) and its button bar collection. Written from their callers in 014.
using DevExpress.Web.ASPxDataControls;

namespace DevExpress.Web.ASPxGrid {
	public abstract class ASPxGridClientSideEventsBase : ClientSideEvents {
		protected ASPxGridClientSideEventsBase(IClientSideEventsOwner owner) : base(owner) { }
	}

	/// <summary>Client handlers of a template column: CustomRenderSelection.</summary>
	public class ASPxGridBoundTemplateColumnClientSideEvents : ASPxGridClientSideEventsBase {
		public ASPxGridBoundTemplateColumnClientSideEvents(Column column) : base(column) { }
		public ClientSideEventHandler CustomRenderSelection {
			get { return GetEventHandler("CustomRenderSelection"); }
			set { SetEventHandler("CustomRenderSelection", value); }
		}
		public override void Assign(ClientSideEvents source) {
			ASPxGridBoundTemplateColumnClientSideEvents events = source as ASPxGridBoundTemplateColumnClientSideEvents;
			if (events != null) CustomRenderSelection = events.CustomRenderSelection;
		}
		protected override string GetClientObjectClass() { return "ASPxClientGridColumn"; }
	}

	/// <summary>The buttons of the grid's button bar.</summary>
	public class ButtonBarItemCollection : Collection {
		readonly BarButtons buttonsCore = new BarButtons(null);
		public ButtonBarItemCollection(object owner) : base(owner) { }
		/// <summary>Which buttons the bar shows.</summary>
		public BarButtons ButtonsCore { get { return buttonsCore; } }
	}
}
