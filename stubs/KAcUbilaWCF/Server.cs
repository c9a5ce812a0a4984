// Stand-in for the Kactus application server (KAcUbilaWCF), which is not available here: a plain
// console host of the session contract that keeps each session's user, company and MIDAS provider
// data, and answers from what it was sent, so that a caller sees what reached the server.
// Usage: KAcUbilaWCF.exe net.tcp://host:port/KAcUbilaWCF
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using KAcUbilaBD.ServiceReference;

namespace KAcUbilaWCF
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class Server : IKAcUbilaWCF
    {
        private string user;
        private object company;
        private readonly Dictionary<string, byte[]> providers = new Dictionary<string, byte[]>();

        static void Main(string[] args)
        {
            ServiceHost host = new ServiceHost(typeof(Server));
            host.AddServiceEndpoint(typeof(IKAcUbilaWCF), new NetTcpBinding(SecurityMode.None), args[0]);
            host.Open();
            Console.WriteLine("KAcUbilaWCF escuchando en " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        private void Sesion()
        {
            if (user == null)
                throw new FaultException("Sesion sin ProgramLogin: no hay usuario");
        }

        // The session's user and company, then the items received.
        private object[] Respuesta(object[] items)
        {
            Sesion();
            return new object[] { user, company }.Concat(items).ToArray();
        }

        private byte[] Datos(string ProviderName)
        {
            Sesion();
            byte[] data;
            return providers.TryGetValue(ProviderName, out data) ? data : new byte[0];
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Sesion();
            providers[ProviderName] = (byte[])Delta;
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            RecsOut = Params.Length;
            OwnerData = CommandText;
            return Datos(ProviderName);
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            return string.Join(",", Respuesta(Data));
        }

        public object AS_GetProviderNames()
        {
            Sesion();
            return string.Join(",", providers.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            return string.Join(",", Respuesta(new object[] { ProviderName }));
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            return Datos(ProviderName);
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            OwnerData = string.Join(",", Respuesta(new object[] { ProviderName, CommandText, Params }));
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = null;
            pStError = "";
            string usuario = Convert.ToString(pDataIN[0]);
            if (usuario == "")
            {
                pStError = "Falta el usuario";
                return 1;
            }
            user = usuario;
            pDataOUT = new object[] { user };
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            pDataOUT = Respuesta(pDataIN);
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Sesion();
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            pDataOUT = Respuesta(pArrPrograma.Concat(new object[] { pStParams, pStTipUsua, pStCodUsua }).ToArray());
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Sesion();
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Sesion();
            company = pDataIN[0];
        }

        private int Consulta(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = Respuesta(pDataIN);
            pStError = "";
            return 0;
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            return Consulta(pDataIN, out pDataOUT, out pStError);
        }

        public int LocalQuery(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Consulta(pDataIn, out pDataOut, out pStError);
        }

        public int ComunicarFunciones(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Consulta(pDataIn, out pDataOut, out pStError);
        }
    }
}
