using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using TallaRen.Timex.Common.Interfaces;
using TallaRen.Timex.SDKInternal.Interfaces;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.SagemPlugin.IdentificationTab
{
    /// <summary>
    /// The Sagem tab of the employee identification page: enrolls the employee's first or second finger
    /// for the terminals on the USB sensor of this workstation (its device id in Sensor), showing the
    /// sensor's previews and guidance. The employee's record keeps the templates; the page saves it.
    /// </summary>
    internal sealed class SagemIdentificationTab : UserControl, IEmployeeIdentificationTab
    {
        private readonly TextBox sensor = new TextBox { Dock = DockStyle.Top };
        private readonly Button enrollFirst = new Button { Text = "Enroll the first finger", Dock = DockStyle.Top, AutoSize = true };
        private readonly Button enrollSecond = new Button { Text = "Enroll the second finger", Dock = DockStyle.Top, AutoSize = true };
        private readonly Label status = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly PictureBox preview = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
        private EmployerXPO employee;

        public SagemIdentificationTab()
        {
            enrollFirst.Click += async (sender, e) => await Enroll(true);
            enrollSecond.Click += async (sender, e) => await Enroll(false);
            Controls.AddRange(new Control[] { preview, status, enrollSecond, enrollFirst, sensor, new Label { Text = "Sensor", Dock = DockStyle.Top } });
        }

        public int Index => 0;

        public string TabName => "Sagem";

        public void OnVisibleChanged(bool isVisible)
        {
        }

        public void Initialize(IInfoForModule info)
        {
        }

        public void SetCurrentEmployee(EmployerXPO employee)
        {
            this.employee = employee;
            ShowStatus(Fingers());
        }

        /// <summary>
        /// Enrolls a finger on the sensor and keeps its template as the employee's first or second
        /// finger; a failed enrollment keeps the one there.
        /// </summary>
        internal async Task Enroll(bool firstFinger)
        {
            try
            {
                using (var device = new MSOEnrollmentDevice(sensor.Text))
                {
                    device.FingerCommand += ShowStatus;
                    device.HandleError += ShowStatus;
                    device.Enrollment += (print, finger) => ShowStatus($"Print {print}");
                    device.DetectQuality += quality => ShowStatus($"Quality {quality}");
                    device.LowImage += image => OnUi(() => preview.Image = image);
                    var fingerprint = await device.Enroll();
                    if (fingerprint == null) return;
                    if (firstFinger) employee.SagemProps.FirstFingerWablon = fingerprint.SerializeFingerprint();
                    else employee.SagemProps.SecondFingerWablon = fingerprint.SerializeFingerprint();
                    ShowStatus(Fingers());
                }
            }
            catch (InvalidOperationException e)
            {
                ShowStatus(e.Message);
            }
        }

        private string Fingers() =>
            $"First finger: {(employee.SagemProps?.FirstFingerWablon == null ? "none" : "enrolled")}, second finger: {(employee.SagemProps?.SecondFingerWablon == null ? "none" : "enrolled")}";

        private void ShowStatus(string text) => OnUi(() => status.Text = text);

        /// <summary>
        /// The sensor reports from its own thread; the controls change on theirs.
        /// </summary>
        private void OnUi(Action action)
        {
            if (IsHandleCreated) BeginInvoke(action);
            else action();
        }
    }
}
