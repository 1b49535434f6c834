namespace TallaRen.Timex.SDKService.SDKClasses {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ELogicalElementType", Namespace="http://schemas.datacontract.org/2004/07/TallaRen.Timex.Shared.XPO.Source.Logical" +
        "Relations")]
    public enum ELogicalElementType {

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllAccessPoints,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllEntrances,
    }
}
