// Stand-in: the data navigator's client-side event set, for ASPxDataNavigator.cs.

namespace DevExpress.Web.ASPxDataControls {
	/// <summary>Client handlers of a data navigator (set by name through the base).</summary>
	public class DataNavigatorClientSideEvents : ClientSideEvents {
		public DataNavigatorClientSideEvents(IClientSideEventsOwner owner) : base(owner) { }
		protected internal override string GetClientObjectClass() { return "ASPxClientDataNavigator"; }
	}
}
