using System;
using System.Runtime.InteropServices;
using Midas;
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

        [Fact]
        public void ReadsThroughTheProviderInterface()
        {
            IAppServer app = server.Login("LECTOR");
            object owner = null, param = new object[] { "P1", "P2" };
            app.AS_ApplyUpdates("dspA", new byte[] { 1 }, -1, out int errors, ref owner);
            app.AS_ApplyUpdates("dspB", new byte[] { 2 }, -1, out errors, ref owner);

            Assert.Equal("dspA,dspB", app.AS_GetProviderNames());
            Assert.Equal("LECTOR,,dspA", app.AS_GetParams("dspA", ref owner));
            Assert.Equal(new byte[] { 1 }, app.AS_GetRecords("dspA", -1, out int recsOut, 0, "SELECT", ref param, ref owner));
            Assert.Equal(2, recsOut);
            Assert.Equal("SELECT", owner);
            Assert.Equal(new byte[] { 2 }, app.AS_RowRequest("dspB", null, 0, ref owner));
            // The data items follow the user and the empty company field.
            Assert.Equal("LECTOR,,x,y", app.AS_DataRequest("dspA", new object[] { "x", "y" }));
        }

        [Fact]
        public void WritesThroughTheProviderInterface()
        {
            IAppServer app = server.Login("ESCRITOR");
            object owner = null, param = "p";

            app.AS_Execute("dspA", "UPDATE T", ref param, ref owner);
            // AS_Execute joins user, empty company, provider, command and the param value into
            // OwnerData.
            Assert.Equal("ESCRITOR,,dspA,UPDATE T,p", owner);
            Assert.Same(DBNull.Value, app.AS_ApplyUpdates("dspA", new byte[] { 7, 8 }, -1, out int errors, ref owner));
            Assert.Equal(0, errors);
            Assert.Equal(new byte[] { 7, 8 }, app.AS_GetRecords("dspA", -1, out int recsOut, 0, "", ref param, ref owner));
        }

        [Fact]
        public void RunsSqlOnTheServer()
        {
            IKAcUbila kactus = server.Login("SQL");

            Assert.Equal(0, kactus.EjecutarSQL(new object[] { "SELECT 1" }, out object dataOut, out string error));
            // The second item is null because this session never called AsignaEmpresa.
            Assert.Equal(new object[] { "SQL", null, "SELECT 1" }, (object[])dataOut);
            Assert.Equal(0, kactus.LocalQuery(new object[] { "SELECT 2" }, out dataOut, out error));
            Assert.Equal(new object[] { "SQL", null, "SELECT 2" }, (object[])dataOut);
        }

        [Fact]
        public void SetsTheCompanyAndFindsPrograms()
        {
            IKAcUbila kactus = server.Login("NOMINA");
            kactus.AsignaEmpresa(new object[] { "EMP01" });
            kactus.ActualizarSalidas("PRG1");

            kactus.BuscarPathProgramaArreglo(new object[] { "PRG1" }, "params", "A", "U01", out object dataOut);
            // The company EMP01 set just above comes after the user, followed by the program array
            // and the three strings.
            Assert.Equal(new object[] { "NOMINA", "EMP01", "PRG1", "params", "A", "U01" }, (object[])dataOut);
            Assert.Equal(2, kactus.GenerarRMT(new object[] { "a", "b" }));
        }

        [Fact]
        public void ReadsTheServersDate()
        {
            DateTime before = DateTime.Now.AddSeconds(-1);
            DateTime date = server.Connect().BuscarFechaServidor();

            Assert.InRange(date, before, DateTime.Now.AddSeconds(1));
        }

        [Fact]
        public void MakesGenericCalls()
        {
            IKAcUbila kactus = server.Login("GEN");

            Assert.Equal(1, kactus.Generic(new object[] { "a" }, out object dataOut));
            Assert.Equal(new object[] { "GEN", null, "a" }, (object[])dataOut);
            Assert.Equal(0, kactus.ComunicarFunciones(new object[] { "F" }, out dataOut, out string error));
            Assert.Equal(new object[] { "GEN", null, "F" }, (object[])dataOut);
        }

        [Fact]
        public void OpensANewSessionWhenTheOldOneIsLost()
        {
            using (StandInServer restarted = new StandInServer())
            {
                // The login client makes one call before the restart. The new process holds no
                // sessions, so the asserts below show how each client behaves once its session is
                // gone.
                KAcUbila records = restarted.Login("R"), sql = restarted.Login("S"), names = restarted.Login("N"), login = restarted.Connect();
                login.BuscarFechaServidor();
                restarted.Restart();
                object owner = null, param = DBNull.Value;

                // An empty array means the call reached a session that has a user but no stored
                // provider data, since Datos faults when there is no user.
                Assert.Equal(new byte[0], records.AS_GetRecords("dspA", -1, out int recsOut, 0, "", ref param, ref owner));
                Assert.Equal(0, sql.EjecutarSQL(new object[] { "SELECT 1" }, out object dataOut, out string error));
                Assert.Equal(new object[] { "S", null, "SELECT 1" }, (object[])dataOut);
                // Expects the inactivity message to arrive as a COMException.
                Assert.Contains("El tiempo de inactividad ha sido superado", Assert.Throws<COMException>(() => names.AS_GetProviderNames()).Message);
                Assert.Equal(1, login.ProgramLogin(new object[] { "L" }, out dataOut, out error));
            }
        }

        [Fact]
        public void DisposeClosesTheSession()
        {
            KAcUbila kactus = server.Login("FIN");
            kactus.Dispose();

            Assert.Throws<COMException>(() => kactus.Generic(new object[] { "a" }, out object dataOut));
        }

        [Fact]
        public void ServerFaultsAndRefusedLoginsReachTheCaller()
        {
            KAcUbila kactus = server.Connect();

            Assert.Equal("Sesion sin ProgramLogin: no hay usuario", Assert.Throws<COMException>(() => kactus.LocalQuery(new object[] { "Q" }, out object o, out string e)).Message);
            Assert.Equal(1, kactus.ProgramLogin(new object[] { "" }, out object dataOut, out string error));
            Assert.Equal("Falta el usuario", error);
        }

        [Fact]
        public void ConvertsMissingArguments()
        {
            KAcUbila kactus = server.Login("ARGS");
            object owner = null, param = DBNull.Value;

            kactus.AS_GetRecords("dspA", -1, out int recsOut, 0, null, ref param, ref owner);
            // DBNull.Value as Params reaches the server as a one-item array (RecsOut 1), and a
            // null CommandText comes back as "" through OwnerData.
            Assert.Equal(1, recsOut);
            Assert.Equal("", owner);
            Assert.Equal("", param);
            param = "single";
            kactus.AS_GetRecords("dspA", -1, out recsOut, 0, "", ref param, ref owner);
            Assert.Equal("", param);
            // DBNull.Value as Data arrives as one item that joins as empty: "ARGS", the empty
            // company field, then the empty item.
            Assert.Equal("ARGS,,", kactus.AS_DataRequest("dspA", DBNull.Value));
            Assert.Equal(1, kactus.Generic(DBNull.Value, out object dataOut));
            Assert.Equal(new object[] { "ARGS", null, "" }, (object[])dataOut);
        }
    }
}
