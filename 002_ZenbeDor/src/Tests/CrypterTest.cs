/*
 * Checks that Crypter round-trips a string: protected text differs from the input, unprotecting
 * restores it, and an empty string stays empty in both directions.
 */
using NUnit.Framework;
using ZenbeDor.Common;

namespace ZenbeDor.Tests
{
    [TestFixture]
    public class CrypterTest
    {
        [Test]
        public void tCript()
        {
            string secret = Crypter.ProtectData("smtp password");
            Assert.AreNotEqual("smtp password", secret);
            Assert.AreEqual("smtp password", Crypter.UnprotectData(secret));
            Assert.AreEqual("", Crypter.ProtectData(""));
            Assert.AreEqual("", Crypter.UnprotectData(""));
        }
    }
}
