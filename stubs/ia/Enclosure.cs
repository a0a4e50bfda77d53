// STAND-IN: the enclosure power-management wrapper the API web service (010) power-cycles a blade through.
// A plain stand-in over the generated enclosure SOAP client (006 iasoap): it logs in to the enclosure at the
// address the database hands out, sets the bay's power state and logs out again. The device's own schema is
// not in the repository, so it sends only what iasoap's signatures carry and reads no status back; a device
// that refuses answers with a SOAP fault, which the caller catches.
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
				loginStatus status = m_proxy.userLogin(credentials);
				m_sessionKey = (status != null) ? status.sessionKey : null;
			}
		}

		public bool PowerCycleSlot(int bay, bool wait)
		{
			if (m_sessionKey == null)
				return false;
			powerState state = new powerState();
			state.bayNumber = bay;
			m_proxy.setBladePowerState(m_sessionKey, state);
			return true;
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
