// Stand-in for the PlayerIO client library (game server, not rebuilt): Connect and CreateJoinRoom succeed at once in-process; nothing dials out.
using System;
using System.Collections.Generic;

namespace PlayerIOClient
{
	public static class PlayerIO
	{
		public static void Connect(string gameId, string connectionId, string userId, string auth, string partnerId, Action<Client> successCallback, Action<PlayerIOError> errorCallback)
		{
			successCallback(new Client());
		}
	}

	public class Client
	{
		public Multiplayer Multiplayer { get; } = new Multiplayer();
	}

	public class Multiplayer
	{
		public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Action<Connection> successCallback, Action<PlayerIOError> errorCallback)
		{
			successCallback(Connection.Open());
		}
	}

	public class PlayerIOError
	{
		public string Message { get; }

		public PlayerIOError(string message)
		{
			Message = message;
		}

		public override string ToString()
		{
			return Message;
		}
	}
}
