using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using ixvevo.sam;
using Xunit;

namespace ixvevo.Tests
{
	// The shared library (015): the database class every part opens, and the datagrams that the
	// synchronization service and the agents exchange through network.SendPacketOnSocket.
	public class SharedTests
	{
		// A connection setting that no configuration names must be reported as a configuration
		// fault (which the pages show), not as a missing resource or a null connection string.
		[Fact]
		public void DatabaseWithUnknownConnectionTagReportsIncorrectConfiguration()
		{
			EDAE_IncorrectConfiguration ex = Assert.Throws<EDAE_IncorrectConfiguration>(() => new database("no_such_dsn_tag"));
			Assert.Contains("no_such_dsn_tag", ex.Message);
		}

		// An agent's PreconAck sent as the service sends datagrams arrives whole in the service's
		// 1024-byte receive buffer and decodes as the service decodes it (protocol.cs, then
		// DasSyncObject.GetRdpUsers on the 800-byte data area).
		[Fact]
		public void PreconAckDatagramFitsReceiveBufferAndDecodes()
		{
			using (Socket receiver = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
			{
				receiver.Bind(new IPEndPoint(IPAddress.Loopback, 0));
				receiver.ReceiveTimeout = 5000;
				int port = ((IPEndPoint)receiver.LocalEndPoint).Port;

				DgPreconnectAckData ack = new DgPreconnectAckData();
				ack.Valid = 1;
				ack.Domain = "EXAMPLE";
				ack.Username = "alice";
				ack.State = SessionState.InUseActive;

				DgCommandPacket packet = new DgCommandPacket(DgCommands.PreconAck);
				packet.ConversationID_1 = 0x1122334455667788UL;
				packet.ConversationID_2 = 0x99AABBCCDDEEFF00UL;
				byte[] data = new byte[800];
				byte[] body = utility.RawSerialize(ack);
				Array.Copy(body, data, body.Length);
				packet.Data = data;

				Socket sender = null;
				Assert.True(network.SendPacketOnSocket(packet, "127.0.0.1", port, ref sender));
				sender.Close();

				byte[] buffer = new byte[0x400];
				EndPoint from = new IPEndPoint(IPAddress.Any, 0);
				int bytesRead = receiver.ReceiveFrom(buffer, ref from);
				int size = Marshal.SizeOf(typeof(DgCommandPacket));
				Assert.True(size <= buffer.Length);
				Assert.Equal(size, bytesRead);

				IntPtr ptr = Marshal.AllocHGlobal(size);
				Marshal.Copy(buffer, 0, ptr, size);
				DgCommandPacket dg = (DgCommandPacket)Marshal.PtrToStructure(ptr, typeof(DgCommandPacket));
				Marshal.FreeHGlobal(ptr);

				Assert.Equal("DaS", "" + (char)dg.sig_1 + (char)dg.sig_2 + (char)dg.sig_3);
				Assert.Equal(DgCommands.PreconAck, dg.Command);
				Assert.Equal(packet.ConversationID_1, dg.ConversationID_1);
				Assert.Equal(packet.ConversationID_2, dg.ConversationID_2);

				DgPreconnectAckData got = (DgPreconnectAckData)utility.RawDeserialize(dg.Data, typeof(DgPreconnectAckData));
				Assert.Equal(1, got.Valid);
				Assert.Equal("EXAMPLE\\alice:InUseActive", string.Format("{0}\\{1}:{2}", got.Domain, got.Username, got.State));
			}
		}
	}
}
