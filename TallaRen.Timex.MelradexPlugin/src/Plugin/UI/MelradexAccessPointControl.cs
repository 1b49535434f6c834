/*
 * A WinForms settings control for one access point that edits a single AccessPointProperties
 * object through a DevExpress property grid and exchanges it with the host as JSON. Each property
 * change runs UpdateTimeZoneLookupEdits, which syncs the schedule rows to their enable flags, and
 * then notifies the host. SetSettings fills the same object in place and does the same sync with
 * notifications suppressed. Editor-level validation checks the four time rows, control-level
 * validation requires a schedule for each enabled flag, and GetLockedObjects reports the schedules
 * in use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.MelradexPlugin.Common;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
	internal sealed class MelradexAccessPointControl : SettingsControl
	{
		/// <summary>
		/// The one instance bound to the grid and serialized; SetSettings fills it in place, so the
		/// grid binding and the PropertyChanged subscription stay valid for the control's whole
		/// life.
		/// </summary>
		private readonly AccessPointProperties settings = new AccessPointProperties();
		private readonly Dictionary<BaseRow, Func<AccessPointProperties, bool>> timeZonesGetterDict;

		private IContainer components;
		private CategoryRow categoryCommonSettings;
		private PGridEditorRow rowBlockDoorByTimeZone;
		private PropertyGridControl propertyGridControl1;
		private PGridEditorRow rowUnlockDoorByTimeZone;
		private PGridEditorRow rowUnlockTime;
		private CategoryRow categoryMonitoringDveri;
		private PGridEditorRow rowAlarmDoorHasBeenLeftOpen;
		private PGridEditorRow rowUnlockByFirstCard;
		private RepositoryItemLookUpEdit repositoryTimeZone;
		private PGridEditorRow rowAlarmAfterDoorWasOpenedAdditional;
		private PGridEditorRow rowUnlockTimeAdditional;
		private RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private CategoryRow categoryBlockProperties;
		private PGridEditorRow rowIsBlockDoorByTimeZone;
		private PGridEditorRow rowIsUnlockDoorByTimeZone;
		private PGridEditorRow rowIsFirstCardOpenDoorTimeZone;
		private RepositoryItemTextEdit repositoryItemMelradexTimeInt;
		private RepositoryItemTextEdit repositoryItemByte;
		private PGridEditorRow rowDeactivateRelay;

		public MelradexAccessPointControl( BindingList<LogicalTimeZone> timeZones )
		{
			InitializeComponent();

			// Captions are set up before the data binding so that the grid shows them on first
			// display.
			SetupUI();
			// Init needs the grid and lookup repository created by InitializeComponent, so it has
			// to run after it.
			Init( timeZones );

			// The captions are rebuilt whenever the culture changes; Dispose unsubscribes so the
			// static event does not keep this control alive.
			LocalCulture.Changed += SetupUI;

			// Maps each schedule row to the flag that makes it required; these rows are the ones
			// checked for empty values on validation.
			timeZonesGetterDict = new Dictionary<BaseRow, Func<AccessPointProperties, bool>>
			{
				{ rowUnlockDoorByTimeZone, properties => properties.IsUnlockDoorByTimeZone },
				{ rowBlockDoorByTimeZone, properties => properties.IsBlockDoorByTimeZone },
				{ rowUnlockByFirstCard, properties => properties.IsFirstCardOpenDoorTimeZone }
			};
		}

		/// <summary>
		/// Also the LocalCulture.Changed handler, so it can run many times after construction.
		/// </summary>
		private void SetupUI()
		{
			propertyGridControl1.SetupUI<AccessPointProperties>();
		}

		private void Init( BindingList<LogicalTimeZone> timeZones )
		{
			// All three schedule rows share this lookup, so this one list feeds each of them;
			// because ValueMember is Oid, the chosen item's Oid is what gets written into the
			// property.
			repositoryTimeZone.DataSource = timeZones;

			propertyGridControl1.SelectedObject = settings;
			settings.PropertyChanged += OnPropertyChanged;
		}

		/// <summary>
		/// Called after every property change and after loading, so a schedule row is editable only
		/// while its flag is checked.
		/// </summary>
		private void UpdateTimeZoneLookupEdits()
		{
			rowUnlockDoorByTimeZone.Properties.ReadOnly = !settings.IsUnlockDoorByTimeZone;
			rowBlockDoorByTimeZone.Properties.ReadOnly = !settings.IsBlockDoorByTimeZone;
			rowUnlockByFirstCard.Properties.ReadOnly = !settings.IsFirstCardOpenDoorTimeZone;

			// A schedule is cleared as soon as its flag is switched off, so saved JSON and the
			// locked-object list never keep a schedule that is not in use.
			settings.UnlockDoorTimeZone = settings.IsUnlockDoorByTimeZone ? settings.UnlockDoorTimeZone : null;
			settings.BlockDoorTimeZone = settings.IsBlockDoorByTimeZone ? settings.BlockDoorTimeZone : null;
			settings.FirstCardOpenDoorTimeZone = settings.IsFirstCardOpenDoorTimeZone ? settings.FirstCardOpenDoorTimeZone : null;
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				LocalCulture.Changed -= SetupUI;
				settings.PropertyChanged -= OnPropertyChanged;

				components?.Dispose();
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Schedules are checked in block, unlock, first-card order, so the list holds zero to
		/// three entries; for example, only the unlock flag on with a schedule chosen gives a
		/// single entry.
		/// </summary>
		public override IEnumerable<LockData> GetLockedObjects()
		{
			var lockData = new List<LockData>();

			// Each schedule counts as in use only when its flag is on and a value is chosen, so a
			// cleared or disabled one is never reported.
			if ( settings.IsBlockDoorByTimeZone && settings.BlockDoorTimeZone != null )
			{
				lockData.Add( new LockData( ELockDataType.TimeZone, settings.BlockDoorTimeZone ) );
			}

			if ( settings.IsUnlockDoorByTimeZone && settings.UnlockDoorTimeZone != null )
			{
				lockData.Add( new LockData( ELockDataType.TimeZone, settings.UnlockDoorTimeZone ) );
			}

			if ( settings.IsFirstCardOpenDoorTimeZone && settings.FirstCardOpenDoorTimeZone != null )
			{
				lockData.Add( new LockData( ELockDataType.TimeZone, settings.FirstCardOpenDoorTimeZone ) );
			}

			return lockData;
		}

		public override string GetSettings()
		{
			return JsonConvert.SerializeObject( settings );
		}

		public override void SetSettings( string settingsStr )
		{
			// Handlers are detached while loading so that populating the settings does not raise a
			// settings-changed event for every property it sets.
			settings.PropertyChanged -= OnPropertyChanged;

			// PopulateObject overwrites only the properties present in the JSON, so any property
			// missing from it keeps its current value.
			JsonConvert.PopulateObject( settingsStr, settings );
			// Needed here because the handler is detached: it applies read-only state for the
			// loaded flags and clears schedules whose flags were loaded off.
			UpdateTimeZoneLookupEdits();
            // The object changed underneath the grid, so the grid must redraw to show the new
            // values.
            propertyGridControl1.Refresh();

			settings.PropertyChanged += OnPropertyChanged;
		}

		private void OnPropertyChanged( object sender, PropertyChangedEventArgs propertyChangedEventArgs )
		{
			// Clearing disabled schedules before notifying means listeners never read a schedule
			// whose flag is off.
			UpdateTimeZoneLookupEdits();
			FireSettingsChangedEvent();
		}

		private void propertyGridControl1_ValidatingEditor( object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e )
		{
			object value = propertyGridControl1.EditingValue;
			BaseRow focusedRow = propertyGridControl1.FocusedRow;

			var validationResult = new ValidationResult();

			// Only the four time rows are checked; for any other row the empty result clears an
			// earlier error on that row.
			if ( new[] { rowUnlockTime, rowUnlockTimeAdditional, rowAlarmDoorHasBeenLeftOpen, rowAlarmAfterDoorWasOpenedAdditional }.Contains( focusedRow ) )
			{
				// The regex mask has already limited typing; this check runs when the edit is
				// committed, and a non-string value reaches it as null.
				validationResult = ( value as string ).ValidateMelradexTimeInt();
			}

			e.SetRowError( validationResult );
		}

		private void propertyGridControl1_Validating( object sender, CancelEventArgs e )
		{
			// While the grid keeps focus and shows no errors, leaving it is allowed; otherwise
			// errors are rebuilt from scratch and focus stays until they are resolved.
			if ( propertyGridControl1.Focused && !propertyGridControl1.HasRowErrors )
				return;

			// Errors left from an earlier pass are removed first, so only the schedule checks
			// below decide whether focus may leave.
			propertyGridControl1.ClearRowErrors();

			timeZonesGetterDict.Keys.ForEach( SetTimeZoneRowError );

			// A cancelled Validating keeps focus in the grid, so the user must fill each required
			// schedule or uncheck its flag.
			e.Cancel = propertyGridControl1.HasRowErrors;
		}

		private void SetTimeZoneRowError( BaseRow row )
		{
			// Only a row whose enable flag is on must have a schedule; an unset lookup reads as
			// null here, so the row is flagged as empty.
			if ( timeZonesGetterDict[row]( settings ) && string.IsNullOrEmpty( propertyGridControl1.GetPropertyDescriptor( row ).GetValue( settings ) as string ) )
			{
				// Each editor row has one property set, so index 0 is where the error is shown.
				propertyGridControl1.SetRowError( row.GetRowProperties( 0 ), ResManager.ValueCantBeEmpty );
			}
		}

		/// <summary>
		/// Designer layout: common settings, then lock parameters with each enable flag placed just
		/// above its schedule row, then door monitoring; the grid's rows are listed in that order
		/// and NoSort keeps them there.
		/// </summary>
		private void InitializeComponent()
		{
			categoryCommonSettings = new CategoryRow();
			rowUnlockTime = new PGridEditorRow();
			repositoryItemMelradexTimeInt = new RepositoryItemTextEdit();
			rowUnlockTimeAdditional = new PGridEditorRow();
			rowDeactivateRelay = new PGridEditorRow();
			repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
			rowBlockDoorByTimeZone = new PGridEditorRow();
			repositoryTimeZone = new RepositoryItemLookUpEdit();
			rowUnlockDoorByTimeZone = new PGridEditorRow();
			rowUnlockByFirstCard = new PGridEditorRow();
			propertyGridControl1 = new PropertyGridControl();
			repositoryItemByte = new RepositoryItemTextEdit();
			categoryBlockProperties = new CategoryRow();
			rowIsBlockDoorByTimeZone = new PGridEditorRow();
			rowIsUnlockDoorByTimeZone = new PGridEditorRow();
			rowIsFirstCardOpenDoorTimeZone = new PGridEditorRow();
			categoryMonitoringDveri = new CategoryRow();
			rowAlarmDoorHasBeenLeftOpen = new PGridEditorRow();
			rowAlarmAfterDoorWasOpenedAdditional = new PGridEditorRow();
			( (ISupportInitialize)repositoryItemMelradexTimeInt ).BeginInit();
			( (ISupportInitialize)repositoryItemCheckEdit1 ).BeginInit();
			( (ISupportInitialize)repositoryTimeZone ).BeginInit();
			( (ISupportInitialize)propertyGridControl1 ).BeginInit();
			( (ISupportInitialize)repositoryItemByte ).BeginInit();
			SuspendLayout();
			//
			// categoryCommonSettings
			//
			categoryCommonSettings.ChildRows.AddRange( new BaseRow[] { rowUnlockTime, rowUnlockTimeAdditional, rowDeactivateRelay } );
			categoryCommonSettings.Height = 17;
			categoryCommonSettings.Name = "categoryCommonSettings";
			categoryCommonSettings.Properties.Caption = "Общие настройки";
			//
			// rowUnlockTime
			//
			rowUnlockTime.Height = 16;
			rowUnlockTime.IsChildRowsLoaded = true;
			rowUnlockTime.Name = "rowUnlockTime";
			rowUnlockTime.Properties.Caption = "Время разблокировки замка";
			rowUnlockTime.Properties.FieldName = "UnlockTime";
			rowUnlockTime.Properties.RowEdit = repositoryItemMelradexTimeInt;
			//
			// repositoryItemMelradexTimeInt
			//
			repositoryItemMelradexTimeInt.AutoHeight = false;
			repositoryItemMelradexTimeInt.Mask.EditMask = "(42949672[0-9]|4294967[01]\\d{1}|429496[0-6]\\d{2}|42949[0-5]\\d{3}|4294[0-8]\\d{4}|429[0-3]\\d{5}|42[0-8]\\d{6}|4[01]\\d{7}|[1-3]\\d{8}|[1-9]\\d{1,7}|\\d)";
			repositoryItemMelradexTimeInt.Mask.MaskType = MaskType.RegEx;
			repositoryItemMelradexTimeInt.Mask.UseMaskAsDisplayFormat = true;
			repositoryItemMelradexTimeInt.Name = "repositoryItemMelradexTimeInt";
			//
			// rowUnlockTimeAdditional
			//
			rowUnlockTimeAdditional.IsChildRowsLoaded = true;
			rowUnlockTimeAdditional.Name = "rowUnlockTimeAdditional";
			rowUnlockTimeAdditional.Properties.Caption = "Расширенное время разблокировки замка";
			rowUnlockTimeAdditional.Properties.FieldName = "UnlockTimeAdditional";
			rowUnlockTimeAdditional.Properties.RowEdit = repositoryItemMelradexTimeInt;
			//
			// rowDeactivateRelay
			//
			rowDeactivateRelay.IsChildRowsLoaded = true;
			rowDeactivateRelay.Name = "rowDeactivateRelay";
			rowDeactivateRelay.Properties.Caption = "Закрывать пункт доступа по восстановлению";
			rowDeactivateRelay.Properties.FieldName = "IsDeactivateRelayByClosedDoorSensor";
			rowDeactivateRelay.Properties.RowEdit = repositoryItemCheckEdit1;
			//
			// repositoryItemCheckEdit1
			//
			repositoryItemCheckEdit1.AutoHeight = false;
			repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			//
			// rowBlockDoorByTimeZone
			//
			rowBlockDoorByTimeZone.IsChildRowsLoaded = true;
			rowBlockDoorByTimeZone.Name = "rowBlockDoorByTimeZone";
			rowBlockDoorByTimeZone.Properties.Caption = "Временная зона блокировки";
			rowBlockDoorByTimeZone.Properties.FieldName = "BlockDoorTimeZone";
			rowBlockDoorByTimeZone.Properties.RowEdit = repositoryTimeZone;
			//
			// repositoryTimeZone
			//
			repositoryTimeZone.AutoHeight = false;
			repositoryTimeZone.Buttons.AddRange( new[] { new EditorButton( ButtonPredefines.Combo ) } );
			repositoryTimeZone.Columns.AddRange( new[] { new LookUpColumnInfo( "Name", "Name" ) } );
			repositoryTimeZone.DisplayMember = "Name";
			repositoryTimeZone.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;
			repositoryTimeZone.HideSelection = false;
			repositoryTimeZone.Name = "repositoryTimeZone";
			repositoryTimeZone.NullText = "";
			repositoryTimeZone.ShowHeader = false;
			repositoryTimeZone.ValueMember = "Oid";
			//
			// rowUnlockDoorByTimeZone
			//
			rowUnlockDoorByTimeZone.IsChildRowsLoaded = true;
			rowUnlockDoorByTimeZone.Name = "rowUnlockDoorByTimeZone";
			rowUnlockDoorByTimeZone.Properties.Caption = "Временная зона разблокировки";
			rowUnlockDoorByTimeZone.Properties.FieldName = "UnlockDoorTimeZone";
			rowUnlockDoorByTimeZone.Properties.RowEdit = repositoryTimeZone;
			//
			// rowUnlockByFirstCard
			//
			rowUnlockByFirstCard.IsChildRowsLoaded = true;
			rowUnlockByFirstCard.Name = "rowUnlockByFirstCard";
			rowUnlockByFirstCard.Properties.Caption = "Временная зона разблокировки по первой карте";
			rowUnlockByFirstCard.Properties.FieldName = "FirstCardOpenDoorTimeZone";
			rowUnlockByFirstCard.Properties.RowEdit = repositoryTimeZone;
			//
			// propertyGridControl1
			//
			propertyGridControl1.Appearance.DisabledRecordValue.Options.UseFont = true;
			propertyGridControl1.Appearance.ModifiedRecordValue.Options.UseFont = true;
			propertyGridControl1.Appearance.RecordValue.Options.UseFont = true;
			propertyGridControl1.Dock = DockStyle.Fill;
			propertyGridControl1.Location = new Point( 0, 0 );
			propertyGridControl1.Name = "propertyGridControl1";
			propertyGridControl1.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
			propertyGridControl1.RepositoryItems.AddRange( new RepositoryItem[] { repositoryTimeZone, repositoryItemCheckEdit1, repositoryItemMelradexTimeInt, repositoryItemByte } );
			propertyGridControl1.Rows.AddRange( new BaseRow[] { categoryCommonSettings, categoryBlockProperties, categoryMonitoringDveri } );
			propertyGridControl1.Size = new Size( 875, 323 );
			propertyGridControl1.TabIndex = 0;
			propertyGridControl1.ValidatingEditor += propertyGridControl1_ValidatingEditor;
			propertyGridControl1.Validating += propertyGridControl1_Validating;
			//
			// repositoryItemByte
			//
			repositoryItemByte.AutoHeight = false;
			repositoryItemByte.Mask.EditMask = "[0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5]";
			repositoryItemByte.Mask.MaskType = MaskType.RegEx;
			repositoryItemByte.Mask.ShowPlaceHolders = false;
			repositoryItemByte.Name = "repositoryItemByte";
			//
			// categoryBlockProperties
			//
			categoryBlockProperties.ChildRows.AddRange( new BaseRow[] { rowIsBlockDoorByTimeZone, rowBlockDoorByTimeZone, rowIsUnlockDoorByTimeZone, rowUnlockDoorByTimeZone, rowIsFirstCardOpenDoorTimeZone, rowUnlockByFirstCard } );
			categoryBlockProperties.Name = "categoryBlockProperties";
			categoryBlockProperties.Properties.Caption = "Параметры блокировки замка";
			//
			// rowIsBlockDoorByTimeZone
			//
			rowIsBlockDoorByTimeZone.Height = 17;
			rowIsBlockDoorByTimeZone.IsChildRowsLoaded = true;
			rowIsBlockDoorByTimeZone.Name = "rowIsBlockDoorByTimeZone";
			rowIsBlockDoorByTimeZone.Properties.Caption = "Блокировка двери по временной зоне";
			rowIsBlockDoorByTimeZone.Properties.FieldName = "IsBlockDoorByTimeZone";
			rowIsBlockDoorByTimeZone.Properties.RowEdit = repositoryItemCheckEdit1;
			//
			// rowIsUnlockDoorByTimeZone
			//
			rowIsUnlockDoorByTimeZone.IsChildRowsLoaded = true;
			rowIsUnlockDoorByTimeZone.Name = "rowIsUnlockDoorByTimeZone";
			rowIsUnlockDoorByTimeZone.Properties.Caption = "Разблокировка двери по временной зоне";
			rowIsUnlockDoorByTimeZone.Properties.FieldName = "IsUnlockDoorByTimeZone";
			rowIsUnlockDoorByTimeZone.Properties.RowEdit = repositoryItemCheckEdit1;
			//
			// rowIsFirstCardOpenDoorTimeZone
			//
			rowIsFirstCardOpenDoorTimeZone.IsChildRowsLoaded = true;
			rowIsFirstCardOpenDoorTimeZone.Name = "rowIsFirstCardOpenDoorTimeZone";
			rowIsFirstCardOpenDoorTimeZone.Properties.Caption = "Разблокировка по первой карте";
			rowIsFirstCardOpenDoorTimeZone.Properties.FieldName = "IsFirstCardOpenDoorTimeZone";
			rowIsFirstCardOpenDoorTimeZone.Properties.RowEdit = repositoryItemCheckEdit1;
			//
			// categoryMonitoringDveri
			//
			categoryMonitoringDveri.ChildRows.AddRange( new BaseRow[] { rowAlarmDoorHasBeenLeftOpen, rowAlarmAfterDoorWasOpenedAdditional } );
			categoryMonitoringDveri.Height = 17;
			categoryMonitoringDveri.Name = "categoryMonitoringDveri";
			categoryMonitoringDveri.Properties.Caption = "Мониторинг двери";
			//
			// rowAlarmDoorHasBeenLeftOpen
			//
			rowAlarmDoorHasBeenLeftOpen.IsChildRowsLoaded = true;
			rowAlarmDoorHasBeenLeftOpen.Name = "rowAlarmDoorHasBeenLeftOpen";
			rowAlarmDoorHasBeenLeftOpen.Properties.Caption = "Тревога дверь оставленна открытой";
			rowAlarmDoorHasBeenLeftOpen.Properties.FieldName = "AlarmAfterDoorWasOpened";
			rowAlarmDoorHasBeenLeftOpen.Properties.RowEdit = repositoryItemMelradexTimeInt;
			//
			// rowAlarmAfterDoorWasOpenedAdditional
			//
			rowAlarmAfterDoorWasOpenedAdditional.IsChildRowsLoaded = true;
			rowAlarmAfterDoorWasOpenedAdditional.Name = "rowAlarmAfterDoorWasOpenedAdditional";
			rowAlarmAfterDoorWasOpenedAdditional.Properties.Caption = "Расширенное время тревоги оставленной открытой";
			rowAlarmAfterDoorWasOpenedAdditional.Properties.FieldName = "AlarmAfterDoorWasOpenedAdditional";
			rowAlarmAfterDoorWasOpenedAdditional.Properties.RowEdit = repositoryItemMelradexTimeInt;
			//
			// MelradexAccessPointControl
			//
			AutoScaleDimensions = new SizeF( 6F, 13F );
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add( propertyGridControl1 );
			Name = "MelradexAccessPointControl";
			Size = new Size( 875, 323 );
			( (ISupportInitialize)repositoryItemMelradexTimeInt ).EndInit();
			( (ISupportInitialize)repositoryItemCheckEdit1 ).EndInit();
			( (ISupportInitialize)repositoryTimeZone ).EndInit();
			( (ISupportInitialize)propertyGridControl1 ).EndInit();
			( (ISupportInitialize)repositoryItemByte ).EndInit();
			ResumeLayout( false );
		}
	}
}
