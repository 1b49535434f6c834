/*
 * Edits an OverstayTriggerSettings through four fields: employee criteria text, area criteria
 * text, the first-event flag and a limit in whole minutes. The getter writes the two criteria into
 * the held FilterControlXPO and serializes it. The setter deserializes the stored filter and shows
 * its parts. Every field change calls the onChanged callback given at construction. Id stays the
 * Guid made here unless the assigned settings carry one.
 */
namespace TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.UI
{
    using System;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using TallaRen.Timex.Common.Controls.EmpsChooser.FilterStrategy;
    using TallaRen.Timex.Common.Others;
    using TallaRen.Timex.GlobalLinksPlugin.Common;
    using TallaRen.Timex.Shared.CommonClasses;
    using TallaRen.Timex.Shared.XPO;

    /// <summary>
    /// Settings of the "Overstay" trigger: the employees and the areas watched (a saved filter), whether a stay
    /// counts from the first event in the area, and how long a stay may last (minutes). A new trigger gets a
    /// new Id.
    /// </summary>
    internal sealed class OverstayTriggerXtraUserControl : XtraUserControl
    {
        private readonly TextBox employeesCriteria = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox areasCriteria = new TextBox { Dock = DockStyle.Fill };
        private readonly CheckBox handleByFirstEvent = new CheckBox { Dock = DockStyle.Fill };
        /// <summary>
        /// 24 * 60 = 1440 minutes, one day, the same span as
        /// OverstayGeneralManager.MaxOverstayLimit.
        /// </summary>
        private readonly NumericUpDown areaTimeLimit = new NumericUpDown { Dock = DockStyle.Fill, Maximum = 24 * 60 };
        private readonly Serializer serializer;
        private FilterControlXPO filter;
        private string id = Guid.NewGuid().ToString();

        public OverstayTriggerXtraUserControl(TimexUnitOfWork uow, Action onChanged)
        {
            this.serializer = new Serializer(uow, null);
            // Starts from the filter that DeserializeFilterControl returns for null, so the getter
            // has a filter to write into before any settings are assigned.
            this.filter = this.serializer.DeserializeFilterControl(null);
            this.Controls.Add(GlobalLinksPluginHelper.CreateLayout(
                Tuple.Create(ResManager.EmployeesFilter, (Control)this.employeesCriteria),
                Tuple.Create(ResManager.AreasFilter, (Control)this.areasCriteria),
                Tuple.Create(ResManager.CountFromFirstEvent, (Control)this.handleByFirstEvent),
                Tuple.Create(ResManager.AreaTimeLimit, (Control)this.areaTimeLimit)));
            this.employeesCriteria.TextChanged += (sender, e) => onChanged();
            this.areasCriteria.TextChanged += (sender, e) => onChanged();
            this.handleByFirstEvent.CheckedChanged += (sender, e) => onChanged();
            this.areaTimeLimit.ValueChanged += (sender, e) => onChanged();
        }

        public OverstayTriggerSettings Settings
        {
            get
            {
                // The text fields are copied into the filter on every read, because the filter
                // object is what gets serialized.
                this.filter.EmployeesCriteria = this.employeesCriteria.Text;
                this.filter.AreasCriteria = this.areasCriteria.Text;
                return new OverstayTriggerSettings
                {
                    Id = this.id,
                    Filter = this.serializer.SerializeFilterControl(this.filter),
                    HandleByFirstEvent = this.handleByFirstEvent.Checked,
                    AreaTimeLimit = TimeSpan.FromMinutes((double)this.areaTimeLimit.Value)
                };
            }

            set
            {
                // A null Id keeps the current one, for example the fresh Guid of a new trigger.
                this.id = value.Id ?? this.id;
                this.filter = this.serializer.DeserializeFilterControl(value.Filter);
                // Assigning the fields can raise their change events, so setting Settings may
                // itself call onChanged.
                this.employeesCriteria.Text = this.filter.EmployeesCriteria;
                this.areasCriteria.Text = this.filter.AreasCriteria;
                this.handleByFirstEvent.Checked = value.HandleByFirstEvent;
                // Limits above the maximum are capped. For example, two days (2880 minutes) shows
                // as 1440.
                this.areaTimeLimit.Value = Math.Min(this.areaTimeLimit.Maximum, (decimal)value.AreaTimeLimit.TotalMinutes);
            }
        }
    }
}
