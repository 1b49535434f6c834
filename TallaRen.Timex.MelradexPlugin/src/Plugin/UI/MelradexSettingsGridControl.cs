/*
 * Edits one DeviceProperties instance in a property grid and exchanges it with the host as JSON
 * text. The grid is bound to that instance once, at construction, and each PropertyChanged on it
 * raises the base class's settings-changed event. SetSettings detaches that handler while it loads
 * values, so loading is not reported as a user change. Each edit is checked against the rules for
 * the focused row, an optional handler also rejects empty input, and the control's own Validating
 * is cancelled while any row shows an error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.MelradexPlugin.Common;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout.Utils;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
  internal sealed partial class MelradexSettingsGridControl : SettingsControl
  {
    /// <summary>
    /// SetSettings fills this object in place rather than replacing it, so the grid binding and the
    /// PropertyChanged subscription stay valid.
    /// </summary>
    private readonly DeviceProperties properties = new DeviceProperties ();

    public MelradexSettingsGridControl()
    {
      InitializeComponent();

      SetBindings();
      SetupUI();
      // Re-applies grid setup when the culture changes; Dispose removes this subscription.
      LocalCulture.Changed += SetupUI;
    }

    /// <summary>
    /// Each name is a grid field name such as "Ip" or "ServerPort", and its row is hidden. Each
    /// call with allowEmptyValues false adds one more empty-value handler.
    /// </summary>
    public void SetCustomBehaviour ( IEnumerable<string> hideRows, bool allowEmptyValues )
    {
      hideRows.Select ( item => propertyGridSettings.GetRowByFieldName ( item ) )
              .ForEach ( item => item.Visible = false );
      if ( !allowEmptyValues )
        propertyGridSettings.ValidatingEditor += ValidateEmptyInEditor;
    }

    private void ValidateEmptyInEditor ( object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs baseContainerValidateEditorEventArgs )
    {
      // Passes only when both the edit value and the editor text are non-empty; a cleared port
      // field, for example, fails here.
      if ( !string.IsNullOrEmpty ( baseContainerValidateEditorEventArgs.Value?.ToString () ) && !string.IsNullOrEmpty ( propertyGridSettings.ActiveEditor.Text ) ) return;
      // An error already set by another validator is kept, and this message is added on a new
      // line.
      baseContainerValidateEditorEventArgs.ErrorText = string.IsNullOrEmpty ( baseContainerValidateEditorEventArgs.ErrorText ) ?
        ResManager.ValueCantBeEmpty : string.Join ( Environment.NewLine, new[] { baseContainerValidateEditorEventArgs.ErrorText, ResManager.ValueCantBeEmpty } );
      baseContainerValidateEditorEventArgs.Valid = false;
    }

    private void SetBindings ()
    {
      propertyGridSettings.SelectedObject = properties;
      properties.PropertyChanged += OnPropertyChanged;
    }

    private void SetupUI ()
    {
      propertyGridSettings.SetupUI<DeviceProperties> ();
    }

    public override string GetSettings ()
    {
      return JsonConvert.SerializeObject ( properties );
    }

    public override void SetSettings ( string settings )
    {
      // With null settings the comparison is skipped and nothing is loaded, but the grid is still
      // refreshed.
      if ( settings != null && JsonConvert.DeserializeObject<DeviceProperties> ( settings ) == properties ) return;
      // Detached so the values written by the load do not raise settings-changed.
      properties.PropertyChanged -= OnPropertyChanged;

      settings.IfNotNull ( item => JsonConvert.PopulateObject ( item, properties ) );
      propertyGridSettings.Refresh ();
      properties.PropertyChanged += OnPropertyChanged;
    }

    private void OnPropertyChanged ( object sender, PropertyChangedEventArgs e )
    {
      FireSettingsChangedEvent ();
    }

    protected override void Dispose ( bool disposing )
    {
      if ( disposing )
      {
        properties.PropertyChanged -= OnPropertyChanged;
        propertyGridSettings.ValidatingEditor -= ValidateEmptyInEditor;
        LocalCulture.Changed -= SetupUI;

        components?.Dispose ();
      }
      base.Dispose ( disposing );
    }

    //не удалять не портит структуру конфигуратора
    private void propertyGridConnectionSettings_ValidatingEditor ( object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e )
    {
      // Values that are not strings become null here and get no row-specific check.
      var value = propertyGridSettings.EditingValue as string;
      var focusedRow = propertyGridSettings.FocusedRow;
      var validationResult = new ValidationResult ();

      if ( !string.IsNullOrEmpty ( value ) )
      {
        if ( focusedRow == rowIp || focusedRow == rowNetmask || focusedRow == rowGateway || focusedRow == rowServerIp )
          validationResult = CommonValidationFunctions.ValidateIpAddress ( value );
        else if ( focusedRow == rowPort || focusedRow == rowServerPort )
          validationResult = CommonValidationFunctions.ValidatePort ( value );
        else if ( focusedRow == rowPassword )
          validationResult = ValidationHelper.ValidatePassword ( value );
        else if ( focusedRow == rowMac )
          validationResult = ValidationHelper.ValidateMacAddress ( value );
        else if ( focusedRow == rowControllerNumber )
          validationResult = ValidationHelper.ValidateControllerNumber ( value );
      }
      // Runs for every edit; when the value is empty or the row has no check, it receives a
      // default ValidationResult.
      ValidationHelper.SetRowError ( e, validationResult );
    }

    //не удалять не портит структуру конфигуратора
    private void MelradexPropertyGridControl_Validating ( object sender, CancelEventArgs e )
    {
      // Cancelling keeps focus in this control while any row error remains.
      e.Cancel = propertyGridSettings.HasRowErrors;
    }

    //не удалять не портит структуру конфигуратора
    private void repositoryItemTextEditMac_EditValueChanged ( object sender, EventArgs e )
    {
      var editor = (TextEdit) sender;
      // Rebuilds the displayed text from the raw mask text after each change.
      editor.Text = ValidationHelper.FormatMacAddress ( editor.MaskBox.MaskBoxText );
    }

    private void repositoryItemTextEdit_ParseNumeric ( object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e )
    {
      // Used by the port and controller-number editors: cleared text is parsed as 0 instead of an
      // empty string.
      if ( string.IsNullOrEmpty ( e.Value.ToString () ) )
        e.Value = 0;
    }
  }
}
