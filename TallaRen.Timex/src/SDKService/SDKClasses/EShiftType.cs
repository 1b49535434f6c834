namespace TallaRen.Timex.SDKService.SDKClasses {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EShiftType", Namespace="http://schemas.datacontract.org/2004/07/TallaRen.Timex.Shared.CommonClasses")]
    public enum EShiftType {

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fixed,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Free,
    }
}
