using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using TallaRen.Timex.SDKInternal.Interfaces;
using TallaRen.Timex.Shared.XPO;

namespace PluginHost
{
    /// <summary>
    /// The employee identification page's part: shows a plugin's tab for an employee of the data file
    /// and keeps what the tab set on the employee. Finger images given with a sensor id are laid on that
    /// USB sensor of the MSO stand-in first, one touch each.
    /// </summary>
    internal static class IdentificationTabJob
    {
        public static void Run(Type pluginType, IList<string> arguments, TextWriter output)
        {
            if (arguments.Count == 0)
                throw new HostException("The employee's pin is missing.");
            var pin = int.Parse(arguments[0]);
            foreach (var file in arguments.Skip(2))
                MSO.sensor.attach(arguments[1]).lay_finger(new Bitmap(file));
            var tabType = pluginType.Assembly.GetTypes().FirstOrDefault(type => !type.IsAbstract && typeof(IEmployeeIdentificationTab).IsAssignableFrom(type))
                          ?? throw new HostException("The plugin has no employee identification tab.");
            using (var unitOfWork = new UnitOfWork())
            {
                var employee = new XPCollection<EmployerXPO>(unitOfWork).FirstOrDefault(item => item.Pin == pin)
                               ?? throw new HostException($"No employee has the pin {pin}.");
                var tab = (IEmployeeIdentificationTab)Activator.CreateInstance(tabType, true);
                tab.Initialize(null);
                tab.SetCurrentEmployee(employee);
                Program.ShowInWindow((Control)tab, tab.TabName);
                unitOfWork.CommitChanges();
            }
            output.WriteLine("Employee kept.");
        }
    }
}
