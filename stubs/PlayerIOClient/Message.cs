// Stand-in for the PlayerIO client library's message: a type and its values, read back by index.
using System;
using System.Globalization;

namespace PlayerIOClient
{
	public class Message
	{
		private readonly object[] values;

		public string Type { get; }

		private Message(string type, object[] values)
		{
			Type = type;
			this.values = values;
		}

		public static Message Create(string type, params object[] parameters)
		{
			return new Message(type, parameters);
		}

		public int GetInt(uint index)
		{
			return Convert.ToInt32(values[index], CultureInfo.InvariantCulture);
		}

		public double GetDouble(uint index)
		{
			return Convert.ToDouble(values[index], CultureInfo.InvariantCulture);
		}

		public string GetString(uint index)
		{
			return Convert.ToString(values[index], CultureInfo.InvariantCulture);
		}
	}
}
