// Stand-in for the control suite's missing look-and-feel enums, the style-filter owner interface, the
// attribute collection that filters and styles write their CSS attributes to, and the list-item object
// editor. Written from their callers in 001.
using System;
using System.Collections;
using System.Collections.Specialized;

namespace DevExpress.Web.ASPxDataControls {
	public enum LookAndFeelStyleFilterType { Alpha, Blur, Glow, Gradient, Shadow }
	public enum LookAndFeelStyleFilterAlphaStyle { Uniform, Linear, Radial, Rectangular }
	public enum LookAndFeelStyleFilterGradientMode { Horizontal, Vertical }

	public interface ILookAndFeelStyleFiltersOwner {
		void OnLookAndFeelStyleFilterChanged();
	}

	/// <summary>Name/value pairs (CSS or HTML attributes) kept in the order added; a repeated name keeps its first place and takes the new value.</summary>
	public class HashAttributeCollection : IEnumerable {
		readonly OrderedDictionary items = new OrderedDictionary();
		public void Add(string name, string value) { items[name] = value; }
		public void Remove(string name) { items.Remove(name); }
		public int Count { get { return items.Count; } }
		public string this[string name] {
			get { return (string)items[name]; }
			set { items[name] = value; }
		}
		/// <summary>The name at a position.</summary>
		public string this[int index] {
			get { int i = 0; foreach (string key in items.Keys) if (i++ == index) return key; throw new ArgumentOutOfRangeException("index"); }
		}
		public bool Contains(string name) { return items.Contains(name); }
		public void Clear() { items.Clear(); }
		/// <summary>Enumerates the names.</summary>
		public IEnumerator GetEnumerator() { return items.Keys.GetEnumerator(); }
	}
}

namespace DevExpress.Web.ASPxDataControls.Design {
	/// <summary>Edits an object's properties in a property grid (design time).</summary>
	public class UIObjectEditor : System.ComponentModel.Design.ObjectSelectorEditor { }
}


namespace DevExpress.Web.ASPxDataControls {
	/// <summary>A three-state flag: Default follows the owner's setting.</summary>
	public enum BooleanEx { Default, False, True }
	public enum ClientSideInitialization { Automatic, Manual }
	public enum FireCustomRenderEvents { BeforeDefaultRender, AfterDefaultRender, None }
}
