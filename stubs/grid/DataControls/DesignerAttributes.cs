// Stand-in: designers and converters named by attributes of the run-time files of 001.
using System.ComponentModel;

namespace DevExpress.Web.ASPxDataControls.Design {
	/// <summary>Designers of the suite's controls named by their Designer attributes: the framework's control designer.</summary>
	public class ASPxButtonDesigner : System.Web.UI.Design.ControlDesigner { }
	public class ASPxCheckBoxDesigner : System.Web.UI.Design.ControlDesigner { }
	public class ASPxLabelDesigner : System.Web.UI.Design.ControlDesigner { }
	public class ASPxHyperLinkDesigner : System.Web.UI.Design.ControlDesigner { }
	public class ASPxLookupEditorDesigner : System.Web.UI.Design.ControlDesigner { }
	public class ASPxLookAndFeelControllerDesigner : System.Web.UI.Design.ControlDesigner { }
	/// <summary>The navigator's designer: its bar items are edited on the designer form's Bar Items page.</summary>
	public class ASPxDataNavigatorDesigner : ASPxLinkedDataControlDesigner {
		public void EditItems() { ShowDesigner(DesignerItemsManager.BarItemsItemNavBarCaption); }
	}
	/// <summary>Converters named by TypeConverter attributes of the editor properties: free text, or the framework's own.</summary>
	public class ASPxLookupEditorPropertiesFieldConverter : StringConverter { }
	public class ASPxLookupEditorPropertiesDataSourceConverter : TypeConverter { }
	public class ASPxLookupEditorPropertiesDataSourceIDConverter : StringConverter { }
	public class ASPxLookupEditorPropertiesDataMemberConverter : StringConverter { }
	public class ASPxHyperLinkNavigateURLFieldConverter : StringConverter { }
	public class ASPxLookAndFeelControllerAutoFormatConverter : StringConverter { }
	public class LinkTargetConverter : System.Web.UI.WebControls.TargetConverter { }
}
// Namespaces the run-time files of 001 import without using a type of them.
namespace DevExpress.XtraEditors { }
namespace DevExpress.Web.ASPxClasses { }
namespace DevExpress.Web.Design { }
namespace DevExpress.Web.ASPxDataControls.Resources { }
namespace DevExpress.Web.ASPxDataControls.Util { }
