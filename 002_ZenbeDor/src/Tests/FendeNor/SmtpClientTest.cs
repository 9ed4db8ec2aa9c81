using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using NUnit.Framework;
using FendeNor.Utils.Email;

namespace ZenbeDor.Tests.Library
{
	/// <summary>
	/// SmtpClient against a one-connection SMTP listener on 127.0.0.1 that logs what it receives,
	/// optionally over TLS, refusing the command named in refuse.
	/// </summary>
	[TestFixture]
	public class SmtpClientTest
	{
		private TcpListener listener;
		private Thread thread;
		private StringBuilder log;

		/// <summary>
		/// A non-null cert wraps the connection in TLS before the greeting. refuse names one
		/// command to answer with 550.
		/// </summary>
		private void Serve(X509Certificate2 cert, string refuse)
		{
			log = new StringBuilder();
			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			thread = new Thread(delegate()
			{
				TcpClient client = listener.AcceptTcpClient();
				try
				{
					Stream s = client.GetStream();
					if (cert != null)
					{
						SslStream ssl = new SslStream(s);
						// This accepts TLS only and asks for no client certificate.
						ssl.AuthenticateAsServer(cert, false, SslProtocols.Tls, false);
						s = ssl;
					}
					StreamReader r = new StreamReader(s, Encoding.ASCII);
					StreamWriter w = new StreamWriter(s, Encoding.ASCII);
					w.NewLine = "\r\n";
					w.AutoFlush = true;
					w.WriteLine("220 test");
					string line;
					// auth counts the lines still owed after AUTH LOGIN: the user is answered with
					// 334, then the password with 235.
					int auth = 0;
					bool data = false;
					while ((line = r.ReadLine()) != null)
					{
						log.Append(line).Append("\n");
						// Splitting on ':' as well matches a command that is glued to its
						// argument.
						string cmd = line.Split(' ', ':')[0];
						if (data)
						{
							data = line != ".";
							if (!data) w.WriteLine("250 queued");
						}
						else if (cmd == refuse) w.WriteLine("550 refused");
						else if (cmd == "EHLO") w.WriteLine("250-localhost\r\n250-AUTH LOGIN\r\n250 OK");
						else if (cmd == "AUTH") { auth = 2; w.WriteLine("334 VXNlcm5hbWU6"); }
						else if (auth > 0) { auth--; w.WriteLine(auth > 0 ? "334 UGFzc3dvcmQ6" : "235 ok"); }
						else if (cmd == "DATA") { data = true; w.WriteLine("354 go"); }
						else if (cmd == "QUIT") { w.WriteLine("221 bye"); break; }
						else w.WriteLine("250 OK");
					}
				}
				catch (Exception)
				{
				}
				finally
				{
					client.Close();
					// The listener stops after one connection, so every send needs its own Serve
					// call.
					listener.Stop();
				}
			});
			thread.Start();
		}

		private string Send(ConnectionTypes type, string user, string body)
		{
			return Send(type, user, body, "iso-8859-1");
		}

		private string Send(ConnectionTypes type, string user, string body, string charset)
		{
			Message m = new Message();
			m.From = "Me <me@site.test>";
			m.To = "partner@other.test";
			m.Subject = "Links";
			m.Body = body;
			m.Charset = charset;
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			try
			{
				new SmtpClient("127.0.0.1", port, user, "secret", type).Send(m);
			}
			finally
			{
				// Joining here, even after a failed send, makes sure the log is complete before it
				// is read.
				thread.Join(5000);
			}
			return log.ToString();
		}

		private static X509Certificate2 MakeCertificate()
		{
			// Mono has no CertificateRequest; openssl (which mono-devel brings) makes the certificate.
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			System.Diagnostics.Process.Start("sh", "-c 'cd " + dir + " && openssl req -x509 -newkey rsa:2048 -nodes -subj /CN=127.0.0.1 -days 2 -keyout k -out c"
				+ " && openssl pkcs12 -export -inkey k -in c -out p -passout pass:p -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1' 2>/dev/null").WaitForExit();
			X509Certificate2 cert = new X509Certificate2(Path.Combine(dir, "p"), "p");
			Directory.Delete(dir, true);
			return cert;
		}

