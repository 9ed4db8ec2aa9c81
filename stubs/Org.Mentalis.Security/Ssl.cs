// Stand-in for the Org.Mentalis.Security.Ssl part of the Mentalis.org Security Library: a client
// socket that is plain TCP when the protocol is None and TLS through SslStream when it is Tls1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using Org.Mentalis.Security.Certificates;

namespace Org.Mentalis.Security.Ssl
{
	public enum SecureProtocol
	{
		None = 0,
		Tls1 = 1
	}

	[Flags]
	public enum SslAlgorithms
	{
		NONE = 0,
		SECURE_CIPHERS = 1,
		NULL_COMPRESSION = 2
	}

	public enum ConnectionEnd
	{
		Client,
		Server
	}

	public enum CredentialVerification
	{
		Auto,
		Manual
	}

	public enum SecurityFlags
	{
		Default = 0
	}

	public class VerifyEventArgs : EventArgs
	{
		public bool Valid = true;
	}

	public delegate void CertVerifyEventHandler(SecureSocket socket, Certificate remote, CertificateChain chain, VerifyEventArgs e);

	public class SecurityOptions
	{
		public SecureProtocol Protocol;
		public SslAlgorithms AllowedAlgorithms;
		public ConnectionEnd Entity = ConnectionEnd.Client;
		public CredentialVerification VerificationType = CredentialVerification.Auto;
		public CertVerifyEventHandler Verifier;
		public SecurityFlags Flags;
		public string CommonName;

		public SecurityOptions(SecureProtocol protocol)
		{
			this.Protocol = protocol;
		}
	}

	/// <summary>
	/// A connected socket read and written through a stream.
	/// </summary>
	public class VirtualSocket
	{
		protected Socket socket;
		protected Stream stream;

		public VirtualSocket(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType)
		{
			this.socket = new Socket(addressFamily, socketType, protocolType);
		}

		public virtual void Connect(EndPoint remoteEP)
		{
			this.socket.Connect(remoteEP);
			this.stream = new NetworkStream(this.socket, false);
		}

		public int Send(byte[] buffer)
		{
			return this.Send(buffer, 0, buffer.Length, SocketFlags.None);
		}

		public int Send(byte[] buffer, int offset, int size, SocketFlags flags)
		{
			this.stream.Write(buffer, offset, size);
			this.stream.Flush();
			return size;
		}

		public int Receive(byte[] buffer)
		{
			return this.stream.Read(buffer, 0, buffer.Length);
		}

		public void Shutdown(SocketShutdown how)
		{
			this.socket.Shutdown(how);
		}

		public void Close()
		{
			if (this.stream != null)
				this.stream.Close();
			this.socket.Close();
		}
	}

	/// <summary>
	/// With SecureProtocol.Tls1 the client negotiates TLS 1.0 right after connecting; a manual
	/// verifier then decides whether the server certificate is accepted.
	/// </summary>
	public class SecureSocket : VirtualSocket
	{
		private SecurityOptions options;

		public SecureSocket(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType, SecurityOptions options)
			: base(addressFamily, socketType, protocolType)
		{
			this.options = options;
		}

		public string CommonName
		{
			get { return this.options.CommonName; }
		}

		public override void Connect(EndPoint remoteEP)
		{
			base.Connect(remoteEP);
			if (this.options.Protocol == SecureProtocol.None)
				return;
			SslStream ssl = new SslStream(this.stream, false, new RemoteCertificateValidationCallback(this.OnValidate));
			this.stream = ssl;
			ssl.AuthenticateAsClient(this.options.CommonName, null, SslProtocols.Tls, false);
		}

		private bool OnValidate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
		{
			if (certificate == null)
				return false;
			if (this.options.VerificationType == CredentialVerification.Auto || this.options.Verifier == null)
				return errors == SslPolicyErrors.None;
			Certificate remote = new Certificate(certificate);
			VerifyEventArgs e = new VerifyEventArgs();
			this.options.Verifier(this, remote, new CertificateChain(remote, chain), e);
			return e.Valid;
		}
	}
}
