/*
 * Declares the COM-visible interface that KAcUbila implements; the object and out object
 * parameters carry arrays that the implementation casts to object[] before forwarding them to the
 * service.
 */
using System;
using System.Runtime.InteropServices;

namespace KAcUbilaBD
{
    [Guid("0D6F4FAC-91E8-4C32-9DBC-F8486FD5B42B")]
    [ComVisible (true)]
    public interface IKAcUbila
    {
        /// <summary>
        /// Must run before the other members, because it creates the channel they all call through.
        /// </summary>
        void Set_Appserver(string serverAddress, string serviceName);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);        
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo (object pArrPrograma, string pStParams ,string pStTipUsua ,string pStCodUsua, out object pDataOUT);
        int GenerarRMT (object pDataIN);
        void AsignaEmpresa (object pDataIN);
        int EjecutarSQL (object pDataIN, out object pDataOUT,out string pStError);
        int LocalQuery(object pDataIn, out object pDataOut, out string pStError);
        int ComunicarFunciones(object pDataIn, out object pDataOut, out string pStError);
    }
}
