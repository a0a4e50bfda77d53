using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using ixvevo.sam;
using Microsoft.Win32;
using Xunit;

namespace ixvevo.Tests
{
	// The account configuration tool (007 formSConf): Ok stores the typed service account, encrypted with
	// the machine key, in HKLM\Software\MellaDor\SAM\identity\ASPNET_SETREG, where 003 and 012 read it with
	// 015's hpSAMDataProtector. The form runs on an X display (Xvfb, started here when DISPLAY is unset);
	// the test answers the tool's dialogs as an administrator would. The stack's own values (written by
	// stubs/directory/start.sh) are put back afterwards.
	public class ConfigToolTests
	{
		private const string SamKey = @"Software\MellaDor\SAM\identity\ASPNET_SETREG";

		private static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		// Answers each dialog the tool opens: the confirmation with the first website checked and Ok,
		// any message box with No.
		private static void AnswerDialogs(object sender, EventArgs e)
		{
			foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
			{
				if (open is formSConf) continue;
				if (open is frmConfirm)
				{
					Field<CheckedListBox>(open, "lbVirtualSites").SetItemChecked(0, true);
					Field<Button>(open, "btnCOk").PerformClick();
				}
				else
					open.DialogResult = DialogResult.No;
			}
		}

		[Fact]
		public void Ok_StoresTheAccountEncryptedForTheServices()
		{
			Process xvfb = null;
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
			{
				xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":71 -screen 0 1024x768x24") { UseShellExecute = false });
				for (int wait = 0; wait < 100 && !System.IO.File.Exists("/tmp/.X11-unix/X71"); wait++)
					System.Threading.Thread.Sleep(100);
				Environment.SetEnvironmentVariable("DISPLAY", ":71");
			}
			object savedName = null, savedPassword = null;
			using (RegistryKey saved = Registry.LocalMachine.OpenSubKey(SamKey))
				if (saved != null)
				{
					savedName = saved.GetValue("userName");
					savedPassword = saved.GetValue("password");
				}
			try
			{
				using (formSConf form = new formSConf())
				using (Timer answer = new Timer())
				{
					Field<TextBox>(form, "editNewAccount").Text = @"SAMDOM\helpdesk7";
					Field<TextBox>(form, "editNewPassword").Text = "S3cret-pw!";
					answer.Interval = 200;
					answer.Tick += AnswerDialogs;
					answer.Start();
					typeof(formSConf).GetMethod("btnOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
					answer.Stop();
					Assert.Equal(@"SAMDOM\helpdesk7", Field<TextBox>(form, "editCurrentAccount").Text);
				}
				hpSAMDataProtector protector = new hpSAMDataProtector();
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SamKey))
				{
					Assert.Equal(@"SAMDOM\helpdesk7", protector.Decrypt(Convert.ToBase64String((byte[])key.GetValue("userName"))));
					Assert.Equal("S3cret-pw!", protector.Decrypt(Convert.ToBase64String((byte[])key.GetValue("password"))));
				}
			}
			finally
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SamKey))
				{
					if (savedName != null) key.SetValue("userName", savedName); else key.DeleteValue("userName", false);
					if (savedPassword != null) key.SetValue("password", savedPassword); else key.DeleteValue("password", false);
				}
				if (xvfb != null) { xvfb.Kill(); xvfb.WaitForExit(); }
			}
		}
	}
}
