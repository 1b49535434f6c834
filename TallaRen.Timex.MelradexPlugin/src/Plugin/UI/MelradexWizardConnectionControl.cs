/*
 * Provides a WinForms settings page with three editors for address, port and password, bound to a
 * private ConnectionProperties instance. Edits flow through the data bindings into that instance,
 * and each EditValueChanged calls FireSettingsChangedEvent. GetSettings serializes the instance to
 * JSON, and SetSettings fills the same instance from JSON. Labels come from ResManager and are
 * refreshed whenever LocalCulture.Changed fires. Each editor's Validating handler cancels on an
 * invalid value, and InvalidValue supplies the matching error text.
 */
using System;
using System.ComponentModel;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.GalvoLor.Communication;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.MelradexPlugin.Common;
using DevExpress.XtraEditors.Controls;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
    internal sealed partial class MelradexWizardConnectionControl : SettingsControl
    {
        /// <summary>
        /// Readonly because the bindings made in SetBindings point at this exact instance;
        /// SetSettings fills it in place instead of replacing it, which keeps the bindings working.
        /// </summary>
        private readonly ConnectionProperties properties = new ConnectionProperties();

        public MelradexWizardConnectionControl()
        {
            // InitializeComponent must run first, because SetBindings and SetupUI use the editors
            // and layout items it creates.
            InitializeComponent();
            SetBindings();
            SetupUI();
            // This subscription is removed in Dispose, so the culture event does not keep a
            // disposed control alive.
            LocalCulture.Changed += SetupUI;
        }

        private void SetBindings()
        {
            textEditIp.DataBindings.Redefine(properties, item => item.Ip);
            textEditPort.DataBindings.Redefine(properties, item => item.Port);
            textEditPassword.DataBindings.Redefine(properties, item => item.Password);
        }
        
        /// <summary>
        /// Wired to EditValueChanged of all three editors, so any edit reports the settings as
        /// changed.
        /// </summary>
        private void OnPropertyChanged(object sender, EventArgs e)
        {
            FireSettingsChangedEvent();
        }

        private void SetupUI()
        {
            layoutControlItemIp.Text = ResManager.IP;
            layoutControlItemPort.Text = ResManager.Port;
            layoutControlItemPassword.Text = ResManager.KluchSvyazi;
        }

        public override string GetSettings()
        {
            return JsonConvert.SerializeObject(properties);
        }

        public override void SetSettings(string settings)
        {
            settings.IfNotNull(item =>
            {
                // PopulateObject overwrites only the members present in the JSON and keeps the
                // rest; a null string skips the call and leaves the current values unchanged.
                JsonConvert.PopulateObject(item, properties);
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                LocalCulture.Changed -= SetupUI;
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void textEditAddress_Validating(object sender, CancelEventArgs e)
        {
            // Setting Cancel to true makes WinForms keep focus in the editor until the address
            // passes CommonValidationFunctions.ValidateIpAddress.
            e.Cancel = !CommonValidationFunctions.ValidateIpAddress(textEditIp.Text).IsValid;
        }

        private void textEditPort_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = !CommonValidationFunctions.ValidatePort(textEditPort.Text).IsValid;
        }

        private void textEditPassword_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = !ValidationHelper.ValidatePassword(textEditPassword.Text).IsValid;
        }

        private void textEdit_InvalidValue(object sender, InvalidValueExceptionEventArgs e)
        {
            // The handler is shared by the three editors and picks the message by sender; any
            // other sender throws ArgumentException.
            if (sender == textEditIp)
                e.ErrorText = ResManager.InvalidDomainName;
            else if (sender == textEditPort)
                e.ErrorText = ResManager.InvalidPort;
            else if (sender == textEditPassword)
                e.ErrorText = ValidationHelper.InvalidPasswordError;
            else
                throw new ArgumentException();
        }      
    }
}
