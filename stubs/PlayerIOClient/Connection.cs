// Stand-in for the PlayerIO client library's room connection, with the game server played in-process: Send prints "Send: type args..."; "Create" keeps this connection's party, "GetListParty" is answered with "ListParty", "ping" with "ping".
// Host hook: PlayerIOClient.Connection.Deliver(Message m) raises OnMessage(connection, m) on the newest connection that is not disconnected (the one ClientScript holds); does nothing when there is none.
// Host hook: PlayerIOClient.Connection.Silent: while true the server is gone silent, as on a lost connection: it keeps nothing sent and sends no reply (no "ListParty", no "ping").
// Replies (all raised synchronously inside Send, on the sending connection only):
//   "ListParty": count, then per kept party: id (int), tournament (int), track index (int), track name (string), room name (string)
//   "ping": 1 (int) while this connection's party is kept, else 0
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PlayerIOClient
{
	public delegate void MessageReceivedEventHandler(object sender, Message e);

	public class Connection
	{
		// A party as the server keeps it, sent by its owner with "Create" (tournament, track index, track name, room name).
		private class Party
		{
			public Connection Owner;
			public int Id;
			public int Tournament;
			public int TrackIndex;
			public string TrackName;
			public string RoomName;
		}

		private static readonly List<Connection> open = new List<Connection>();
		private static readonly List<Party> parties = new List<Party>();
		private static int lastPartyId;

		// The host's switch for a lost connection (see the top of the file).
		public static bool Silent;

		public event MessageReceivedEventHandler OnMessage;

		internal static Connection Open()
		{
			Connection connection = new Connection();
			open.Add(connection);
			return connection;
		}

		public static void Deliver(Message m)
		{
			if (open.Count > 0)
			{
				open[open.Count - 1].Receive(m);
			}
		}

		public void Send(string type, params object[] parameters)
		{
			string line = "Send: " + type;
			foreach (object parameter in parameters)
			{
				line += " " + Convert.ToString(parameter, CultureInfo.InvariantCulture);
			}
			Console.WriteLine(line);

			if (!open.Contains(this) || Silent)
			{
				return;
			}
			if (type == "Create")
			{
				Party party = parties.Find(p => p.Owner == this);
				if (party == null)
				{
					party = new Party { Owner = this, Id = ++lastPartyId };
					parties.Add(party);
				}
				party.Tournament = Convert.ToInt32(parameters[0], CultureInfo.InvariantCulture);
				party.TrackIndex = Convert.ToInt32(parameters[1], CultureInfo.InvariantCulture);
				party.TrackName = Convert.ToString(parameters[2], CultureInfo.InvariantCulture);
				party.RoomName = Convert.ToString(parameters[3], CultureInfo.InvariantCulture);
			}
			else if (type == "GetListParty")
			{
				List<object> values = new List<object> { parties.Count };
				foreach (Party party in parties)
				{
					values.Add(party.Id);
					values.Add(party.Tournament);
					values.Add(party.TrackIndex);
					values.Add(party.TrackName);
					values.Add(party.RoomName);
				}
				Receive(Message.Create("ListParty", values.ToArray()));
			}
			else if (type == "ping")
			{
				Receive(Message.Create("ping", parties.Exists(p => p.Owner == this) ? 1 : 0));
			}
		}

		// The server forgets the connection and its party.
		public void Disconnect()
		{
			open.Remove(this);
			parties.RemoveAll(p => p.Owner == this);
		}

		private void Receive(Message m)
		{
			OnMessage?.Invoke(this, m);
		}
	}
}
