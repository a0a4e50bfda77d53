using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading.Tasks;
using ixvevo.sam;
using Xunit;

namespace ixvevo.Tests
{
	// The synchronization service (012 SyncDAS, started by ./start.sh under mono-service): its remoting
	// endpoint tcp://localhost:47776/DasRemotingSrv and the datagrams it exchanges with the agents on
	// the managed machines. The test plays the agent: a UDP socket on this machine that the service
	// sends to (the port given with the address), answering to the service's datagram port 47777.
	public class SyncDasTests
	{
		private const int ServicePort = 47777;

		private static DgCommandPacket Receive(UdpClient agent)
		{
			IPEndPoint from = null;
			byte[] raw = agent.Receive(ref from);
			return (DgCommandPacket)utility.RawDeserialize(raw, typeof(DgCommandPacket));
		}

		private static void Answer(UdpClient agent, DgCommands command, DgCommandPacket request, byte[] data)
		{
			DgCommandPacket reply = new DgCommandPacket(command);
			reply.ConversationID_1 = request.ConversationID_1;
			reply.ConversationID_2 = request.ConversationID_2;
			if (data != null)
				Array.Copy(data, reply.Data, data.Length);
			byte[] raw = utility.RawSerialize(reply);
			agent.Send(raw, raw.Length, new IPEndPoint(IPAddress.Loopback, ServicePort));
		}

		// 004 and 008 ask for a resynchronization through 015's network.ResyncFast: the service sends a
		// "DaS" Submit datagram to the agent's address and port at once, and resends it every retry
		// time until the agent acknowledges it; after the Ack no copy follows.
		[Fact]
		public void ResyncFastSendsSubmitUntilAcknowledged()
		{
			using (UdpClient agent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				agent.Client.ReceiveTimeout = 10000;
				int port = ((IPEndPoint)agent.Client.LocalEndPoint).Port;

				network.ResyncFast("127.0.0.1", "tester", "test", "csvc", false, 3, 5, port);

				DgCommandPacket first = Receive(agent);
				Assert.Equal("DaS", new string(new[] { (char)first.sig_1, (char)first.sig_2, (char)first.sig_3 }));
				Assert.Equal(DgCommands.Submit, first.Command);

				// Unanswered, the same conversation comes again after the retry time (5 s).
				DgCommandPacket again = Receive(agent);
				Assert.Equal(first.ConversationID_1, again.ConversationID_1);
				Assert.Equal(first.ConversationID_2, again.ConversationID_2);

				Answer(agent, DgCommands.Ack, again, null);
				agent.Client.ReceiveTimeout = 7000;
				SocketException quiet = Assert.Throws<SocketException>(() => Receive(agent));
				Assert.Equal(SocketError.TimedOut, quiet.SocketErrorCode);
			}
		}

		// 004's pre-connection check: GetRdpUsers sends a Precon datagram carrying the user id
		// (obfuscated with the address as key) and returns the user that the agent's PreconAck names,
		// as "Domain\User:State\t". The address "127.1" (127.0.0.1) is shorter than eight characters,
		// as many agents' addresses are.
		[Fact]
		public async Task GetRdpUsersReturnsTheAgentsLoggedOnUser()
		{
			TcpChannel channel = (TcpChannel)ChannelServices.GetChannel("tests_das_client");
			if (channel == null)
			{
				IDictionary properties = new Hashtable();
				properties["name"] = "tests_das_client";
				channel = new TcpChannel(properties, null, null);
				ChannelServices.RegisterChannel(channel, false);
			}
			IDasSyncObject service = (IDasSyncObject)Activator.GetObject(typeof(IDasSyncObject), "tcp://localhost:47776/DasRemotingSrv");

			using (UdpClient agent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				agent.Client.ReceiveTimeout = 15000;
				int port = ((IPEndPoint)agent.Client.LocalEndPoint).Port;
				const string uid = "SAMDOM\\plainuser";

				Task<DgPreconnectData> agentSide = Task.Run(() =>
				{
					DgCommandPacket request = Receive(agent);
					Assert.Equal(DgCommands.Precon, request.Command);
					DgPreconnectData asked = (DgPreconnectData)utility.RawDeserialize(request.Data, typeof(DgPreconnectData));
					DgPreconnectAckData user = new DgPreconnectAckData();
					user.Valid = 1;
					user.Domain = "SAMDOM";
					user.Username = "plainuser";
					user.State = SessionState.InUseActive;
					Answer(agent, DgCommands.PreconAck, request, utility.RawSerialize(user));
					return asked;
				});

				string[] users;
				bool answered = service.GetRdpUsers("127.1", port, 3, out users, false, new TIME_ZONE_INFORMATION(), uid);
				DgPreconnectData sent = await agentSide;

				Assert.True(answered);
				Assert.Equal(new[] { "SAMDOM\\plainuser:InUseActive\t" }, users);
				Assert.Equal(BitConverter.ToInt32(new byte[] { 127, 0, 0, 1 }, 0), sent.TargetAddress);
				Assert.Equal(uid.Length + 777, sent.ObfuscatedUidSize);
				string key = "127.1".PadRight(9, '$');
				char[] plain = sent.ObfuscatedUid.ToCharArray();
				for (int i = 0; i < plain.Length; i++)
					plain[i] = (char)(plain[i] ^ key[i % 9]);
				Assert.Equal(uid, new string(plain));
			}
		}
	}
}
