// STAND-IN: the enclosure power-management wrapper the API web service (010) power-cycles a blade through.
// A plain stand-in over the generated enclosure SOAP client (006 iasoap): it logs in to the enclosure at the
// address the database hands out, powers the bay off, waits (when asked) until the enclosure reports it off,
// powers it on and logs out again. A refused login leaves it without a session, so the power cycle answers
// false; a device that refuses a power change answers with a SOAP fault, which the caller catches.
using System;
using ixvevo.sam.autogen.ia;

namespace ixvevo.sam.ia
{
	public class Enclosure : IDisposable
	{
		private iasoap m_proxy;
		private string m_sessionKey;

		public Enclosure(string address, string username, string password, int timeout, bool login)
		{
			m_proxy = new iasoap();
			m_proxy.Url = "http://" + address + "/";
			m_proxy.Timeout = timeout;
			if (login)
			{
				userCredentials credentials = new userCredentials();
				credentials.username = username;
				credentials.password = password;
				try
				{
					loginStatus status = m_proxy.userLogin(credentials);
					m_sessionKey = (status != null) ? status.sessionKey : null;
				}
				catch (Exception) { m_sessionKey = null; }
			}
		}

		public bool PowerCycleSlot(int bay, bool wait)
		{
			if (m_sessionKey == null)
				return false;
			SetPower(bay, "OFF");
			for (int i = 0; wait && i < 60; i++)
			{
				powerStatus status = m_proxy.getBladePowerState(m_sessionKey, bay);
				if (status != null && status.power == "OFF")
					break;
				System.Threading.Thread.Sleep(1000);
			}
			SetPower(bay, "ON");
			return true;
		}

		private void SetPower(int bay, string power)
		{
			powerState state = new powerState();
			state.bayNumber = bay;
			state.power = power;
			m_proxy.setBladePowerState(m_sessionKey, state);
		}

		public void Dispose()
		{
			if (m_sessionKey != null)
			{
				try { m_proxy.userLogout(m_sessionKey); }
				catch (Exception) { }
				m_sessionKey = null;
			}
			m_proxy.Dispose();
		}
	}
}
