using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Source
{
    /// <summary>
    /// Anything events come from: devices, registration points, workstations, external system
    /// objects. Subclasses hear of every reported property change through AfterChangeProperty.
    /// </summary>
    public class SourceXPO : XPObject
    {
        private string name;
        private SourceTypeXPO sourceType;

        public SourceXPO(Session session) : base(session) { }

        public string Name
        {
            get { return name; }
            set { SetPropertyValue(nameof(Name), ref name, value); }
        }

        public SourceTypeXPO SourceType
        {
            get { return sourceType; }
            set { SetPropertyValue(nameof(SourceType), ref sourceType, value); }
        }

        /// <summary>
        /// The name of the device the source belongs to; a source of its own has none.
        /// </summary>
        public virtual string ParentDeviceNameV => string.Empty;

        protected virtual void AfterChangeProperty(string propertyName)
        {
        }

        protected override void OnChanged(string propertyName, object oldValue, object newValue)
        {
            base.OnChanged(propertyName, oldValue, newValue);
            if (!IsLoading)
                AfterChangeProperty(propertyName);
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
