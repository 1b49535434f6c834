namespace TallaRen.Timex.SDKService.SDKClasses {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ERoundTo", Namespace="http://schemas.datacontract.org/2004/07/TallaRen.Timex.Shared.XPO")]
    public enum ERoundTo {

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotRound = 0,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        To5Minutes = 5,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        To10Minutes = 10,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        To30Minutes = 30,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        To1Hour = 60,
    }
}
