/*
 * Drives Sagem plugin enrollment against a sensor registered in MSO.sensor under an id unique to
 * each test and detached on Dispose. In the first test, the identification tab opens for an
 * employee whose first finger is enrolled. The sensor id is typed in, three finger images are
 * laid, and Enroll runs on a worker task. The test then checks that the second finger was stored
 * in MO format while the first stayed unchanged. The second test checks that MSOEnrollmentDevice
 * relays the sensor's guidance as text, and that enrolling with no finger laid gives null and an
 * error. The third test round-trips the import control's JSON settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Xpo;
using Ralsalio.ValsaRen.Maci;
using TallaRen.Timex.SagemPlugin.IdentificationTab;
using TallaRen.Timex.SagemPlugin.Sagem;
using TallaRen.Timex.SagemPlugin.Sdk.DataTypes;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.Timex.Shared.XPO;
using Timex.Tests.SmartStation;
using Xunit;

namespace Timex.Tests.Sagem
{
    /// <summary>
    /// Enrolling fingers on the USB sensor (the MSO stand-in) and the plugin's controls.
    /// </summary>
    [Collection("DataStore")]
    public class EnrollmentTests : TerminalFixture
    {
        /// <summary>
        /// A unique id keeps fingers laid in one test from reaching another.
        /// </summary>
        private readonly string sensorId = "MSO-" + Guid.NewGuid();

        public override void Dispose()
        {
            // Detaching drops any fingers still laid on the sensor.
            MSO.sensor.detach(sensorId);
            base.Dispose();
        }

        [Fact]
        public void TheTabOpensForAnEmployeeAndEnrollsTheSecondFingerFromTheTouchesLaidOnTheSensor()
        {
            AddEmployee(7, "Ivan", "Ivanov", new Fingerprint { Template = new byte[] { 5 }, Type = BioDataFormat.Ansiiso });
            using (var uow = new UnitOfWork())
            using (var tab = new SagemIdentificationTab())
            {
                var employee = new XPCollection<EmployerXPO>(uow).Single();
                tab.Initialize(null);
                tab.SetCurrentEmployee(employee);
                tab.CreateControl();
                var status = tab.Controls.OfType<Label>().Single(label => label.Text.StartsWith("First finger"));
                Assert.Equal("First finger: enrolled, second finger: none", status.Text);
                tab.Controls.OfType<TextBox>().Single().Text = sensorId;
                // Lays three touches, in order, on the sensor with this id.
                Enumerable.Range(0, 3).ToList().ForEach(i => MSO.sensor.attach(sensorId).lay_finger(Finger()));

                // Enroll runs off the UI thread and is awaited; DoEvents then processes queued
                // messages before the label is read.
                Task.Run(() => tab.Enroll(false)).Wait();
                Application.DoEvents();

                Assert.Equal("First finger: enrolled, second finger: enrolled", status.Text);
                var second = Fingerprint.DeserializeFingerprint(employee.SagemProps.SecondFingerWablon);
                Assert.Equal((BioDataFormat.BIO_DATA_FORMAT_MO, 2 + 8 * 8), (second.Type, second.Template.Length));
                Assert.Equal(new byte[] { 5 }, Fingerprint.DeserializeFingerprint(employee.SagemProps.FirstFingerWablon).Template);
            }
            // Only pin 7 was added, so the identification-tab command reports pin 8 as unknown.
            Assert.Contains("No employee has the pin 8.", Run("identification-tab", "8").output);
        }

        [Fact]
        public void TheSensorsGuidanceIsRelayedAsTextAndAnEnrollmentWithoutAFingerGivesNothing()
        {
            MSO.sensor.attach(sensorId);
            var said = new List<string>();
            using (var device = new MSOEnrollmentDevice(sensorId))
            {
                device.FingerCommand += said.Add;
                device.HandleError += message => said.Add("error");
                device.Enrollment += (print, finger) => said.Add($"print {print} of finger {finger}");
                // The first image's rings are centred at x 100 instead of 64; the next three are
                // centred.
                new[] { Finger(100), Finger(), Finger(), Finger() }.ToList().ForEach(MSO.sensor.attach(sensorId).lay_finger);

                Assert.NotNull(device.Enroll().Result);
                // Only the first five messages are compared; the final message must be the success
                // text.
                Assert.Equal(new[] { "print 1 of finger 1", "NoFinger", "FingerDetected", "Сдвиньте палец влево", "Уберите палец" }, said.Take(5));
                Assert.Equal("Успешно", said.Last());

                said.Clear();
                // All laid fingers were used up by the first enrollment, so this one yields null
                // and raises HandleError.
                Assert.Null(device.Enroll().Result);
                Assert.Contains("error", said);
            }
        }

        [Fact]
        public void TheImportControlOpensWithTheEmployeesToImportAndGivesWhatIsTicked()
        {
            var root = new Container(EType.Device, "Terminal", "Terminal");
            var plugin = new SagemPlugin();
            plugin.FillElements(root);
            using (var control = ((IImportData)root.Element).GetSettingsControl())
            {
                var changed = 0;
                control.SettingsChanged += (sender, e) => changed++;
                control.CreateControl();
                // By default the settings have ImportEmployees set to true.
                Assert.Equal("{\"ImportEmployees\":true}", control.GetSettings());

                control.Controls.OfType<CheckBox>().Single().Checked = false;

                // Unticking the box raises SettingsChanged once and turns the flag false.
                Assert.Equal(("{\"ImportEmployees\":false}", 1), (control.GetSettings(), changed));
                control.SetSettings("{\"ImportEmployees\":true}");
                Assert.True(control.Controls.OfType<CheckBox>().Single().Checked);
            }
        }

        /// <summary>A print of rings around (cx, 64).</summary>
        private static Bitmap Finger(int cx = 64)
        {
            // Eight rings with radii 6 to 48 in steps of 6 are drawn on white. At the default
            // centre they span 16 to 112; at cx 100 the outer rings run past the right edge.
            var image = new Bitmap(128, 128);
            using (var g = Graphics.FromImage(image))
            using (var pen = new Pen(Color.Black, 2))
            {
                g.Clear(Color.White);
                for (var r = 6; r <= 48; r += 6)
                    g.DrawEllipse(pen, cx - r, 64 - r, 2 * r, 2 * r);
            }
            return image;
        }
    }
}
