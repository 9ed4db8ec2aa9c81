// Stand-in for the Org.Mentalis.Security.Certificates part of the Mentalis.org Security Library:
// the server certificate and its chain as SmtpClient reads them, verified through the framework's
// X509Chain.
using System;
using System.Security.Cryptography.X509Certificates;

namespace Org.Mentalis.Security.Certificates
{
	public enum AuthType
	{
		Client,
		Server
	}

	public enum CertificateStatus
	{
		ValidCertificate,
		NoCNMatch,
		UntrustedRoot,
		Expired,
		InvalidChain
	}

	public class Certificate
	{
		private X509Certificate2 cert;

		public Certificate(X509Certificate cert)
		{
			this.cert = new X509Certificate2(cert);
		}

		public X509Certificate2 X509
		{
			get { return this.cert; }
		}

		public string ToString(bool verbose)
		{
			return this.cert.ToString(verbose);
		}
	}

	public class CertificateChain
	{
		private Certificate end;
		private X509Chain chain;

		public CertificateChain(Certificate end, X509Chain chain)
		{
			this.end = end;
			this.chain = chain;
		}

		public Certificate[] GetCertificates()
		{
			if (this.chain == null || this.chain.ChainElements.Count == 0)
				return new Certificate[] { this.end };
			Certificate[] result = new Certificate[this.chain.ChainElements.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new Certificate(this.chain.ChainElements[i].Certificate);
			return result;
		}

		/// <summary>
		/// Builds the chain of the end certificate against the trusted roots and checks that the
		/// certificate names the server.
		/// </summary>
		public CertificateStatus VerifyChain(string commonName, AuthType type)
		{
			X509Chain verifier = new X509Chain();
			verifier.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
			if (!verifier.Build(this.end.X509))
			{
				foreach (X509ChainStatus status in verifier.ChainStatus)
				{
					if (status.Status == X509ChainStatusFlags.NotTimeValid)
						return CertificateStatus.Expired;
					if (status.Status == X509ChainStatusFlags.UntrustedRoot || status.Status == X509ChainStatusFlags.PartialChain)
						return CertificateStatus.UntrustedRoot;
				}
				return CertificateStatus.InvalidChain;
			}
			string name = this.end.X509.GetNameInfo(X509NameType.DnsName, false);
			if (commonName == null || String.Compare(name, commonName, true) != 0)
				return CertificateStatus.NoCNMatch;
			return CertificateStatus.ValidCertificate;
		}
	}
}
