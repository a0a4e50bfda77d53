// STAND-IN: the report viewer web control (Microsoft.Reporting.WebForms) the power consumption report page
// (PowerConsumptionReport) fills with a local report. No registry serves it for Mono. This plain stand-in holds
// only what that page calls. It reads the report definition (an .rdlc file, RDL 2005/2008 XML) from ReportPath,
// relative to the web application, or from the definition loaded with LoadReportDefinition, and renders the
// report's parameters, then, for each data source given, the rows of its table for the fields that the
// definition's data set of the same name declares (DataSets/DataSet/Fields/Field: Name, DataField), as HTML tables.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

namespace Microsoft.Reporting.WebForms
{
	public class ReportViewer : WebControl
	{
		private LocalReport m_localReport = new LocalReport();

		public ReportViewer()
			: base(HtmlTextWriterTag.Div)
		{
		}

		public LocalReport LocalReport { get { return m_localReport; } }

		protected override void RenderContents(HtmlTextWriter writer)
		{
			m_localReport.Render(writer);
		}
	}

	public class LocalReport
	{
		private string m_reportPath = "";
		private string m_definition;
		private List<ReportDataSource> m_dataSources = new List<ReportDataSource>();
		private List<ReportParameter> m_parameters = new List<ReportParameter>();

		public string ReportPath { get { return m_reportPath; } set { m_reportPath = value ?? ""; } }
		public IList<ReportDataSource> DataSources { get { return m_dataSources; } }

		public void LoadReportDefinition(TextReader reader)
		{
			m_definition = reader.ReadToEnd();
		}

		public void SetParameters(IEnumerable<ReportParameter> parameters)
		{
			foreach (ReportParameter parameter in parameters)
			{
				m_parameters.RemoveAll(delegate(ReportParameter p) { return p.Name == parameter.Name; });
				m_parameters.Add(parameter);
			}
		}

		// The report is rendered from the definition, data and parameters the viewer holds when it renders.
		public void Refresh()
		{
		}

		private XmlDocument Definition()
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			if (m_reportPath != "")
			{
				string path = m_reportPath;
				if (!(Path.IsPathRooted(path) && File.Exists(path)) && HttpContext.Current != null)
					path = HttpContext.Current.Server.MapPath(path);
				doc.Load(path);
			}
			else if (m_definition != null)
				doc.LoadXml(m_definition);
			else
				return null;
			return doc;
		}

		internal void Render(HtmlTextWriter writer)
		{
			XmlDocument doc = Definition();
			if (doc == null)
				return;

			writer.RenderBeginTag(HtmlTextWriterTag.Table);
			foreach (ReportParameter parameter in m_parameters)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);
				writer.RenderBeginTag(HtmlTextWriterTag.Th);
				writer.WriteEncodedText(parameter.Name);
				writer.RenderEndTag();
				writer.RenderBeginTag(HtmlTextWriterTag.Td);
				writer.WriteEncodedText(parameter.Value ?? "");
				writer.RenderEndTag();
				writer.RenderEndTag();
			}
			writer.RenderEndTag();

			foreach (ReportDataSource source in m_dataSources)
			{
				foreach (XmlElement dataSet in doc.GetElementsByTagName("DataSet", "*"))
				{
					if (dataSet.GetAttribute("Name") == source.Name)
						RenderDataSet(writer, dataSet, source.Value);
				}
			}
		}

		private static void RenderDataSet(HtmlTextWriter writer, XmlElement dataSet, DataTable table)
		{
			List<string> names = new List<string>();
			List<string> columns = new List<string>();
			foreach (XmlElement field in dataSet.GetElementsByTagName("Field", "*"))
			{
				names.Add(field.GetAttribute("Name"));
				XmlNodeList dataField = field.GetElementsByTagName("DataField", "*");
				columns.Add(dataField.Count > 0 ? dataField[0].InnerText : field.GetAttribute("Name"));
			}

			writer.RenderBeginTag(HtmlTextWriterTag.Table);
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			foreach (string name in names)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Th);
				writer.WriteEncodedText(name);
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
			if (table != null)
			{
				foreach (DataRow row in table.Rows)
				{
					writer.RenderBeginTag(HtmlTextWriterTag.Tr);
					foreach (string column in columns)
					{
						writer.RenderBeginTag(HtmlTextWriterTag.Td);
						if (table.Columns.Contains(column))
							writer.WriteEncodedText(Convert.ToString(row[column], CultureInfo.CurrentCulture));
						writer.RenderEndTag();
					}
					writer.RenderEndTag();
				}
			}
			writer.RenderEndTag();
		}
	}

	public class ReportDataSource
	{
		public ReportDataSource(string name, DataTable dataSourceValue)
		{
			Name = name;
			Value = dataSourceValue;
		}

		public string Name;
		public DataTable Value;
	}

	public class ReportParameter
	{
		public ReportParameter(string name, string value)
		{
			Name = name;
			Value = value;
		}

		public string Name;
		public string Value;
	}
}
