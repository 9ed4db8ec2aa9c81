using NUnit.Framework;

namespace ZenbeDor.Tests
{
    [TestFixture]
    public class CrypterTest
    {
        [Test]
        public void tCript()
        {
        }
    }
}
