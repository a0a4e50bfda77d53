// STAND-IN: the remote computer management the API web service (010) relays logoff and restart commands
// through, and that the admin console's resource list (008 manageresources) queues disconnect, logoff,
// restart, shutdown and messages with. The managed machines are not here, so this plain stand-in commands
// nothing: it records each command and message it is given, one line each, in the trace and in the file
// computermanagement.log of the stack's run folder (SAM_RUN, set by ./start.sh), and returns.
using System;
using System.Diagnostics;
using System.IO;

namespace ixvevo.sam.toolbox
{
	public class ComputerManagement : IDisposable
	{
		private string m_resourceId;

		public ComputerManagement(string resourceId)
		{
			m_resourceId = resourceId;
		}

		public void LogoffUsers(bool force)
		{
			Record("logoff users on " + m_resourceId + (force ? " (forced)" : ""));
		}

		public void RestartComputer(bool force)
		{
			Record("restart " + m_resourceId + (force ? " (forced)" : ""));
		}

		public void Dispose()
		{
		}

		// The commands the resource list queues for many machines at once, by address.
		public enum TCommand { Disconnect, Logoff, Restart, Shutdown }

		public static void CommandQueue(TCommand[] commands, bool[] force, string[] resourceIds)
		{
			for (int i = 0; i < commands.Length; i++)
				Record(commands[i] + " " + resourceIds[i] + (force[i] ? " (forced)" : ""));
		}

		public static void MessageQueue2(string message, string[] resourceIds, string title, int timeout)
		{
			foreach (string id in resourceIds)
				Record("message \"" + title + "\" to " + id + " (" + timeout + " s): " + message);
		}

		private static void Record(string line)
		{
			line = DateTime.Now.ToString("s") + " " + line.Replace("\r", "\\r").Replace("\n", "\\n");
			Trace.WriteLine("ComputerManagement stand-in: " + line);
			string run = Environment.GetEnvironmentVariable("SAM_RUN");
			if (!string.IsNullOrEmpty(run))
				lock (typeof(ComputerManagement))
					File.AppendAllText(Path.Combine(run, "computermanagement.log"), line + Environment.NewLine);
		}
	}
}
