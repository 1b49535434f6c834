namespace TallaRen.Timex.SDKService.SDKClasses {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EShiftTransfer", Namespace="http://schemas.datacontract.org/2004/07/TallaRen.Timex.Shared.XPO")]
    public enum EShiftTransfer {

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NextDay,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThisDay,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BiggestPart,
    }
}
