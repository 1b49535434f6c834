namespace TallaRen.Timex.SDKService.SDKClasses {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EOperatorCommandStatus", Namespace="http://schemas.datacontract.org/2004/07/TallaRen.Timex.Shared.XPO.Events.Ope" +
        "rator")]
    public enum EOperatorCommandStatus {

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fail,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Break,
    }
}
