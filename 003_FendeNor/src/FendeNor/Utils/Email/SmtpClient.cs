/*
 * Sends one e-mail over a single SMTP session: Send opens a SecureSocket, then runs the greeting,
 * optional AUTH LOGIN, MAIL FROM, RCPT TO and DATA, and checks the server's reply after each step.
 * The protected Send writes ASCII text. Receive gathers bytes until IsComplete sees a final reply
 * line, and IsReplyOK then judges that reply's code. The body is turned into quoted-printable text
 * first, because the socket writer only carries ASCII. The socket is kept in the Connection
 * property and is replaced on each call to Send, so the steps of one session all run on that
 * shared field.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using Org.Mentalis.Security.Ssl;
using Org.Mentalis.Security.Certificates;

namespace FendeNor.Utils.Email
{
	/// <summary>
	/// Only TLS changes the socket protocol, to Tls1. REGULAR and STARTTL keep SecureProtocol.None,
	/// and STARTTL only swaps the HELO greeting for EHLO.
	/// </summary>
	public enum ConnectionTypes 
	{
		REGULAR = 0,
		TLS = 1,
		STARTTL = 2
	}

	public class SmtpClient
	{
		private string smtpServer = String.Empty;
		private int smtpServerPort = 25;
		private string user = String.Empty;
		private string password = String.Empty;
		private ConnectionTypes conType = ConnectionTypes.REGULAR;

		public SmtpClient(string smtpServer, int smtpServerPort, string user, string password, ConnectionTypes conType)
		{
			this.smtpServer = smtpServer;
			this.smtpServerPort = smtpServerPort;
			this.user = user;
			this.password = password;
			this.conType = conType;
		}

		public void Send(Message message) 
		{
			try 
			{
				SecurityOptions options = new SecurityOptions(SecureProtocol.None);
				options.AllowedAlgorithms = SslAlgorithms.SECURE_CIPHERS | SslAlgorithms.NULL_COMPRESSION;
				options.Entity = ConnectionEnd.Client;
				// Manual verification passes the server's certificate chain to OnVerify, which
				// checks it against the CommonName set below.
				options.VerificationType = CredentialVerification.Manual;
				options.Verifier = new CertVerifyEventHandler (OnVerify);
				options.Flags = SecurityFlags.Default;
				options.CommonName = this.smtpServer;
				if (conType == ConnectionTypes.TLS) 
				{
					options.Protocol = SecureProtocol.Tls1;
				}
				Connection = new SecureSocket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp, options);
				// Connects over IPv4 to the first address that DNS returns for the host.
				Connection.Connect(new IPEndPoint(Dns.Resolve(smtpServer).AddressList[0], smtpServerPort));
				// The server's greeting banner must be a 2xx or 3xx reply before any command is
				// sent.
				if(!IsReplyOK(Receive())){
					throw new SmtpException("Server disallowed connection.");
				}
				if (conType == ConnectionTypes.STARTTL) {
					Send("EHLO Outlook\r\n");		
				} else {
					Send("HELO Outlook\r\n");
				}
				if(!IsReplyOK(Receive())){
					throw new SmtpException("Server disallowed connection.");
				}
				if (BaseUtils.isNotEmpty(user)) {
					// Each AUTH LOGIN prompt comes back as a 334 reply, which IsReplyOK accepts as
					// class 3. The user name and password are sent Base64-encoded, each on its own
					// line.
					Send("AUTH LOGIN\r\n");
					if(!IsReplyOK(Receive())){
						throw new SmtpException("Internal SMTP error: AUTH LOGIN failed.");
					}
					Send(System.Convert.ToBase64String(Encoding.ASCII.GetBytes(user)));
					Send("\r\n");
					if(!IsReplyOK(Receive())){
						throw new SmtpException("Internal SMTP error: username send failed.");
					}
					if (BaseUtils.isNotEmpty(password)) {
						Send(System.Convert.ToBase64String(Encoding.ASCII.GetBytes(password)));
					}
					else {
						// An empty password still sends an empty line, so the server gets an
						// answer to its password prompt.
						Send("");
					}
					Send("\r\n");
					if(!IsReplyOK(Receive())){
						throw new SmtpException("Authentication failed for username:'" + user + "'");
					}
				}
				
				string from = message.From;
				if (from.IndexOf("<") > -1 && from.IndexOf(">") > -1) {
					from = from.Substring(from.IndexOf("<") + 1, from.IndexOf(">") - from.IndexOf("<") - 1);
				}

				string to = message.To;

				if (to.IndexOf("<") > -1 && to.IndexOf(">") > -1) {
					to = to.Substring(to.IndexOf("<") + 1, to.IndexOf(">") - to.IndexOf("<") - 1);
				}				

				Send("MAIL FROM: <" + from + ">\r\n");
				
				if(!IsReplyOK(Receive())){
					throw new SmtpException("Internal SMTP error: MAIL FROM failed.");
				}									

				// The whole To string is treated as one recipient, while the headers below still
				// carry the full From and To text.
				Send("RCPT TO:<" + to + ">\r\n");
				
				if(!IsReplyOK(Receive())){
					throw new SmtpException("Internal SMTP error: RCPT TO failed.");
				}

				Send("DATA\r\n");
				
				// The server accepts DATA with a 354 reply, which is class 3 and so passes
				// IsReplyOK.
				if(!IsReplyOK(Receive())){
					throw new SmtpException("Internal SMTP error: DATA failed.");
				}
				
				StringBuilder data = new StringBuilder();
				data.Append("From: ").Append(message.From).Append("\r\n");
				data.Append("REPLY-TO: ").Append(message.From).Append("\r\n");
				data.Append("To: ").Append(message.To).Append("\r\n");
				data.Append("Subject: ").Append(message.Subject).Append("\r\n");
				data.Append("MIME-Version: 1.0").Append("\r\n");    
				data.Append("Content-Type: ");
				if (message.IsHtml) {
					data.Append("text/html" );
				}
				else
				{
					data.Append("text/plain");
				}
				
				// The declared charset must be the same one used to encode the body below.
				data.Append("; charset=").Append(message.Charset);   
				data.Append("\r\n");
				data.Append("Content-Transfer-Encoding: quoted-printable");
				data.Append("\r\n");
				data.Append("\r\n");   
				// The body goes out as the bytes of its charset, one character per byte.
				string body = Encoding.GetEncoding("iso-8859-1").GetString(Encoding.GetEncoding(message.Charset).GetBytes(message.Body));
				// A line that begins with a dot gets a second one, so only the closing line holding
				// a dot alone marks the end of DATA.
				data.Append(EncodeBodyAsQuotedPrintable(ref body)).Replace("\n.", "\n..").Append("\r\n.\r\n");
				Send(data.ToString());

				if(!IsReplyOK(Receive())){
					throw new SmtpException("Internal SMTP error: Sending of e-mail failed.");
				}
				
				// The reply to QUIT is read but not checked, because the server has already
				// accepted the message.
				Send("QUIT\r\n");
				Receive();
				Connection.Shutdown(SocketShutdown.Both);
			} 
			catch (Exception e) 
			{
				Console.WriteLine(e);
				// Every failure, including the SmtpExceptions thrown by the checks above, is
				// written to the console and wrapped again, keeping only its message.
				throw new SmtpException(e.Message);
			}
			finally 
			{
				if(Connection != null) 
				{
					Connection.Close();
				}
			}
		}

		protected void Send(string data) 
		{
			byte[] bytes = Encoding.ASCII.GetBytes(data);
			// Socket.Send can write fewer bytes than asked, so the loop sends the rest from offset
			// sent until every byte is out.
			for(int sent = Connection.Send(bytes); sent != bytes.Length; sent += Connection.Send(bytes, sent, bytes.Length - sent, SocketFlags.None));
		}

		protected string Receive() 
		{
			string reply = "";
			byte[] buf = new byte[1024];
			// Reads in 1024-byte chunks until IsComplete sees a finished reply or the peer closes
			// the connection (Receive returns 0), and returns whatever has arrived.
			int recvByteCount = Connection.Receive(buf);
			while(recvByteCount > 0) 
			{
				reply += Encoding.ASCII.GetString(buf, 0, recvByteCount);
				if(IsComplete(reply)) 
				{
					break;
				}
				recvByteCount = Connection.Receive(buf);
			}
			return reply;
		}

		protected bool IsComplete(string reply) 
		{
			// A complete reply ends in CRLF, so the last split element is empty and the one before
			// it is the last full line. For "250-A\r\n250 OK\r\n" that line is "250 OK"; its
			// fourth character is a space, so the reply is done. After only "250-A\r\n", the
			// hyphen means more lines follow. A bare three-character code line also counts as
			// final.
			string[] replyLines = reply.Replace("\r\n", "\n").Split('\n');
			if (replyLines.Length > 1) 
			{
				if(((replyLines[replyLines.Length - 2].Length > 3) && (replyLines[replyLines.Length - 2].Substring(3,1).Equals(" ")) ) || (replyLines[replyLines.Length - 2].Length == 3))
				{
					return true;
				}
			}
			return false;
		}

		protected bool IsReplyOK(string reply) 
		{
			Console.Write(reply);
			try
			{
				// The first three characters give the code, and integer division by 100 gives its
				// class: 354 gives 3 and passes, 550 gives 5 and fails. A reply that is too short
				// or not numeric throws, and the empty catch turns that into false.
				int replyClass = int.Parse(reply.Substring(0,3))/100;
				if(replyClass == 2 || replyClass == 3)
				{
					return true;
				}
			}
			catch{}
			return false;
		}

		protected SecureSocket Connection 
		{
			get 
			{
				return this.m_Connection;
			}
			set 
			{
				this.m_Connection = value;
			}
		}

		protected void OnVerify (SecureSocket socket, Certificate remote, CertificateChain chain, VerifyEventArgs e) 
		{
			// Prints each certificate in the chain and the check result. The server is accepted
			// only if the chain verifies as a server certificate for the host name in CommonName.
			Certificate[] chl = chain.GetCertificates();
			foreach (Certificate cert in chl) 
			{
				Console.WriteLine(cert.ToString(true));
			}
			CertificateStatus status = chain.VerifyChain(socket.CommonName, AuthType.Server);
			Console.WriteLine(status);
			e.Valid = status == CertificateStatus.ValidCertificate;
		}

        #region private method
        /// <summary>
        /// Works in two passes: first it escapes characters, then it adds soft breaks to the
        /// escaped text. Each character of body holds one byte, because Send first round-trips the
        /// body through iso-8859-1.
        /// </summary>
        private string EncodeBodyAsQuotedPrintable(ref string body) 
		{
			StringBuilder encoded = new StringBuilder();
			sbyte b; 
			int i;
			//first bring body into QP encoding with hard line breaks
			for (i = 0; i < body.Length; i++) 
			{
				b = (sbyte)body[i];
				// Printable ASCII except '=', plus tab, space, CR and LF, is kept as is;
				// everything else becomes =XX from the byte the character stands for.
				if ((b >= 33 && b <= 60) || (b >= 62 && b <= 126) || (b == 13) || (b == 10) || (b == 9) || (b == 32)) 
				{
					encoded.Append(body[i]);
				}
				else 
				{
					encoded.Append('=');
					// b is signed, so character 0xE9 becomes -23. Promoted to int, its low byte is
					// still 0xE9, which gives high nibble E and low nibble 9, so the output is
					// "=E9".
					encoded.Append(((sbyte)((b & 0xF0) >> 4)).ToString("X"));
					encoded.Append(((sbyte)(b & 0x0F)).ToString("X"));
				}
			} //for i
			//now soft wrap after at most 76 characters per line
			int lastBreak = 0;
			// lastBreak is the index in tmp where the current output line starts.
			string tmp = encoded.ToString();
			encoded.Length = 0;
			for (i = 0; i < tmp.Length; i++) 
			{
				b = (sbyte)tmp[i];
				if (b == 0x0A || b == 0x0D || i == tmp.Length - 1) 
				{    //at line break or at the end of string
					// A CR, an LF or the last character flushes the text since lastBreak
					// unchanged, so each hard break restarts the count.
					encoded.Append(tmp.Substring(lastBreak, i - lastBreak + 1));
					lastBreak = i + 1;
					continue;
				}
				// This fires once i is 77 characters past lastBreak. The scan then walks back to a
				// whitespace character, or to a position two after an '=', so the break falls
				// after a complete =XX escape and not inside one.
				if(i - lastBreak > 76) 
				{
					bool shorterTanMax = true;
					while (shorterTanMax) 
					{
						shorterTanMax = !Char.IsWhiteSpace(tmp, i) && !(i > 1 && tmp[i-2] == '=');
						if (shorterTanMax) 
						{
							i--;
							b = (sbyte)tmp[i];
						}
						// If the walk back reaches the start of the line without finding a break
						// point, the cut is forced at lastBreak + 76.
						if (i == lastBreak) 
						{
							i = lastBreak + 76;
							break; 
						}
					}
					encoded.Append(tmp.Substring(lastBreak, i - lastBreak + 1));
					// An "=" before CRLF marks a soft break, which a quoted-printable decoder
					// removes.
					encoded.Append("=\r\n");
					lastBreak = i+1;
				}
			}
			return encoded.ToString();
		}
        #endregion

        #region private field
        private SecureSocket m_Connection;
        #endregion
    }

	/// <summary>
	/// Message is a value type, so Send receives its own copy of these fields.
	/// </summary>
	public struct Message
	{
		private string from;
		private string to;
		private string subject;
		private string body;
		private string charset;
		private bool isHtml;

		public bool IsHtml
		{
			get { return isHtml; }
			set { this.isHtml = value; }
		}

		public string Charset
		{
			get { return charset; }
			set { this.charset = value; }
		}

		public string From
		{
			get { return from; }
			set { this.from = value; }
		}		

		public string To
		{
			get { return to; }
			set { this.to = value; }
		}

		public string Subject
		{
			get { return subject; }
			set { this.subject = value; }
		}

		public string Body
		{
			get { return body; }
			set { this.body = value; }
		}
	}
}
