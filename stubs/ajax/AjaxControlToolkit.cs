// STAND-IN: the two extenders of the third-party ASP.NET AJAX control toolkit that the admin console's pages
// declare (ModalPopupExtender on the users page, CalendarExtender on the reports page). No registry serves the
// toolkit here. Each is a plain control that takes the markup's properties and writes a few lines of script
// doing the extender's job on the target control: show/hide a panel as a modal popup, or fill a text box with
// a date picked in the browser.
using System;
using System.Web.UI;

namespace AjaxControlToolkit
{
	public abstract class ExtenderControlBase : Control
	{
		public string TargetControlID { get { return (string)ViewState["TargetControlID"]; } set { ViewState["TargetControlID"] = value; } }
		public string BehaviorID { get { return (string)ViewState["BehaviorID"] ?? ClientID; } set { ViewState["BehaviorID"] = value; } }

		protected string ClientIdOf(string id)
		{
			Control c = string.IsNullOrEmpty(id) ? null : NamingContainer.FindControl(id);
			return c != null ? c.ClientID : id;
		}
	}

	/// <summary>Shows PopupControlID as a modal panel when TargetControlID is clicked; OkControlID/CancelControlID hide it.</summary>
	public class ModalPopupExtender : ExtenderControlBase
	{
		public string PopupControlID { get { return (string)ViewState["PopupControlID"]; } set { ViewState["PopupControlID"] = value; } }
		public string OkControlID { get { return (string)ViewState["OkControlID"]; } set { ViewState["OkControlID"] = value; } }
		public string CancelControlID { get { return (string)ViewState["CancelControlID"]; } set { ViewState["CancelControlID"] = value; } }
		public string BackgroundCssClass { get { return (string)ViewState["BackgroundCssClass"]; } set { ViewState["BackgroundCssClass"] = value; } }
		public bool DropShadow { get; set; }

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<script type=\"text/javascript\">(function(){var p=document.getElementById('" + ClientIdOf(PopupControlID) + "');"
				+ "if(!p)return;p.style.display='none';"
				+ "window['" + BehaviorID + "']={show:function(){p.style.display='block';p.style.position='absolute';p.style.zIndex=100;},hide:function(){p.style.display='none';}};"
				+ "var b=window['" + BehaviorID + "'];"
				+ "var t=document.getElementById('" + ClientIdOf(TargetControlID) + "');if(t)t.onclick=function(){b.show();return false;};"
				+ "var o=document.getElementById('" + ClientIdOf(OkControlID) + "');if(o){var f=o.onclick;o.onclick=function(){b.hide();return f?f.apply(this,arguments):true;};}"
				+ "var c=document.getElementById('" + ClientIdOf(CancelControlID) + "');if(c)c.onclick=function(){b.hide();return false;};"
				+ "})();</script>");
		}
	}

	/// <summary>Lets the browser pick a date for the TargetControlID text box, written in Format (month/day/year by default).</summary>
	public class CalendarExtender : ExtenderControlBase
	{
		public string Format { get { return (string)ViewState["Format"] ?? "MM/dd/yyyy"; } set { ViewState["Format"] = value; } }
		public string PopupButtonID { get { return (string)ViewState["PopupButtonID"]; } set { ViewState["PopupButtonID"] = value; } }

		protected override void Render(HtmlTextWriter writer)
		{
			string f = Format.Replace("'", "");
			writer.Write("<script type=\"text/javascript\">(function(){var t=document.getElementById('" + ClientIdOf(TargetControlID) + "');if(!t)return;"
				+ "var d=document.createElement('input');d.type='date';d.style.display='none';t.parentNode.insertBefore(d,t.nextSibling);"
				+ "var b=document.getElementById('" + ClientIdOf(PopupButtonID) + "')||t;"
				+ "b.onclick=function(){d.style.display='inline';if(d.showPicker)try{d.showPicker();}catch(e){}return false;};"
				+ "d.onchange=function(){var p=d.value.split('-');if(p.length==3){t.value='" + f + "'.replace('yyyy',p[0]).replace('MM',p[1]).replace('dd',p[2]);}d.style.display='none';};"
				+ "})();</script>");
		}
	}
}
