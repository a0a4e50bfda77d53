using System;
using System.IO;

namespace ixvevo.Tests
{
	// The running stack's settings: an environment variable of that name, else the line of stack.env (found above the
	// test assembly's folder) that start.sh read.
	internal static class Stack
	{
		public static string Setting(string name)
		{
			string value = Environment.GetEnvironmentVariable(name);
			if (!string.IsNullOrEmpty(value))
				return value;
			for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string env = Path.Combine(dir.FullName, "stack.env");
				if (!File.Exists(env))
					continue;
				foreach (string line in File.ReadAllLines(env))
					if (line.StartsWith(name + "="))
						return line.Substring(name.Length + 1).Trim();
			}
			throw new InvalidOperationException(name + " is not set and not in stack.env");
		}
	}
}
