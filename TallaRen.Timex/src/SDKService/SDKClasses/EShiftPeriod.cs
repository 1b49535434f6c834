namespace TallaRen.Timex.SDKService.SDKClasses {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EShiftPeriod", Namespace="http://schemas.datacontract.org/2004/07/TallaRen.Timex.Shared.CommonClass" +
        "es")]
    public enum EShiftPeriod {

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Day = 1,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Week = 5,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Month = 20,
    }
}
