// Stand-in for the control suite's missing rendering helpers: the HTML writer its controls render
// through, the browser sniffer, the client script registration (script files under the controls'
// script path, startup scripts), the tag-prefix registry of saved skins, the layout serializer and the
// auto-format manager (no predefined formats ship in the repository), the object converter of
// markup values and the property restore order attribute. Written from their callers in 001.
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web.UI;
using System.Xml;

namespace DevExpress.Web.ASPxDataControls {
	/// <summary>The HTML writer that the suite's controls render with.</summary>
	public class HtmlTextWriterEx : HtmlTextWriter {
		public HtmlTextWriterEx(TextWriter writer) : base(writer) { }
	}

	public enum BrowserType { Unknown, IE4, IE6, Netscape4, Netscape6, Netscape7, Mozilla, Opera }

	/// <summary>The kind of browser, read off its user agent string.</summary>
	public class Browser {
		readonly BrowserType browserType;
		public Browser(BrowserType browserType) { this.browserType = browserType; }
		public Browser(string userAgent) { browserType = GetBrowserType(userAgent ?? ""); }
		public BrowserType BrowserType { get { return browserType; } }

		static BrowserType GetBrowserType(string userAgent) {
			if (userAgent.IndexOf("Opera", StringComparison.Ordinal) >= 0) return BrowserType.Opera;
			int msie = userAgent.IndexOf("MSIE ", StringComparison.Ordinal);
			if (msie >= 0) {
				int version;
				int.TryParse(userAgent.Substring(msie + 5, 1), out version);
				return version >= 5 || version == 1 ? BrowserType.IE6 : BrowserType.IE4;
			}
			if (userAgent.IndexOf("Trident/", StringComparison.Ordinal) >= 0) return BrowserType.IE6;
			if (userAgent.IndexOf("Netscape/7", StringComparison.Ordinal) >= 0) return BrowserType.Netscape7;
			if (userAgent.IndexOf("Netscape6", StringComparison.Ordinal) >= 0) return BrowserType.Netscape6;
			if (userAgent.StartsWith("Mozilla/4", StringComparison.Ordinal)) return BrowserType.Netscape4;
			if (userAgent.StartsWith("Mozilla/", StringComparison.Ordinal)) return BrowserType.Mozilla;
			return BrowserType.Unknown;
		}
	}

	public enum SerializerType { Layouts, Themes }

	/// <summary>
	/// Saves a control's properties to XML and reads them back: the properties with a
	/// ASPxSerializationVisiblity of LayoutVisible (layouts), or every read/write property not Hidden
	/// (themes), written as their invariant string form.
	/// </summary>
	public class LayoutSerializer {
		readonly SerializerType type;
		public LayoutSerializer(SerializerType type) { this.type = type; }

		bool IsSerialized(PropertyDescriptor prop) {
			if (prop.IsReadOnly || !prop.Converter.CanConvertFrom(typeof(string))) return false;
			ASPxSerializationVisiblityAttribute attr = (ASPxSerializationVisiblityAttribute)prop.Attributes[typeof(ASPxSerializationVisiblityAttribute)];
			ASPxSerializationVisiblity visibility = attr != null ? attr.Visibility : ASPxSerializationVisiblity.Undefined;
			return type == SerializerType.Layouts ? visibility == ASPxSerializationVisiblity.LayoutVisible : visibility != ASPxSerializationVisiblity.Hidden;
		}
		public void Save(object component, Stream stream) {
			XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
			writer.WriteStartElement(component.GetType().Name);
			foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(component)) {
				if (!IsSerialized(prop) || !prop.ShouldSerializeValue(component)) continue;
				writer.WriteAttributeString(prop.Name, prop.Converter.ConvertToInvariantString(prop.GetValue(component)));
			}
			writer.WriteEndElement();
			writer.Flush();
		}
		public void Restore(object component, Stream stream) {
			XmlDocument doc = new XmlDocument();
			doc.Load(stream);
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(component);
			foreach (XmlAttribute attr in doc.DocumentElement.Attributes) {
				PropertyDescriptor prop = props.Find(attr.Name, false);
				if (prop != null && IsSerialized(prop))
					prop.SetValue(component, prop.Converter.ConvertFromInvariantString(attr.Value));
			}
		}
		/// <summary>Restores only the saved values of the named object property of the component.</summary>
		public void RestoreProperty(object component, string propertyName, Stream stream) {
			PropertyDescriptor prop = TypeDescriptor.GetProperties(component).Find(propertyName, false);
			if (prop != null) Restore(prop.GetValue(component), stream);
		}
	}

	/// <summary>Named sets of style settings. The repository holds none, so no name is known.</summary>
	public class AutoFormatManager {
		public bool ContainsAutoFormat(string name) { return false; }
		public void ApplyAutoFormat(string name, Control control) { ApplyAutoFormat(name, control, false); }
		public void ApplyAutoFormat(string name, Control control, bool restoreDefault) {
			if (!ContainsAutoFormat(name)) throw new ArgumentException("Unknown auto format: " + name);
		}
		public Stream GetLookAndFeelControllerAutoFormatStream(string name) { return null; }
		public void ReleaseAllResources() { }
	}
}

