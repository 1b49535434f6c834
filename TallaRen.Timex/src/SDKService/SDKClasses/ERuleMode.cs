namespace TallaRen.Timex.SDKService.SDKClasses {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ERuleMode", Namespace="http://schemas.datacontract.org/2004/07/TallaRen.Timex.Shared.XPO")]
    public enum ERuleMode {

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirstLastEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Soft,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hard,
    }
}
