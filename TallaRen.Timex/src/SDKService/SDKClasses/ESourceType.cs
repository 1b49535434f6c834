namespace TallaRen.Timex.SDKService.SDKClasses {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ESourceType", Namespace="http://schemas.datacontract.org/2004/07/TallaRen.Timex.Shared.XPO.Source")]
    public enum ESourceType {

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Device,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessPoint,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RegistrationPoint,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Workstation = 4,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AdditionalReader,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enter,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Exit,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LogicalLink,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LogicalElement,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GlobalLink,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExternalSystem,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GuardTourCheckPoint,
    }
}
