// STAND-IN: the remote computer management the API web service (010) relays logoff and restart commands
// through. The managed machines are not here, so this plain stand-in commands nothing: it records each
// command it is given (Trace) and returns, letting the service's relay path run.
using System;
using System.Diagnostics;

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
			Trace.WriteLine("ComputerManagement stand-in: logoff users on " + m_resourceId + (force ? " (forced)" : ""));
		}

		public void RestartComputer(bool force)
		{
			Trace.WriteLine("ComputerManagement stand-in: restart " + m_resourceId + (force ? " (forced)" : ""));
		}

		public void Dispose()
		{
		}

		// The admin console's resource list (008 manageresources) queues commands and messages for many
		// machines at once, by resource (sync) ID.
		public enum TCommand { Disconnect, Logoff, Restart, Shutdown }

		public static void CommandQueue(TCommand[] commands, bool[] force, string[] resourceIds)
		{
			for (int i = 0; i < commands.Length; i++)
				Trace.WriteLine("ComputerManagement stand-in: " + commands[i] + " " + resourceIds[i] + (force[i] ? " (forced)" : ""));
		}

		public static void MessageQueue2(string message, string[] resourceIds, string title, int timeout)
		{
			foreach (string id in resourceIds)
				Trace.WriteLine("ComputerManagement stand-in: message \"" + title + "\" to " + id + " (" + timeout + " s): " + message);
		}
	}
}
