// Stand-in for what a Windows IDE hands the design-time file Design/ModelessHelper.cs of 001: Visual
// Studio's automation types come from the EnvDTE package (compile only, nothing copied), named here as
// that file names them; the browser's MSHTML element interfaces, which no package serves, are empty
// (IHTMLElement3 only derives from them). Design time only (never run under Mono).
global using DTE = EnvDTE.DTE;
global using Document = EnvDTE.Document;
global using EditPoint = EnvDTE.EditPoint;
global using RECT = Microsoft.VisualStudio.OLE.Interop.RECT;

namespace DevExpress.Web.ASPxDataControls.Design {
	public interface IHTMLElement { }
	public interface IHTMLElement2 { }
}
