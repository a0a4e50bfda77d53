// Stand-in for the control suite's missing editor kind enum and the event data its editor events
// derive from. Written from their callers in 001 (Internal/EditorInpaceContainerBuilder.cs,
// ParseDateEventArgs.cs, ASPxCheckBox.cs).
using System;

namespace DevExpress.Web.ASPxDataControls {
	public enum EditorType { Default, TextBox, Button, CheckBox, DateEdit, Custom }

	/// <summary>Event data that carries the name of the event (the name a bubbled event is told apart by).</summary>
	public class ExtendedEventArgs : EventArgs {
		readonly string eventName;
		public ExtendedEventArgs(string eventName) { this.eventName = eventName; }
		public string EventName { get { return eventName; } }
	}
	public delegate void ExtendedEventHandler(object sender, ExtendedEventArgs e);
}
