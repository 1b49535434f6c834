namespace TallaRen.Timex.SDKService.SDKClasses {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Flags()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EWorktimeEventType", Namespace="http://schemas.datacontract.org/2004/07/TallaRen.Timex.Shared.XPO.E" +
        "vents.WorktimeEvents")]
    public enum EWorktimeEventType {

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enter = 1,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Exit = 2,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Timestamp = 4,
    }
}
