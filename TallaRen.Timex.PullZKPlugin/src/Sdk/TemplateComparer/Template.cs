/*
 * Describes an employee's biometric template. Equality uses only EmpPin, Index and IsThreatened,
 * so equal instances may differ in Hash, and JSON output omits ActionType and FingerTemplate.
 */
namespace TallaRen.Timex.PullZKPlugin.Sdk.TemplateComparer
{
    using Newtonsoft.Json;

    [JsonObject]
    internal class Template
    {
        [JsonIgnore]
        public EUploadActionType ActionType;

        public int EmpPin;

        [JsonIgnore]
        public string FingerTemplate;

        public int Index { get; set; }

        public bool IsThreatened { get; set; }

        public string Hash { get; set; }

        private bool Equals(Template other)
        {
            return EmpPin == other.EmpPin &&
                          Index == other.Index &&
                          IsThreatened == other.IsThreatened;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact runtime types must match, so a FingerPrint never equals a VeinTemplate
            // with the same fields.
            return obj.GetType() == GetType() && Equals((Template)obj);
        }

        public override int GetHashCode()
        {
            return (((EmpPin * 397) ^ Index) * 397) ^ IsThreatened.GetHashCode();
        }
    }
}
