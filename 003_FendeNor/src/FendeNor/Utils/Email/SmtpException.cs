using System;

namespace FendeNor.Utils.Email
{
	/// <summary>
	/// Raised by SmtpClient.Send when the server refuses a step or the connection fails.
	/// </summary>
	public class SmtpException : Exception
	{
		public SmtpException(string message) : base(message)
		{
		}
	}
}
