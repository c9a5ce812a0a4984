using Xunit;

namespace KAcUbilaBD.Tests
{
    public class KAcUbilaTests : IClassFixture<StandInServer>
    {
        private readonly StandInServer server;

        public KAcUbilaTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void ConnectsAndLogsIn()
        {
            IKAcUbila kactus = server.Connect();
            object dataOut;
            string error;

            Assert.Equal(0, kactus.ProgramLogin(new object[] { "ADMIN" }, out dataOut, out error));
            Assert.Equal(new object[] { "ADMIN" }, (object[])dataOut);
        }
    }
}
