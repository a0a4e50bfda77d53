// Stand-in for the control suite's missing editor enums and event argument types that the run-time files
// of 001 name. Written from those callers.
using System;

namespace DevExpress.Web.ASPxDataControls {
	public enum TextMode { Text, Password }
	public enum NumberOnError { Undo, Null }
	public enum DateOnError { Undo, Null, Today }
	public enum DropDownListStyle { DropDownList, DropDown }
	public enum BinaryImageContentType { Jpeg, Gif, Png, Bmp }
	public enum ProcessingMode { Server, Client, Intermediate }
	public enum LookAndFeelStyleKind { Control, Editor, Lable, Popup, Calendar, Button }

}
