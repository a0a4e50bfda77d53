// Stand-in for the control suite's missing ClientSideEvents base: a set of named client-side (script)
// handlers kept in view state, and the script lines that attach them to a client object. Written from
// the subclasses in 001 and 014 (the suite's own client scripts are not in the repository).
using System.Collections;
using System.Text;

namespace DevExpress.Web.ASPxDataControls {
	public interface IClientSideEventsOwner {
		string GetUniqueId();
	}

	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class ClientSideEvents : StateManager {
		readonly IClientSideEventsOwner owner;
		readonly Hashtable handlers = new Hashtable();
		public ClientSideEvents(IClientSideEventsOwner owner) { this.owner = owner; }
		public IClientSideEventsOwner Owner { get { return owner; } }

		protected ClientSideEventHandler GetEventHandler(string name) {
			ClientSideEventHandler handler = (ClientSideEventHandler)handlers[name];
			if (handler == null) {
				handler = new ClientSideEventHandler(GetStringProperty(name, ""));
				handlers[name] = handler;
			}
			return handler;
		}
		protected void SetEventHandler(string name, ClientSideEventHandler value) {
			string function = value != null ? value.ClientFunction : "";
			SetStringProperty(name, "", function);
			GetEventHandler(name).ClientFunction = function;
		}
		protected override object SaveViewState() {
			foreach (DictionaryEntry entry in handlers)
				SetStringProperty((string)entry.Key, "", ((ClientSideEventHandler)entry.Value).ClientFunction);
			return base.SaveViewState();
		}
		protected override void LoadViewState(object savedState) {
			base.LoadViewState(savedState);
			handlers.Clear();
		}
		public virtual void Assign(ClientSideEvents source) { }
		/// <summary>The names of the handlers that are set.</summary>
		public string[] GetHandlerNames() {
			ArrayList names = new ArrayList();
			foreach (string name in ViewState.Keys) if (GetStringProperty(name, "") != "") names.Add(name);
			foreach (DictionaryEntry entry in handlers)
				if (!names.Contains(entry.Key) && ((ClientSideEventHandler)entry.Value).ClientFunction != "") names.Add(entry.Key);
			return (string[])names.ToArray(typeof(string));
		}
		public string GetHandlerFunction(string name) { return GetEventHandler(name).ClientFunction; }
		/// <summary>The client class the handlers attach to; a plain set has none.</summary>
		protected internal virtual string GetClientObjectClass() { return ""; }

		/// <summary>The line that attaches the named handler to the client object in localVarName, or "" when none is set.</summary>
		public string GetEventStartupScript(string localVarName, string eventName) {
			string function = GetEventHandler(eventName).ClientFunction;
			if (function == "") return "";
			return localVarName + "." + eventName + " = " + function + ";\n";
		}
		/// <summary>The lines for every handler that is set.</summary>
		public string GetStartupScript(string localVarName) {
			StringBuilder sb = new StringBuilder();
			ArrayList names = new ArrayList(ViewState.Keys);
			foreach (DictionaryEntry entry in handlers)
				if (!names.Contains(entry.Key)) names.Add(entry.Key);
			names.Sort();
			foreach (string name in names)
				sb.Append(GetEventStartupScript(localVarName, name));
			return sb.ToString();
		}
		public override string ToString() { return string.Empty; }
	}
}
