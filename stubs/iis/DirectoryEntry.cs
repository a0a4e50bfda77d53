// Stand-in for the IIS metabase as the configuration tool (007) reaches it through ADSI paths
// (System.DirectoryServices.DirectoryEntry on "IIS://localhost/..."), which Mono's DirectoryEntry, an
// LDAP client only, cannot open. IIS is a host program that is not rebuilt here: this metabase has one
// web site (node 1, "Default Web Site") whose ROOT holds one virtual directory per web part that the
// web host serves (the WEB_APPS list in the repository's start.sh). Properties set on a node and
// committed stay in this process's metabase; Backup keeps a copy of it under the backup's name; stop and
// start record the site's state. Compiled into 007, whose files point their using line here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace IisStandIn
{
	public class DirectoryEntry : IDisposable
	{
		const string Service = "IIS://localhost/w3svc";
		static readonly Dictionary<string, Dictionary<string, object>> metabase = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Dictionary<string, Dictionary<string, object>>> backups = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();

		readonly string path;
		readonly PropertyCollection properties;

		public DirectoryEntry(string path)
		{
			this.path = path.TrimEnd('/');
			if (!this.path.StartsWith("IIS://localhost", StringComparison.OrdinalIgnoreCase) || (this.path.Length > 15 && !Nodes().ContainsKey(this.path)))
				throw new System.Runtime.InteropServices.COMException("The system cannot find the path specified: " + path);
			properties = new PropertyCollection(this.path);
		}

		public string Name { get { return path.Substring(path.LastIndexOf('/') + 1); } }

		public string Path { get { return path; } }

		public string SchemaClassName { get { return (string)Nodes()[path]["KeyType"]; } }

		public PropertyCollection Properties { get { return properties; } }

		public IEnumerable Children
		{
			get
			{
				List<DirectoryEntry> children = new List<DirectoryEntry>();
				foreach (string node in Nodes().Keys)
					if (node.LastIndexOf('/') == path.Length && node.StartsWith(path + "/", StringComparison.OrdinalIgnoreCase))
						children.Add(new DirectoryEntry(node));
				return children;
			}
		}

		public object Invoke(string methodName, params object[] args)
		{
			switch (methodName.ToLowerInvariant())
			{
				case "get":
					return Nodes()[path][(string)args[0]];
				case "backup":
					lock (metabase)
					{
						Dictionary<string, Dictionary<string, object>> copy = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);
						foreach (KeyValuePair<string, Dictionary<string, object>> node in metabase)
							copy[node.Key] = new Dictionary<string, object>(node.Value, StringComparer.OrdinalIgnoreCase);
						backups[(string)args[0]] = copy;
					}
					return null;
				case "stop":
				case "start":
					Nodes()[path]["ServerState"] = methodName.ToLowerInvariant() == "stop" ? "stopped" : "started";
					return null;
			}
			throw new NotSupportedException("IIS stand-in: no method " + methodName);
		}

		public void CommitChanges()
		{
			lock (metabase)
				foreach (KeyValuePair<string, object> p in properties.Pending)
					Nodes()[path][p.Key] = p.Value;
			properties.Pending.Clear();
		}

		public void Dispose()
		{
		}

		// The metabase as the web host has it: w3svc/1 (the site), w3svc/1/ROOT ("/") and one virtual
		// directory per other entry of start.sh's WEB_APPS list ("/name:folder").
		internal static Dictionary<string, Dictionary<string, object>> Nodes()
		{
			lock (metabase)
			{
				if (metabase.Count == 0)
				{
					AddNode(Service, "IIsWebService");
					AddNode(Service + "/1", "IIsWebServer")["ServerComment"] = "Default Web Site";
					AddNode(Service + "/1/ROOT", "IIsWebVirtualDir");
					foreach (Match app in Regex.Matches(File.ReadAllText(StartScript()), "^\\s*\"/([^\":/]+):", RegexOptions.Multiline))
						AddNode(Service + "/1/ROOT/" + app.Groups[1].Value, "IIsWebVirtualDir");
				}
				return metabase;
			}
		}

		static Dictionary<string, object> AddNode(string node, string keyType)
		{
			Dictionary<string, object> props = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			props["KeyType"] = keyType;
			metabase[node] = props;
			return props;
		}

		static string StartScript()
		{
			for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
				if (File.Exists(System.IO.Path.Combine(dir.FullName, "start.sh")))
					return System.IO.Path.Combine(dir.FullName, "start.sh");
			throw new FileNotFoundException("IIS stand-in: start.sh (the web host's WEB_APPS list) not found above " + AppDomain.CurrentDomain.BaseDirectory);
		}
	}

	public class PropertyCollection
	{
		readonly string path;
		internal readonly Dictionary<string, object> Pending = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		internal PropertyCollection(string path)
		{
			this.path = path;
		}

		public PropertyValueCollection this[string propertyName]
		{
			get { return new PropertyValueCollection(this, propertyName); }
		}

		internal object Get(string name)
		{
			object value;
			if (Pending.TryGetValue(name, out value)) return value;
			DirectoryEntry.Nodes()[path].TryGetValue(name, out value);
			return value;
		}
	}

	public class PropertyValueCollection
	{
		readonly PropertyCollection owner;
		readonly string name;

		internal PropertyValueCollection(PropertyCollection owner, string name)
		{
			this.owner = owner;
			this.name = name;
		}

		public object Value
		{
			get { return owner.Get(name); }
			set { owner.Pending[name] = value; }
		}
	}
}
