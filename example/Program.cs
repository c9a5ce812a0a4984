// What a Delphi MIDAS client does with KAcUbila: connect, log in, pick the company, ask the server's
// date, run SQL, write and read a provider's data through Midas.IAppServer, and close the session.
// Usage: Example.exe host:port service user   (e.g. localhost:8523 KAcUbilaWCF ADMIN)
using System;
using System.Text;
using KAcUbilaBD;

class Program
{
    static void Main(string[] args)
    {
        KAcUbila kactus = new KAcUbila();
        kactus.Set_Appserver(args[0], args[1]);

        object dataOut;
        string error;
        int login = kactus.ProgramLogin(new object[] { args[2] }, out dataOut, out error);
        Console.WriteLine("ProgramLogin: " + login + " " + string.Join(",", (object[])dataOut) + error);

        kactus.AsignaEmpresa(new object[] { "EMPRESA01" });
        Console.WriteLine("BuscarFechaServidor: " + kactus.BuscarFechaServidor());

        int sql = kactus.EjecutarSQL(new object[] { "SELECT * FROM EMPLEADOS" }, out dataOut, out error);
        Console.WriteLine("EjecutarSQL: " + sql + " " + string.Join(",", (object[])dataOut) + error);

        Midas.IAppServer appServer = kactus;
        int errorCount, recsOut;
        object ownerData = null, param = DBNull.Value;
        // The tests expect a null result from the server to arrive as DBNull.Value, so applied is
        // not null when GetType is called below.
        object applied = appServer.AS_ApplyUpdates("dspEmpleados", Encoding.UTF8.GetBytes("delta"), -1, out errorCount, ref ownerData);
        Console.WriteLine("AS_ApplyUpdates: " + applied.GetType().Name + ", errores " + errorCount);
        // Reads back the provider that AS_ApplyUpdates has just written.
        byte[] records = (byte[])appServer.AS_GetRecords("dspEmpleados", -1, out recsOut, 0, null, ref param, ref ownerData);
        Console.WriteLine("AS_GetRecords: " + Encoding.UTF8.GetString(records));

        kactus.Dispose();
    }
}
