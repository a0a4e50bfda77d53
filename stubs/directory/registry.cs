// Part of the directory stand-in's start (start.sh): writes the service account's credentials to
// HKLM\SOFTWARE\MellaDor\SAM\identity\ASPNET_SETREG (userName, password: binary, machine-key protected
// UTF-16 text) the way the configuration tool (007 formSConf.cs, Save) does, through 015's
// hpSAMDataProtector, so that BackgroundSearch and the licence check find them. Mono keeps that
// registry in files under /etc/mono/registry.
// Usage: mono registry.exe DOMAIN\account password
using System;
using Microsoft.Win32;
using ixvevo.sam;

class WriteServiceAccount
{
	static void Main(string[] args)
	{
		hpSAMDataProtector protector = new hpSAMDataProtector();
		using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\MellaDor\SAM\identity\ASPNET_SETREG"))
		{
			key.SetValue("userName", Convert.FromBase64String(protector.Encrypt(args[0])));
			key.SetValue("password", Convert.FromBase64String(protector.Encrypt(args[1])));
		}
	}
}
