namespace KAcUbilaBD.ServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKAcUbilaWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IKAcUbilaWCF {

        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKAcUbilaWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/AS_GetRecords", ReplyAction="http://kactus/IKAcUbilaWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/AS_DataRequest", ReplyAction="http://kactus/IKAcUbilaWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKAcUbilaWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/AS_GetParams", ReplyAction="http://kactus/IKAcUbilaWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/AS_RowRequest", ReplyAction="http://kactus/IKAcUbilaWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/AS_Execute", ReplyAction="http://kactus/IKAcUbilaWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/ProgramLogin", ReplyAction="http://kactus/IKAcUbilaWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/Generic", ReplyAction="http://kactus/IKAcUbilaWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKAcUbilaWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/ActualizarSalidas", ReplyAction="http://kactus/IKAcUbilaWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKAcUbilaWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/GenerarRMT", ReplyAction="http://kactus/IKAcUbilaWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/AsignaEmpresa", ReplyAction="http://kactus/IKAcUbilaWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/EjecutarSQL", ReplyAction="http://kactus/IKAcUbilaWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/LocalQuery", ReplyAction="http://kactus/IKAcUbilaWCF/LocalQueryResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int LocalQuery(object[] pDataIn, out object[] pDataOut, out string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcUbilaWCF/ComunicarFunciones", ReplyAction="http://kactus/IKAcUbilaWCF/ComunicarFuncionesResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int ComunicarFunciones(object[] pDataIn, out object[] pDataOut, out string pStError);
    }
}