		[Test]
		public void SendsPlainMessage()
		{
			Serve(null, null);
			string got = Send(ConnectionTypes.REGULAR, "", "Hello");
			// REGULAR greets with HELO and sends no AUTH when the user is empty.
			StringAssert.StartsWith("HELO Outlook\nMAIL FROM: <me@site.test>\nRCPT TO:<partner@other.test>\nDATA\nFrom: Me <me@site.test>\n", got);
			StringAssert.Contains("Content-Type: text/plain; charset=iso-8859-1\nContent-Transfer-Encoding: quoted-printable\n\nHello\n.\nQUIT\n", got);
		}

		[Test]
		public void SendsOverTlsWhenTheChainIsTrusted()
		{
			X509Certificate2 cert = MakeCertificate();
			X509Store root = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
			root.Open(OpenFlags.ReadWrite);
			// A copy taken from RawData, without the private key, goes into the current user's
			// root store so the client trusts the chain.
			root.Add(new X509Certificate2(cert.RawData));
			try
			{
				Serve(cert, null);
				string got = Send(ConnectionTypes.TLS, "", "Hello");
				StringAssert.StartsWith("HELO Outlook\nMAIL FROM:", got);
			}
			finally
			{
				// The copy is removed in finally so a failed send does not leave the test
				// certificate trusted.
				root.Remove(new X509Certificate2(cert.RawData));
				root.Close();
			}
			// Not trusted any more: the handshake is refused.
			Serve(cert, null);
			Assert.Throws<SmtpException>(delegate { Send(ConnectionTypes.TLS, "", "Hello"); });
		}

		[Test]
		public void StartTlGreetsWithEhloAndLogsIn()
		{
			Serve(null, null);
			string got = Send(ConnectionTypes.STARTTL, "user", "Hello");
			// STARTTL greets with EHLO, and the user and password follow as two base64 lines.
			StringAssert.StartsWith("EHLO Outlook\nAUTH LOGIN\ndXNlcg==\nc2VjcmV0\nMAIL FROM:", got);
		}

		[Test]
		public void RefusedCommandEndsInSmtpException()
		{
			Serve(null, "RCPT");
			SmtpException e = Assert.Throws<SmtpException>(delegate { Send(ConnectionTypes.REGULAR, "", "Hello"); });
			// The message names the refused command.
			Assert.AreEqual("Internal SMTP error: RCPT TO failed.", e.Message);
		}

		[Test]
		public void BodyIsQuotedPrintableWithSoftBreaks()
		{
			Serve(null, null);
			string line = "a=b caf\u00e9 " + new string('x', 70) + " " + new string('y', 20);
			string got = Send(ConnectionTypes.REGULAR, "", line + "\r\nend");
			// '=' becomes =3D, and é becomes =E9 in iso-8859-1. "a=3Db caf=E9 " plus 70 x's is
			// over 76 characters, so the line breaks after the space with a soft '='. The same
			// happens again before the y's.
			StringAssert.Contains("\n\na=3Db caf=E9 =\n" + new string('x', 70) + " =\n" + new string('y', 20) + "\nend\n.\n", got);

			// A long link on the first line is cut; a line of a dot gets a second one; UTF-8 text
			// is encoded as its UTF-8 bytes.
			Serve(null, null);
			string link = "http://site.test/" + new string('p', 80);
			got = Send(ConnectionTypes.REGULAR, "", link + "\r\n.\r\ncaf\u00e9", "utf-8");
			// The link has no spaces, so it is cut after 77 characters with a soft break. A line
			// of just "." is doubled so it cannot end DATA early. é in UTF-8 is =C3=A9.
			StringAssert.Contains("\n\n" + link.Substring(0, 77) + "=\n" + link.Substring(77) + "\n..\ncaf=C3=A9\n.\nQUIT\n", got);
		}
	}
}
