using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;

namespace TallaRen.Timex.Common.ExternalSystems
{
    /// <summary>
    /// Shows in a settings grid only the rows of the settings the device supports: a property marked
    /// [IDeviceInfoProperty] (each plugin has its own attribute of that name, with an
    /// IsDeviceSupportProperty(IDeviceInfo) method) has its row shown when the device supports it.
    /// </summary>
    public class DevicePropertiesSetter
    {
        private readonly PropertyGridControl grid;

        public DevicePropertiesSetter(PropertyGridControl grid)
        {
            this.grid = grid;
        }

        public void SetRowsVisibility(IDeviceInfo deviceInfo, Type settingsType)
        {
            foreach (var row in AllRows(this.grid.Rows).Where(row => !string.IsNullOrEmpty(row.Properties.FieldName)))
            {
                var attribute = settingsType.GetProperty(row.Properties.FieldName)?.GetCustomAttributes(true)
                    .FirstOrDefault(item => item.GetType().Name == "IDeviceInfoPropertyAttribute");
                if (attribute != null)
                {
                    row.Visible = (bool)attribute.GetType().GetMethod("IsDeviceSupportProperty").Invoke(attribute, new object[] { deviceInfo });
                }
            }
        }

        /// <summary>
        /// Hides each category none of whose rows is shown.
        /// </summary>
        public void HideEmptyCategories()
        {
            foreach (var category in AllRows(this.grid.Rows).OfType<CategoryRow>().Reverse().ToList())
            {
                category.Visible = AllRows(category.ChildRows).Any(row => !(row is CategoryRow) && row.Visible);
            }
        }

        private static IEnumerable<BaseRow> AllRows(IEnumerable<BaseRow> rows)
        {
            return rows.SelectMany(row => new[] { row }.Concat(AllRows(row.ChildRows)));
        }
    }
}