namespace DevExpress.Web.ASPxDataControls.Internal {
	/// <summary>Reads a markup value as the type it spells: a bool, an integer, a decimal or else the string.</summary>
	public class ObjectConverter : TypeConverter {
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			string s = value as string;
			if (s == null) return base.ConvertFrom(context, culture, value);
			bool b; int i; decimal d;
			if (bool.TryParse(s, out b)) return b;
			if (int.TryParse(s, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out i)) return i;
			if (decimal.TryParse(s, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out d)) return d;
			return s;
		}
	}

	/// <summary>The order in which a saved property is restored (lower first).</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ASPxPropertyRestoreOrderAttribute : Attribute {
		readonly int order;
		public ASPxPropertyRestoreOrderAttribute(int order) { this.order = order; }
		public int Order { get { return order; } }
	}

	/// <summary>The tag prefixes of the control types a saved skin holds, with their register lines.</summary>
	public class TagPrefixRegistrator {
		readonly Hashtable prefixByType = new Hashtable();
		readonly Hashtable namespaceByPrefix = new Hashtable();
		readonly Hashtable assemblyByPrefix = new Hashtable();
		bool registered;
		public void AddType(Type type) {
			string key = type.Namespace + "," + type.Assembly.GetName().Name;
			foreach (DictionaryEntry e in namespaceByPrefix)
				if ((string)e.Value + "," + assemblyByPrefix[e.Key] == key) { prefixByType[type] = e.Key; return; }
			string prefix = "cc" + (namespaceByPrefix.Count + 1);
			namespaceByPrefix[prefix] = type.Namespace;
			assemblyByPrefix[prefix] = type.Assembly.GetName().Name;
			prefixByType[type] = prefix;
		}
		public string GetTagPrefixByType(Type type) {
			if (!prefixByType.ContainsKey(type)) AddType(type);
			return (string)prefixByType[type];
		}
		public string GetNamespaceByTagPrefix(string prefix) { return (string)namespaceByPrefix[prefix]; }
		/// <summary>The assembly registered for the prefix, loaded by its name; null when unknown.</summary>
		public Assembly GetAssemblyByTagPrefix(string prefix) {
			string name = (string)assemblyByPrefix[prefix];
			if (string.IsNullOrEmpty(name)) return null;
			try { return Assembly.Load(name); } catch (IOException) { return null; }
		}
		/// <summary>Reads a line &lt;%@ Register TagPrefix="x" Namespace="y" Assembly="z" %&gt;.</summary>
		public void AddAssemblyFromString(string line) {
			string prefix = GetAttribute(line, "TagPrefix"), ns = GetAttribute(line, "Namespace"), asm = GetAttribute(line, "Assembly");
			if (prefix == null) return;
			namespaceByPrefix[prefix] = ns;
			assemblyByPrefix[prefix] = asm;
		}
		static string GetAttribute(string line, string name) {
			int i = line.IndexOf(name + "=\"", StringComparison.OrdinalIgnoreCase);
			if (i < 0) return null;
			i += name.Length + 2;
			int j = line.IndexOf('"', i);
			return j < 0 ? null : line.Substring(i, j - i);
		}
		/// <summary>The register lines not written yet (one a prefix), or "" when none.</summary>
		public string GetRegisterStrings() {
			if (registered) return "";
			ArrayList lines = new ArrayList();
			foreach (DictionaryEntry e in namespaceByPrefix)
				lines.Add("<%@ Register TagPrefix=\"" + e.Key + "\" Namespace=\"" + e.Value + "\" Assembly=\"" + assemblyByPrefix[e.Key] + "\" %>");
			return string.Join(Environment.NewLine, (string[])lines.ToArray(typeof(string)));
		}
		public void MarkAsRegistered() { registered = true; }
		public bool Registered { get { return registered; } }
	}
}
