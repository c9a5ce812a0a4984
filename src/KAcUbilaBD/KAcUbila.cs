/*
 * Exposes a WCF service contract to COM clients: each public method casts its COM-style object
 * arguments to the object[] shapes the contract expects, forwards the call through the channel
 * held in com, and copies results back into out or ref parameters. Set_Appserver must run first,
 * since it creates the channel and stores the address and service name; ProgramLogin then records
 * the login input. InicializaServer uses those three stored values to rebuild the channel and log
 * in again, which several methods do once after a lost connection or timeout before repeating the
 * call. Other failures are rethrown as COMException, except that ProgramLogin reports connection
 * failures through its return value.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace KAcUbilaBD
{
    /// <summary>
    /// AutoDual has COM build a dual class interface from every public method, so the
    /// Midas.IAppServer members are reachable as well as the IKAcUbila ones; the fixed Guid and
    /// ProgId are what COM clients use to locate and create the class.
    /// </summary>
    [Guid("9B187707-F07D-4282-8F02-F4E39589DB99")]
    [ClassInterface(ClassInterfaceType.AutoDual)]    
    [ProgId("KAcUbilaBD.KAcUbila")]
    [ComVisible(true)]    
    public class KAcUbila : IKAcUbila, Midas.IAppServer, IDisposable
    {
        /// <summary>
        /// Text placed after the exception type name in most connection and timeout errors, instead
        /// of the exception's own message.
        /// </summary>
        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";      
        /// <summary>
        /// Null until Set_Appserver runs, so a forwarded call made earlier throws a
        /// NullReferenceException, which each method's general catch clause turns into a
        /// COMException.
        /// </summary>
        private ServiceReference.IKAcUbilaWCF com;      
        /// <summary>
        /// Login input kept by ProgramLogin so InicializaServer can replay the same login after
        /// reconnecting; g_data_out and g_Txterror only receive the results of that replay.
        /// </summary>
        private object g_data_in;        
        private object g_data_out;
        private string g_Txterror;
        /// <summary>
        /// Kept by Set_Appserver so InicializaServer can rebuild the channel with the same address
        /// and service name.
        /// </summary>
        private string g_serverAddress;
        private string g_serviceName;          

        #region  Constructores y destructores
        /// <summary>
        /// COM creation needs a public parameterless constructor; no channel exists until
        /// Set_Appserver is called.
        /// </summary>
        public KAcUbila()
        {
        }         

        /// <summary>
        /// Rebuilds the channel from the stored address and service name, then replays the last
        /// ProgramLogin input. ProgramLogin returns 1 on a lost connection or timeout, and a 1
        /// returned by the server is handled the same way, so a reconnect that cannot log in ends
        /// here as a COMException carrying the error text, and the caller's retry does not run.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_serverAddress, g_serviceName);   

            if (this.ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new COMException(g_Txterror);
            }  
        }

        /// <summary>
        /// Replaces com with a new channel on every call without closing the previous one. The
        /// arguments are stored before the channel is built, so even if building it throws, a later
        /// InicializaServer still has them.
        /// </summary>
        public void Set_Appserver(string serverAddress, string serviceName)
        {
            g_serverAddress = serverAddress;
            g_serviceName = serviceName;
            com = new KactusDiscovery.ServiceWrapper<ServiceReference.IKAcUbilaWCF>(serverAddress,serviceName).Channel;            
        }      

        private void OnChannelFaulted(object sender, EventArgs e)
        {                   
        }

     /// <summary>
     /// Closes the channel normally unless it has faulted; Close on a faulted WCF channel throws,
     /// so in that case it is aborted and the method returns at once.
     /// </summary>
     public void Dispose()
     {     
       if (com != null)
       {
           if (((IClientChannel)com).State == CommunicationState.Faulted)
           {   
               ((IClientChannel)com).Abort(); 
               return;
           }

           ((IClientChannel)com).Close();   

        }
     }
        # endregion 

        # region Midas.IAppServer
	/// <summary>
	/// Returns DBNull.Value in place of a null result so the COM caller gets a null variant.
	/// FaultException is caught before CommunicationException because it derives from it, so a
	/// service fault is reported with its message and is not treated as a lost connection.
	/// </summary>
	public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
{		try {			object o = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);			if (o == null)				return System.DBNull.Value;			return o;                         }		catch(FaultException ex) {
		    throw new COMException(ex.Message);} catch(CommunicationException) {
		    // On a lost connection or a timeout, reconnects through InicializaServer and repeats
		    // the call once. An exception thrown by the repeat is not handled by the later catch
		    // clauses of the same try, so it reaches the caller unwrapped.
		    this.InicializaServer();		    object o = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);			if (o == null) 				return System.DBNull.Value;			return o;			} catch (TimeoutException){		    this.InicializaServer();            object o = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);            if (o == null)                return System.DBNull.Value;            return o;} catch (Exception ex) {			throw new COMException( ex.GetType().FullName + ex.Message ); }}
	/// <summary>
	/// Normalises COM input before the call: a null CommandText becomes "", a DBNull Params becomes
	/// "", and any Params that is not already object[] is wrapped in a one-element array, so DBNull
	/// ends up as {""} and an int 5 as {5}. After a successful call Params is set to "", so the
	/// caller never sees values the service put into param.
	/// </summary>
	public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
{        if (CommandText == null)            CommandText = "";        if (Params is System.DBNull)            Params = "";        object[] param;        if (Params is object[] && !(Params is System.DBNull) )            param = (object[])Params;        else        {            param = new object[]{Params};};        try {            object o = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref param, ref OwnerData);            Params = "";            return o;        }         catch(FaultException ex) {
		    throw new COMException(ex.Message);} catch(CommunicationException) {
		    // Same single reconnect and repeat as AS_ApplyUpdates, reusing the already normalised
		    // param array.
		    this.InicializaServer();		    object o = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref param, ref OwnerData);		    Params = "";			return o;			} catch (TimeoutException){		    this.InicializaServer();            object o = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref param, ref OwnerData);            Params = "";            return o;} catch (Exception ex) {			throw new COMException( ex.GetType().FullName + ex.Message ); }}

	/// <summary>
	/// Non-DBNull Data is cast to object[] before the try, so a value of another type fails with an
	/// InvalidCastException that is not turned into a COMException; DBNull is sent as {""}.
	/// </summary>
	public object AS_DataRequest(string ProviderName, object Data)
{        object[] dta;        if (!(Data is System.DBNull))            dta = (object[])Data;        else        {            dta = new object[]{""};}	    try {		    return com.AS_DataRequest(ProviderName, dta);         }         catch(FaultException ex) {
		    throw new COMException(ex.Message);} catch(CommunicationException) {
		    // Only a lost connection leads to the reconnect and repeat here; a timeout is reported
		    // as the type name followed directly by Message.
		    this.InicializaServer();		    return com.AS_DataRequest(ProviderName, dta);		       } catch (TimeoutException ex) {			throw new COMException( ex.GetType().FullName + Message ); }  catch (Exception ex) {			throw new COMException( ex.GetType().FullName + ex.Message ); }}

	/// <summary>
	/// Reconnects and repeats once after a lost connection, as AS_DataRequest does; AS_GetParams
	/// and AS_RowRequest below follow the same pattern, and none of them repeat after a timeout.
	/// </summary>
	public object AS_GetProviderNames()
{            try {            return com.AS_GetProviderNames();} catch(FaultException ex) {            throw new COMException(ex.Message);} catch(CommunicationException) {            this.InicializaServer();            return com.AS_GetProviderNames();} catch (TimeoutException ex) {            throw new COMException( ex.GetType().FullName + Message ); }  catch (Exception ex) {            throw new COMException( ex.GetType().FullName + ex.Message ); }}

	public object AS_GetParams(string ProviderName, ref object OwnerData)
{            try {            return com.AS_GetParams(ProviderName, ref OwnerData);} catch(FaultException ex) {            throw new COMException(ex.Message);} catch(CommunicationException) {            this.InicializaServer();            return com.AS_GetParams(ProviderName, ref OwnerData);} catch (TimeoutException ex) {            throw new COMException( ex.GetType().FullName + Message ); }  catch (Exception ex) {            throw new COMException( ex.GetType().FullName + ex.Message ); }}

	public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
{            try {            return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);} catch(FaultException ex) {            throw new COMException(ex.Message);} catch(CommunicationException) {            this.InicializaServer();            return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);} catch (TimeoutException ex) {            throw new COMException( ex.GetType().FullName + Message ); }  catch (Exception ex) {            throw new COMException( ex.GetType().FullName + ex.Message ); }}

	/// <summary>
	/// Never reconnects: a lost connection is reported with the exception's own message, a timeout
	/// with Message.
	/// </summary>
	public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
{		try {			com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData); }		catch(FaultException ex) {		    throw new COMException(ex.Message);} 		catch(CommunicationException ex) {		    throw new COMException(ex.Message);} 		catch (TimeoutException ex) {			throw new COMException( ex.GetType().FullName + Message ); }  	    catch (Exception ex) {     		    throw new COMException( ex.GetType().FullName + ex.Message ); }}
#endregion
                     
	#region TODOS LOS METODOS NUEVOS PERSONALIZADOS KACTUS

        /// <summary>
        /// g_data_in is stored before the cast, so even a failed login keeps its input for later
        /// InicializaServer replays. A lost connection or a timeout is not thrown: p_data_out
        /// becomes 0, p_txtError the exception message, and 1 is returned, the value
        /// InicializaServer treats as failure.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {                
                g_data_in = p_data_in;  
                object[] vDataIN = (object[])p_data_in;                
                object[] vDataOUT; 
                int retorno = com.ProgramLogin(vDataIN, out vDataOUT, out p_txtError);
                p_data_out= vDataOUT;
                return retorno;                
            }
            catch (FaultException fex)
            {
                throw new COMException(fex.Message);
            }
            catch (CommunicationException cex)
            {
                p_data_out = 0;
                p_txtError = cex.Message;     
                return 1; 
            }
            catch (TimeoutException tex)
            {
                p_data_out = 0;
                p_txtError = tex.Message;
                return 1; 
            }
            catch (Exception ex)
            {
                throw new COMException(ex.Message);
            }
        }

        /// <summary>
        /// DBNull input is sent as {""}; other input is cast to object[] outside the try, so a
        /// wrong type surfaces as an unwrapped InvalidCastException. No reconnect is attempted:
        /// connection and timeout errors become the type name followed by Message.
        /// </summary>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] dta;
            if (!(pDataIN is System.DBNull))
                dta = (object[])pDataIN;
            else
            {
                dta = new object[]{""};}

            try
            {
                object[] vDataOUT;
                int retorno = com.Generic(dta, out vDataOUT);
                pDataOUT = vDataOUT;
                return retorno;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException(cex.GetType().FullName + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }       
        }

        /// <summary>
        /// Connection and timeout errors become the type name, two spaces and Message;
        /// ActualizarSalidas, BuscarPathProgramaArreglo, GenerarRMT, AsignaEmpresa, LocalQuery and
        /// ComunicarFunciones use the same pattern, and none of them reconnect.
        /// </summary>
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException(cex.GetType().FullName + "  " +Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " +Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }        
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException(cex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }        

        }

        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams,string pStTipUsua ,string pStCodUsua, out object pDataOUT )
        {
            try
            {
                // The cast is inside the try, so input that is not object[] comes back as a
                // COMException naming InvalidCastException; the later methods that cast their
                // input do the same.
                object[] dta = (object[])pArrPrograma;
                object[] vDataOut;
                com.BuscarPathProgramaArreglo(dta, pStParams, pStTipUsua, pStCodUsua, out vDataOut);
                pDataOUT = vDataOut;
            }
            catch (FaultException ex)
            {
                throw new COMException (ex.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException (cex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException (ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException (ex.GetType().FullName + "  " + ex.Message);
            }    
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {

                object[] dta = (object[])pDataIN;
                return com.GenerarRMT(dta);
            }
            catch (FaultException ex)
            {
                throw new COMException (ex.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException (cex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException (ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException (ex.GetType().FullName + "  " + ex.Message);
            }     
        }

        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] dta = (object[])pDataIN;
                com.AsignaEmpresa(dta);
            }
            catch (FaultException ex)
            {
                throw new COMException (ex.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException (cex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException (ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException (ex.GetType().FullName + "  " + ex.Message);
            }
        }

         /// <summary>
         /// Apart from the Midas methods, the only one that reconnects: after a lost connection or
         /// a timeout it calls InicializaServer, casts pDataIN again because the locals of the try
         /// are out of scope, and repeats the call once. An exception from that repeat is not
         /// caught by the remaining clauses.
         /// </summary>
         public int EjecutarSQL(object pDataIN,out object pDataOUT,out string pStError)
        {
             try
             {
                 object[] dta = (object[])pDataIN;
                 object[] vDataOUT;
                 int retorno = com.EjecutarSQL(dta, out vDataOUT, out pStError);
                 pDataOUT = vDataOUT;
                 return retorno;
             }
             catch (FaultException ex)
             {
                 throw new COMException(ex.Message);
             }
             catch (CommunicationException)
             {
				 InicializaServer();
                 object[] dta = (object[])pDataIN;
                 object[] vDataOUT;                 
                 int retorno = com.EjecutarSQL(dta, out vDataOUT, out pStError);
				 pDataOUT = vDataOUT;
                 return retorno;
             }
             catch (TimeoutException)
             {
				 InicializaServer();
                 object[] dta = (object[])pDataIN;
                 object[] vDataOUT;                 
                 int retorno = com.EjecutarSQL(dta, out vDataOUT, out pStError);
				 pDataOUT = vDataOUT;
                 return retorno;
             }
             catch (Exception ex)
             {
                 throw new COMException(ex.GetType().FullName + "  " + ex.Message);
             }
        }

        public int LocalQuery(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] dta = (object[])pDataIn;
                object[] vDataOut;
                int retorno = com.LocalQuery(dta, out vDataOut, out pStError);
                pDataOut = vDataOut;
                return retorno;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException(cex.GetType().FullName + "  " +Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int ComunicarFunciones(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] dta = (object[])pDataIn;
                object[] vDataOut;
                int retorno = com.ComunicarFunciones(dta, out vDataOut, out pStError);
                pDataOut = vDataOut;
                return retorno;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException(cex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

#endregion
    }
}
