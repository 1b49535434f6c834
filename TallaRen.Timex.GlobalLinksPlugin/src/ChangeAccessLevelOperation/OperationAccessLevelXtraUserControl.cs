/*
 * Edits the settings of the access level operation as one AccessLevelPluginSettings value. The
 * constructor fills the list with the access levels the unit of work's controller holds. It also
 * makes any edit in any editor call onChanged. The Settings setter loads a value into the editors,
 * and the getter builds a new value from them. The filter object and the set of checked Oids are
 * the state the two share. Filter text passes through the Serializer both ways, so the filter's
 * other parts last from one set to the next get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using TallaRen.Timex.Common.Controls.EmpsChooser.FilterStrategy;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.Common;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.GlobalLinksPlugin.ChangeAccessLevelOperation
{
    /// <summary>
    /// Settings of the "ChangeAccessLevel" operation: the saved employee filter, the trigger field that names
    /// an employee by PIN, the access levels to give, and whether card dates are kept (type 0) or set.
    /// </summary>
    internal sealed class OperationAccessLevelXtraUserControl : XtraUserControl
    {
        private readonly TextBox employeesCriteria = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox useEmpFromTrigger = new TextBox { Dock = DockStyle.Fill };
        private readonly CheckedListBox accessLevels = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, FormattingEnabled = true };
        private readonly ComboBox timeIntervalType = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly DateTimePicker startDate = new DateTimePicker { Dock = DockStyle.Fill, ShowCheckBox = true, Checked = false };
        private readonly DateTimePicker endDate = new DateTimePicker { Dock = DockStyle.Fill, ShowCheckBox = true, Checked = false };
        /// <summary>
        /// The Oids of the checked access levels, kept by ItemCheck as checks change; the getter
        /// copies this set instead of reading the list's checks.
        /// </summary>
        private readonly HashSet<int> checkedAccessLevels = new HashSet<int>();
        private readonly Serializer serializer;
        /// <summary>
        /// Replaced on each set and written into on each get, so the parts of a loaded filter that
        /// have no editor here are kept.
        /// </summary>
        private FilterControlXPO filter;

        public OperationAccessLevelXtraUserControl(TimexUnitOfWork uow, SourcesCollection sources, Action onChanged)
        {
            this.serializer = new Serializer(uow, sources);
            // A filter read from no text, so the getter has one to write into even if Settings is
            // never set.
            this.filter = this.serializer.DeserializeFilterControl(null);
            // Each access level is shown in the list by its Oid.
            this.accessLevels.Format += (sender, e) => e.Value = ((UrovenDostupaXPO)e.ListItem).Oid;
            this.accessLevels.Items.AddRange(uow.ControllerUrovniDostupa.Collection.Cast<object>().ToArray());
            this.timeIntervalType.Items.AddRange(new object[] { ResManager.KeepCardDates, ResManager.SetCardDates });
            this.timeIntervalType.SelectedIndex = 0;
            this.Controls.Add(GlobalLinksPluginHelper.CreateLayout(
                Tuple.Create(ResManager.EmployeesFilter, (Control)this.employeesCriteria),
                Tuple.Create(ResManager.EmployeeFromTrigger, (Control)this.useEmpFromTrigger),
                Tuple.Create(ResManager.AccessLevels, (Control)this.accessLevels),
                Tuple.Create(ResManager.CardDates, (Control)this.timeIntervalType),
                Tuple.Create(ResManager.StartDate, (Control)this.startDate),
                Tuple.Create(ResManager.EndDate, (Control)this.endDate)));
            this.employeesCriteria.TextChanged += (sender, e) => onChanged();
            this.useEmpFromTrigger.TextChanged += (sender, e) => onChanged();
            this.accessLevels.ItemCheck += (sender, e) =>
            {
                // ItemCheck fires before the check changes, so e.NewValue, not the item's current
                // state, tells whether the Oid joins or leaves the set.
                var oid = ((UrovenDostupaXPO)this.accessLevels.Items[e.Index]).Oid;
                if (e.NewValue == CheckState.Checked)
                {
                    this.checkedAccessLevels.Add(oid);
                }
                else
                {
                    this.checkedAccessLevels.Remove(oid);
                }

                onChanged();
            };
            this.timeIntervalType.SelectedIndexChanged += (sender, e) => onChanged();
            this.startDate.ValueChanged += (sender, e) => onChanged();
            this.endDate.ValueChanged += (sender, e) => onChanged();
        }

        public AccessLevelPluginSettings Settings
        {
            get
            {
                // The edited criteria text goes into the filter first, so the serialized filter
                // carries it.
                this.filter.EmployeesCriteria = this.employeesCriteria.Text;
                return new AccessLevelPluginSettings
                {
                    Filter = this.serializer.SerializeFilterControl(this.filter),
                    UseEmpFromTrigger = this.useEmpFromTrigger.Text,
                    AccessLevels = new HashSet<int>(this.checkedAccessLevels),
                    TimeIntervalType = this.timeIntervalType.SelectedIndex,
                    StartDate = this.startDate.Checked ? this.startDate.Value : (DateTime?)null,
                    EndDate = this.endDate.Checked ? this.endDate.Value : (DateTime?)null
                };
            }

            set
            {
                // Setting the editors below raises their change events, so loading settings calls
                // onChanged as well.
                this.filter = this.serializer.DeserializeFilterControl(value.Filter);
                this.employeesCriteria.Text = this.filter.EmployeesCriteria;
                this.useEmpFromTrigger.Text = value.UseEmpFromTrigger;
                for (var index = 0; index < this.accessLevels.Items.Count; index++)
                {
                    // A null AccessLevels leaves every item unchecked. An Oid with no item in the
                    // list checks nothing, is not added to the set, and so is gone from the next
                    // get.
                    this.accessLevels.SetItemChecked(index, value.AccessLevels?.Contains(((UrovenDostupaXPO)this.accessLevels.Items[index]).Oid) == true);
                }

                // Any value other than 0 shows the second choice. For example, a stored 2 is shown
                // as index 1 and comes back as 1.
                this.timeIntervalType.SelectedIndex = value.TimeIntervalType == 0 ? 0 : 1;
                SetDate(this.startDate, value.StartDate);
                SetDate(this.endDate, value.EndDate);
            }
        }

        /// <summary>
        /// An unchecked picker keeps its old Value; the getter turns it into null.
        /// </summary>
        private static void SetDate(DateTimePicker picker, DateTime? date)
        {
            picker.Checked = date.HasValue;
            if (date.HasValue)
            {
                picker.Value = date.Value;
            }
        }
    }
}
