// Stand-in for the control suite's missing serialization attribute and the design-time converters and
// editors that the run-time files of 001 name in their attributes (the suite's own versions are not in
// the repository). Written from their callers; the editors reuse the framework's own.
using System;
using System.ComponentModel;

namespace DevExpress.Web.ASPxDataControls {
	/// <summary>How a property is written to a saved layout.</summary>
	public enum ASPxSerializationVisiblity { Undefined, Hidden, LayoutVisible }

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
	public sealed class ASPxSerializationVisiblityAttribute : Attribute {
		readonly ASPxSerializationVisiblity visibility;
		public ASPxSerializationVisiblityAttribute(ASPxSerializationVisiblity visibility) { this.visibility = visibility; }
		public ASPxSerializationVisiblity Visibility { get { return visibility; } }
	}
}

namespace DevExpress.Web.ASPxDataControls.Design {
	/// <summary>Picks an image URL in the designer: the framework's own editor.</summary>
	public class ImageUrlEditor : System.Web.UI.Design.ImageUrlEditor { }

	/// <summary>Field name of a data controller column: free text.</summary>
	public class ASPxDataControllerDataFieldConverter : StringConverter { }

	/// <summary>Shows a client-side event handler as its script text.</summary>
	public class ClientSideEventHandlerConverter : TypeConverter {
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			ClientSideEventHandler handler = value as ClientSideEventHandler;
			if (destinationType == typeof(string) && handler != null)
				return handler.ClientFunction;
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
