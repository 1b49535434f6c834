using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace TallaRen.GalvoLor
{
    using TallaRen.GalvoLor.Communication.Realtime.Interfaces;

    using Gurock.SmartInspect;

    using TallaRen.GalvoLor.Communication;
    using TallaRen.GalvoLor.Commands;
    using TallaRen.GalvoLor.Commands.AccessLevel;
    using TallaRen.GalvoLor.Commands.Account;
    using TallaRen.GalvoLor.Commands.ChangeStateCommands;
    using TallaRen.GalvoLor.Commands.Door;
    using TallaRen.GalvoLor.Commands.Events;
    using TallaRen.GalvoLor.Commands.Gate;
    using TallaRen.GalvoLor.Commands.Holidays;
    using TallaRen.GalvoLor.Commands.Input;
    using TallaRen.GalvoLor.Commands.ReaderRule;
    using TallaRen.GalvoLor.Commands.Settings;
    using TallaRen.GalvoLor.Commands.State;
    using TallaRen.GalvoLor.Commands.TimeInterval;
    using TallaRen.GalvoLor.Commands.TimeZone;
    using TallaRen.GalvoLor.Data;

    using TimeZone = TallaRen.GalvoLor.Data.TimeZone;

    using TallaRen.GalvoLor.Communication.Realtime;

    using TallaRen.GalvoLor.Commands.ReaderIndicators;

    /// <summary>
    /// This class is the interface of all methods of SDK
    /// </summary>
    public sealed class Sdk : IGalvoLor
    {
        #region Fields
        private const int WaitForEventsTimeout = 2000;
        private const int CheckNandTimeout = 10000;
        private const int RestartTimeot = 22000;

        /// <summary>
        /// Each Sdk owns one connector. All commands below share it and its properties, timeouts
        /// and cryptography state.
        /// </summary>
        private readonly TallaRen.GalvoLor.Communication.Connector tcp = new TallaRen.GalvoLor.Communication.Connector(new TallaRen.GalvoLor.Communication.ConnectionProperties());
        private readonly TallaRen.GalvoLor.Communication.RelevanceVersionAuditor versionAuditor;
        private Session logSession;

        private readonly TallaRen.GalvoLor.Communication.RealtimeConnectionProperties realtimeConnectionProperties;
        /// <summary>
        /// A single realtime manager is shared by every Sdk instance in the process. It is created
        /// lazily on first use.
        /// </summary>
        private static readonly Lazy<IListenerManager<TallaRen.GalvoLor.Communication.RealtimeConnectionProperties, TallaRen.GalvoLor.Data.Event>> RealtimeManager = new Lazy<IListenerManager<TallaRen.GalvoLor.Communication.RealtimeConnectionProperties, TallaRen.GalvoLor.Data.Event>>(() => new TallaRen.GalvoLor.Communication.Realtime.RealtimeManager());
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Sdk"/> class.
        /// </summary>
        public Sdk()
        {
            realtimeConnectionProperties = new TallaRen.GalvoLor.Communication.RealtimeConnectionProperties();
            // Cryptography is attached before the version auditor is created, so the auditor gets
            // a connector that already has it.
            tcp.Cryptography = new Common.Cryptography();
            versionAuditor = new TallaRen.GalvoLor.Communication.RelevanceVersionAuditor(tcp);
        }

        #region Methods

        /// <summary>
        /// Sets a value indicating whether enable or disable block and unlock door by time zone.
        /// </summary>
        /// <param name="isEnabled"> The new value. </param>
        /// <remarks>This is a special setting that allows blocking or unlocking of doors during the periods of time zones.</remarks>
        public void SetBlockUnblockDoorByTimeZone(bool isEnabled)
        {
            new BlockUnblockDoorSetter(isEnabled, tcp).Send();
        }

        /// <summary>
        /// Changes access mode of the specified door.
        /// </summary>
        /// <param name="doorNumber">The door unit number.</param>
        /// <param name="newMode">The new door command.</param>
        /// <param name="timeout">The timeout for auto-release. Can be 0-255.</param>
        public void ActionDoor(byte doorNumber, EDoorCommand newMode, int timeout = 0)
        {
            // Door numbers above 64 are rejected locally. 0 is not rejected here.
            if (doorNumber > Constants.MaxDoorsCount)
            {
                throw new ArgumentException();
            }

            new DoorStateChanger(doorNumber, newMode, timeout, tcp).Send();
        }

        /// <summary>
        /// Changes mode of the specified input-uint.
        /// </summary>
        /// <param name="inputNumber">The the input-uint number.</param>
        /// <param name="newMode">The new input mode.</param>
        public void ChangeInputState(byte inputNumber, EInputMode newMode)
        {
            // Input numbers above 12 are rejected before anything is sent.
            if (inputNumber > Constants.MaxInputsCount)
            {
                throw new ArgumentException();
            }

            new InputStateChanger(inputNumber, newMode, tcp).Send();
        }

        /// <summary>
        /// Activates or deactivates the specified relay.
        /// If the timeout parameter is set, relay command will be canceled after specified timeout.
        /// </summary>
        /// <param name="relayNumber"> The number of relay. Can be 1-64. </param>
        /// <param name="command"> The command to be performed on relay. </param>
        /// <param name="timeout"> The timeout for auto-release. Can be 0-6000 (60 sec).</param>
        public void ChangeRelayState(byte relayNumber, ERelayCommand command, int timeout = 0)
        {
            // Documented range is 1-64, but only values above 64 are rejected here. 0 passes
            // through to the device. The timeout is not range-checked.
            if (relayNumber > Constants.MaxRelaysCount)
            {
                throw new ArgumentException();
            }

            new RelayStateChanger(relayNumber, command, timeout, tcp).Send();
        }

        /// <summary>
        /// Adds the specified holidays to holidays area.
        /// </summary>
        /// <param name="holidays">The holidays for add.</param>
        public void AddHolidays(Holidays holidays)
        {
            // At most 32 holidays per add. A larger set throws before anything is sent.
            if (holidays.Count > Constants.MaxHolidaysCount)
            {
                throw new ArgumentException();
            }

            new Commands.Holidays.AddCommand(holidays, tcp).Send();
        }

        /// <summary>
        /// Removes all holidays from holidays area.
        /// </summary>
        public void ClearHolidays()
        {
            Clear(EGroupCommandType.Holidays);
        }

        /// <summary>
        /// Gets all currently set holidays.
        /// </summary>
        /// <returns>Currently set holidays.</returns>
        public Holidays ReadHolidays()
        {
            return new Commands.Holidays.ReadCommand(tcp).Get();
        }

        /// <summary>
        /// Adds the specified input-uint to input-uint area.
        /// </summary>
        /// <param name="input">The input-uint.</param>
        public void AddInput(Input input)
        {
            new Commands.Input.AddCommand(input, tcp).Send();
        }

        /// <summary>
        /// Removes all inputs from input area.
        /// </summary>
        public void ClearInputs()
        {
            Clear(EGroupCommandType.Inputs);
        }

        /// <summary>
        /// Reads the total count of the inputs.
        /// </summary>
        /// <returns>Count of inputs</returns>
        public int ReadInputCount()
        {
            return ReadAreaCount(EGroupCommandType.Inputs);
        }

        /// <summary>
        /// Removes specified input.
        /// </summary>
        /// <param name="number">The input unit number.</param>
        public void RemoveInput(byte number)
        {
            DeactivateRecord(EGroupCommandType.Inputs, number);
        }

        /// <summary>
        /// Reads the specified input-uint number.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>
        /// Reads input-uint info by number.
        /// </returns>
        public Input ReadInput(byte number)
        {
            return new Commands.Input.ReadCommand(number, tcp).Get();
        }

        /// <summary>
        /// Reads the device push control setting.
        /// Pus control allows to print out QR codes from Usb or Com port.
        /// </summary>
        /// <returns>
        /// The value of push control. True - enabled.
        /// </returns>
        public bool ReadPushControl()
        {
            return new PushControlReader(tcp).Get();
        }

        /// <summary>
        /// Sets push control on device. Pus control allows to print out QR codes from Usb or Com port.
        /// </summary>
        /// <param name="newValue">The value as true or false.</param>
        public void SetPushControl(bool newValue)
        {
            new PushControlSetter(newValue, tcp).Send();
        }

        /// <summary>
        /// Checks open/closed states of the doors.
        /// </summary>
        /// <returns> Returns list of Boolean. The index of Boolean will be equal to the number index of the door
        /// and the Boolean value will be equal to open:true/close:false.</returns>
        public List<bool> CheckOpenDoors()
        {
            return new StateChecker(EState.FlagDoorOpenClose, tcp).GetDoors();
        }

        /// <summary>
        /// Gets modes of the doors.
        /// </summary>
        /// <returns> Returns list of EDoorMode. The index of EDoorMode will be equal to the number index of the door.</returns>
        public List<EDoorMode> CheckModeDoors()
        {
            return new StateChecker(EState.FlagDoorMode, tcp).GetModeDoors();
        }

        /// <summary>
        /// Checks forced or not-forced state of the doors.
        /// </summary>
        /// <returns> Returns list of Boolean. The index of Boolean will be equal to the number index of the door
        /// and the Boolean value will be equal to force:true/not force:false.</returns>
        public List<bool> CheckForcedDoors()
        {
            return new StateChecker(EState.FlagDoorForced, tcp).GetDoors();
        }

        /// <summary>
        /// Checks left open states of the doors.
        /// </summary>
        /// <returns> Returns list of Boolean. The index of Boolean will be equal to the number index of the door
        /// and the Boolean value will be equal to left open:true/normal:false.</returns>
        public List<bool> CheckLeftOpenDoors()
        {
            return new StateChecker(EState.FlagDoorLeftOpen, tcp).GetDoors();
        }

        /// <summary>
        /// Checks access granted states of the doors.
        /// </summary>
        /// <returns> Returns list of Boolean. The index of Boolean will be equal to the number index of the door
        /// and the Boolean value will be equal to access granted:true/normal:false.</returns>
        public List<bool> CheckAccessGrantedDoors()
        {
            return new StateChecker(EState.FlagReaderAccessGranted, tcp).GetDoors();
        }

        /// <summary>
        /// Checks activated states of the relays.
        /// </summary>
        /// <returns> Returns list of Boolean. The index of Boolean will be equal to the number index of the relay
        /// and the Boolean value will be equal to activated:true/deactivated:false.</returns>
        public List<bool> CheckActivatedRelays()
        {
            return new StateChecker(EState.FlagRelayActivatedDeactivated, tcp).GetDoors();
        }
        
        /// <summary>
        /// Sends to device firmware for update.
        /// </summary>
        /// <param name="qfwFirmware">QFW firmware file bytes</param>
        public void UpdateFirmware(byte[] qfwFirmware)
        {
            // Firmware transfer and flashing take longer than normal commands, so all three socket
            // timeouts are tripled for the duration. Example: a 5000 ms receive timeout becomes
            // 15000 ms.
            var timeout = tcp.Properties.ReceiveTimeout;
            tcp.Properties.ReceiveTimeout = 3 * timeout;

            var connectTimeout = tcp.Properties.ConnectTimeout;
            tcp.Properties.ConnectTimeout = 3 * connectTimeout;

            var sendTimeout = tcp.Properties.SendTimeout;
            tcp.Properties.SendTimeout = 3 * sendTimeout;

            // The finally block always restarts the device, even when the update throws. The
            // tripled timeouts stay in effect through the restart and the descriptor read, and the
            // originals are restored only at the end.
            try
            {
                new FirmwareUpdater(qfwFirmware, tcp).Run();
            }
            finally
            {
                Restart();
                // With the relevance check enabled, the descriptor is read right after the
                // restart, so the device is queried again once the new firmware is running.
                if (this.ShouldCheckRelevanceVersion)
                {
                    this.GetDescriptor();
                }

                // Timeouts are restored in the reverse order they were raised. If Restart or
                // GetDescriptor throws, this restore is skipped and the tripled values stay on the
                // connector.
                tcp.Properties.SendTimeout = sendTimeout;
                tcp.Properties.ConnectTimeout = connectTimeout;
                tcp.Properties.ReceiveTimeout = timeout;
            }
        }

        /// <summary>
        /// Request the event.
        /// </summary>
        /// <param name="number">The number of the event.</param>
        /// <returns> The Event entity. </returns>
        public Event ReadEvent(long number)
        {
            // -1 is a sentinel for "read the last event". Any other value is cast to int, so
            // numbers above int.MaxValue wrap.
            return number != -1 ? new ReadEventsCommand((int)number, tcp).Get() : new ReadLastEventCommand(tcp).Get();
        }

        /// <summary>
        /// Request the event.
        /// </summary>
        /// <param name="number">The number of the event.</param>
        /// <returns> The Event entity. </returns>
        public Event ReadEvent(int number)
        {
            // -1 selects the last event instead of a numbered one.
            return number != -1 ? new ReadEventsCommand(number, tcp).Get() : new ReadLastEventCommand(tcp).Get();
        }

        /// <summary>
        /// Clears all events
        /// </summary>
        public void ClearEvents()
        {
            new Command(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.ClearLog, tcp).Send();
        }

        /// <summary>
        /// Sets the new ip address for device.
        /// </summary>
        /// <param name="ip">The ip address.</param>
        public void SetIPAddress(System.Net.IPAddress ip)
        {
            // The new address takes effect only after the restart. Later commands on this instance
            // still go to the connection properties in use before, unless the caller changes them.
            new IPAddressSetter(ip, ECommandAction.SetIp, tcp).Send();
            Restart();
        }

        /// <summary>
        /// Set new server ip address for device.
        /// </summary>
        /// <param name="ip">The ip address.</param>
        public void SetServerIPAddress(System.Net.IPAddress ip)
        {
            new IPAddressSetter(ip, ECommandAction.SetServerIp, tcp).Send();
            Restart();
        }

        /// <summary>
        /// Sets new cryptographic key for communication with device.
        /// </summary>
        /// <param name="cryptographicType"> The type of the cryptographic. </param>
        /// <param name="key"> The generated key bytes array. </param>
        /// <returns> Returns cryptographic key. </returns>
        public byte[] SetCryptographicKey(ECryptographicType cryptographicType, byte[] key = null)
        {
            // A new key of the given type is always generated first. A caller-supplied key then
            // overwrites it, so with a non-null key the generated one is discarded.
            tcp.Cryptography.GenerateKey(cryptographicType);

            if (key != null)
            {
                tcp.Cryptography.Key = key;
            }

            // The caller gets the key now held by the connector: the supplied key if one was
            // given, otherwise the generated one.
            return tcp.Cryptography.Key;
        }

        /// <summary>
        /// Sends the cryptographic key to device, set key on server and prepares to communication encryption.
        /// </summary>
        public void SendCryptographicKey()
        {
            // Sending or enabling encryption without a key is refused before any traffic is sent.
            if (tcp.Cryptography.Key == null)
            {
                throw new GalvoLorException(EErrors.NoSetCryptographicKey);
            }

            new CryptographicKeySetter(tcp).Send();
        }

        /// <summary>
        /// Sends the cryptographic state to device and turns on/off encryption.
        /// </summary>
        /// <param name="cryptographicState"> The state of the cryptographic. </param>
        public void ChangeCryptographyState(ECryptographicState cryptographicState)
        {
            if (tcp.Cryptography.Key == null)
            {
                throw new GalvoLorException(EErrors.NoSetCryptographicKey);
            }

            // A GalvoLorException from the state change is swallowed. The finally block then sets
            // the local encryption flag to match the requested state, whether or not the device
            // confirmed it.
            try
            {
                new CryptographyStateChanger(cryptographicState, tcp).Send();
            }
            catch (GalvoLorException)
            {
            }
            finally
            {
                // From here on, the connector encrypts (or stops encrypting) traffic based only on
                // the requested state. If the device did not switch, client and device disagree
                // until the state is set again.
                tcp.ShouldCryptography = cryptographicState == ECryptographicState.TurnOn;
            }

        }

        /// <summary>
        /// Sets a value indicating whether enable or disable checking of relevance FTP-SDK version 
        /// before firmware processes [upgrade or downgrade].
        /// </summary>
        public bool ShouldCheckRelevanceVersion
        {
            get
            {
                return this.versionAuditor.ShouldCheckRelevanceVersion;
            }

            set
            {
                this.versionAuditor.ShouldCheckRelevanceVersion = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is relevance version.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is relevance version; otherwise, <c>false</c>.
        /// </value>
        public bool IsRelevanceVersion
        {
            get
            {
                return this.versionAuditor.IsRelevanceVersion;
            }
        }

        /// <summary>
        /// Gets or sets the log session.
        /// </summary>
        /// <value>
        /// The log session.
        /// </value>
        public Session LogSession
        {
            get
            {
                return logSession;
            }

            set
            {
                logSession = value;
                ((TallaRen.GalvoLor.Communication.Realtime.RealtimeManager)RealtimeManager.Value).LogSession = logSession;
            }
        }

        /// <summary>
        /// Gets the connection properties.
        /// </summary>
        /// <value>
        /// The connection properties.
        /// </value>
        public ConnectionProperties ConnectionProperties
        {
            get
            {
                return this.tcp.Properties;
            }
            set
            {
                this.tcp.Properties = value;
            }
        }

        /// <summary>
        /// Gets the realtime connection properties
        /// </summary>
        public RealtimeConnectionProperties RealtimeConnectionProperties { get { return this.realtimeConnectionProperties; } }

        /// <summary>
        /// Clears the specified area.
        /// </summary>
        /// <param name="area">The area.</param>
        private void Clear(EGroupCommandType area)
        {
            // Clear, count and deactivate all share one service command form and differ only by
            // area and action.
            new Command(ECommandType.ServiceCommand, area, ECommandAction.ClearArea, tcp).Send();
        }

        /// <summary>
        /// Reads the count specified area.
        /// </summary>
        /// <param name="area">The area type.</param>
        /// <returns>
        /// Returns the count of elements in specified area
        /// </returns>
        private int ReadAreaCount(EGroupCommandType area)
        {
            var receivedData = new Command(ECommandType.ServiceCommand, area, ECommandAction.GetCount, tcp).Send();
            // The count comes back as the first int in the reply payload.
            return new MessageReader(receivedData).ReadInt();
        }

        /// <summary>
        /// Deactivates a record in specified area.
        /// </summary>
        /// <param name="area">The area.</param>
        /// <param name="number">The record number.</param>
        private void DeactivateRecord(EGroupCommandType area, int number)
        {
            new RecordManipulator(area, number, tcp, ECommandAction.DeactivateRecord).Send();
        }
        #endregion

        #region Access Level

        /// <summary>
        /// Adds the specified access level.
        /// </summary>
        /// <param name="accessLevel">The access level.</param>
        public void AddAccessLevel(AccessLevel accessLevel)
        {
            // An access level can hold at most 64 zone/access-mode entries. The exception message
            // carries the actual count.
            if (accessLevel.ZoneAndAccessModes.Count > 64)
            {
                throw new ArgumentException(accessLevel.ZoneAndAccessModes.Count.ToString());
            }

            new Commands.AccessLevel.AddCommand(accessLevel, tcp).Send();
        }

        /// <summary>
        /// Removes all access levels.
        /// </summary>
        public void ClearAccessLevels()
        {
            Clear(EGroupCommandType.AccessLevels);
        }

        /// <summary>
        /// Reads the total count of the access levels.
        /// </summary>
        /// <returns> Returns the total count of the access levels </returns>
        public int ReadAccessLevelCount()
        {
            return ReadAreaCount(EGroupCommandType.AccessLevels);
        }

        /// <summary>
        /// Removes access level by number.
        /// </summary>
        /// <param name="number">The number of access level for remove.</param>
        public void RemoveAccessLevel(int number)
        {
            DeactivateRecord(EGroupCommandType.AccessLevels, number);
        }

        /// <summary>
        /// Returns access level specified by number.
        /// </summary>
        /// <param name="number">The access level number.</param>
        /// <returns>Access level</returns>
        public AccessLevel ReadAccessLevel(int number)
        {
            return new Commands.AccessLevel.ReadCommand(number, tcp).Get();
        }
        #endregion

        #region Account

        /// <summary>
        /// Adds account unit.
        /// </summary>
        /// <param name="account">The account unit for add.</param>
        public void AddAccount(Account account)
        {
            new Commands.Account.AddCommand(account, tcp).Send();
        }

        /// <summary>
        /// Clears all accounts.
        /// </summary>
        public void ClearAccounts()
        {
            Clear(EGroupCommandType.Accounts);
        }

        /// <summary>
        /// Reads the total count of the accounts.
        /// </summary>
        /// <returns> returns the total count of the accounts. </returns>
        public int ReadAccountCount()
        {
            return ReadAreaCount(EGroupCommandType.Accounts);
        }

        /// <summary>
        /// Removes account by number.
        /// </summary>
        /// <param name="number">The account number.</param>
        public void RemoveAccount(int number)
        {
            DeactivateRecord(EGroupCommandType.Accounts, number);
        }

        /// <summary>
        /// Gets an account by number.
        /// </summary>
        /// <param name="number">The account number.</param>
        /// <returns> Account object. </returns>
        public Account ReadAccount(int number)
        {
            return new ReadByNumberCommand(number, ECommandAction.Read, tcp).Get();
        }

        /// <summary>
        /// Gets an account by card.
        /// </summary>
        /// <param name="card">The card.</param>
        /// <returns> Account object. </returns>
        public Account ReadAccountByCard(ulong card)
        {
            return new ReadByCardCommand(card, ECommandAction.GetRecordByCard, tcp).Get();
        }

        #endregion

        #region Door

        /// <summary>
        /// Adds the specified door.
        /// </summary>
        /// <param name="door">The door.</param>
        public void AddDoor(Door door)
        {
            // A door can reference at most 8 reader rules.
            if (door.ReaderRules.Count > Door.MaxRulesCount)
            {
                throw new ArgumentException();
            }

            new Commands.Door.AddCommand(door, tcp).Send();
        }

        /// <summary>
        /// Removes all doors from door area.
        /// </summary>
        public void ClearDoors()
        {
            Clear(EGroupCommandType.Doors);
        }

        /// <summary>
        /// Reads the total count of the doors.
        /// </summary>
        /// <returns>
        /// The total count of the doors
        /// </returns>
        public int ReadDoorCount()
        {
            return ReadAreaCount(EGroupCommandType.Doors);
        }

        /// <summary>
        /// Removes the specified door.
        /// </summary>
        /// <param name="number">The door number.</param>
        public void RemoveDoor(byte number)
        {
            DeactivateRecord(EGroupCommandType.Doors, number);

        }

        /// <summary>
        /// Gets the door.
        /// </summary>
        /// <param name="number">The door number.</param>
        /// <returns> Returns the door. </returns>
        public Door ReadDoor(byte number)
        {
            return new Commands.Door.ReadCommand(number, tcp).Get();
        }

        #endregion

        #region Gate

        /// <summary>
        /// Adds the specified gate.
        /// </summary>
        /// <param name="gate">The gate.</param>
        public void AddGate(Gate gate)
        {
            // A gate can group at most 64 doors.
            if (gate.Doors.Count > Constants.MaxDoorsCount)
            {
                throw new ArgumentException();
            }

            new Commands.Gate.AddCommand(gate, tcp).Send();
        }

        /// <summary>
        /// Clears all gates from gate area.
        /// </summary>
        public void ClearGates()
        {
            Clear(EGroupCommandType.Gates);
        }

        /// <summary>
        /// Reads the total count of the gates.
        /// </summary>
        /// <returns> The total count of the gates. </returns>
        public int ReadGateCount()
        {
            return ReadAreaCount(EGroupCommandType.Gates);
        }

        /// <summary>
        /// Removes gate from gates area.
        /// </summary>
        /// <param name="number">The gate unit number.</param>
        public void RemoveGate(byte number)
        {
            DeactivateRecord(EGroupCommandType.Gates, number);
        }

        /// <summary>
        /// Gets the gate.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>
        /// Gate unit
        /// </returns>
        public Gate ReadGate(byte number)
        {
            return new Commands.Gate.ReadCommand(number, tcp).Get();
        }

        #endregion

        #region Reader Rule

        /// <summary>
        /// Adds the specified reader rule.
        /// </summary>
        /// <param name="readerRule">The reader rule.</param>
        public void AddReaderRule(ReaderRule readerRule)
        {
            // A reader rule can hold at most 8 groups.
            if (readerRule.Groups.Count > Constants.MaxReaderGroupsCount)
            {
                throw new ArgumentException();
            }

            new Commands.ReaderRule.AddCommand(readerRule, tcp).Send();
        }

        /// <summary>
        /// Clears all reader rules from reader rule area.
        /// </summary>
        public void ClearReaderRules()
        {  
            Clear(EGroupCommandType.ReaderRule);
        }

        /// <summary>
        /// Removes reader rule from reader rule area.
        /// </summary>
        /// <param name="number">The reader rule number.</param>
        public void RemoveReaderRule(ushort number)
        {
            DeactivateRecord(EGroupCommandType.ReaderRule, number);
        }

        /// <summary>
        /// Reads the total count of the reader rules.
        /// </summary>
        /// <returns>Reader rule count</returns>
        public int ReadReaderRulesCount()
        {
            return ReadAreaCount(EGroupCommandType.ReaderRule);
        }

        /// <summary>
        /// Gets the reader rule on the specified number.
        /// </summary>
        /// <param name="number">The number of the reader rule.</param>
        /// <returns> Returns reader rule.</returns>
        public ReaderRule ReadReaderRule(ushort number)
        {
            return new Commands.ReaderRule.ReadCommand(number, tcp).Get();
        }
        #endregion

        #region Services

        /// <summary>
        /// Sends to device restart command. After this command device reboot the process.
        /// </summary>
        public void Restart()
        {
            new Command(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.Restart, tcp).Send();
            // Blocks the calling thread for a fixed 22 s after sending the restart. This applies
            // to every caller: firmware update, IP changes and descriptor changes.
            Thread.Sleep(RestartTimeot);
        }

        /// <summary>
        /// Checks nand. This task continues about 30-40 sec.
        /// </summary>
        /// <returns> The result of the check. A true - error not found. </returns>
        public bool CheckNand()
        {
            new Command(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.StartCheckNand, tcp).Send();
            
            bool? result = null;
            
            // Polls until NandChecker reports a result. Each poll, including the one that returns
            // the result, is followed by a 10 s sleep. There is no upper bound, so this loops for
            // as long as the device returns no value.
            while (!result.HasValue)
            {
                result = new NandChecker(tcp).Get();
                Thread.Sleep(CheckNandTimeout);
            }

            return result.Value;
        }
        
        /// <summary>
        /// Clears all settings.
        /// </summary>
        public void ClearAll()
        {
            // Areas are cleared one command at a time. If any clear throws, the later areas and
            // the event log are left untouched.
            ClearAccessLevels();
            ClearAccounts();
            ClearDoors();
            ClearGates();
            ClearTimeIntervals();
            ClearTimeZones();
            ClearReaderRules();
            ClearInputs();
            ClearHolidays();
            ClearAllReaderIndicators();
            // Fixed 6 s pause after clearing all configuration areas, before the event log is
            // cleared.
            Thread.Sleep(6000);
            ClearEvents();
        }

        /// <summary>
        /// Sets the time on device in format "yyyy-MM-dd HH:mm:ss". The time not is set on the server!
        /// </summary>
        /// <param name="time">The time for device.</param>
        public void SetTime(DateTime time)
        {
            // Millisecond is always in 0..999, so this branch always runs. It waits until the next
            // whole second and advances the time by one second, so the device clock starts on a
            // second boundary. Example: 12:00:00.250 sleeps 749 ms and sends 12:00:01.
            if (time.Millisecond <= 999)
            {
                Thread.Sleep(999 - time.Millisecond);
                time = time.AddSeconds(1);
            }

            new DateTimeSetter(time, tcp).Send();
        }

        /// <summary>
        /// Gets the time.
        /// </summary>
        /// <returns> Device time. </returns>
        public DateTime GetTime()
        {
            var data = new Command(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.Read, tcp).Send();
            return new MessageReader(data).ReadDateTime();
        }


        /// <summary>
        /// Reads all properties of current device
        /// </summary>
        /// <returns> Returns a descriptor entity with all properties of device. </returns>
        public Descriptor GetDescriptor()
        {
            return new Commands.Settings.DescriptorReader(tcp).Get();
        }
        
        /// <summary>
        /// Sets the descriptor on device.
        /// </summary>
        /// <remarks>Network properties are changed by restart.</remarks>
        /// <param name="descriptor">The descriptor.</param>
        public void SetDescriptor(Descriptor descriptor)
        {
            // Network properties in the descriptor take effect only after this restart.
            new DescriptorSetter(descriptor, tcp).Send();
            Restart();
        }

        /// <summary>
        /// Reads the last number of the event.
        /// </summary>
        /// <returns> The last number of the event on device. </returns>
        public long ReadLastEventNumber()
        {
            var data = new Command(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.ReadLastId, tcp).Send();
            // The device sends the last id as an unsigned 32-bit value. It is widened to long so
            // ids above int.MaxValue stay positive.
            return new MessageReader(data).ReadUint();
        }

        /// <summary>
        /// Reads the count of the events.
        /// </summary>
        /// <returns> The count of the events. </returns>
        public int ReadEventCount()
        {
            var data = new Command(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.ReadEventCount, tcp).Send();
            return new MessageReader(data).ReadInt();
        }

        #endregion

        #region Time Interval

        /// <summary>
        /// Adds the time interval in device memory.
        /// </summary>
        /// <param name="timeInterval">The time interval.</param>
        public void AddTimeInterval(TimeInterval timeInterval)
        {
            new Commands.TimeInterval.AddCommand(timeInterval, tcp).Send();
        }

        /// <summary>
        /// Clears all time intervals from time interval area.
        /// </summary>
        public void ClearTimeIntervals()
        {
            Clear(EGroupCommandType.TimeIntervals);
        }

        /// <summary>
        /// Reads the total count of the time intervals.
        /// </summary>
        /// <returns>The total count of the time intervals.</returns>
        public int ReadTimeIntervalCount()
        {
            return ReadAreaCount(EGroupCommandType.TimeIntervals);
        }

        /// <summary>
        /// Removes the time interval.
        /// </summary>
        /// <param name="number">The time interval number.</param>
        public void RemoveTimeInterval(ushort number)
        {
            DeactivateRecord(EGroupCommandType.TimeIntervals, number);
        }

        /// <summary>
        /// Reads the time interval by specified number.
        /// </summary>
        /// <param name="number">The number of the time interval.</param>
        /// <returns>The time interval</returns>
        public TimeInterval ReadTimeInterval(ushort number)
        {
            return new Commands.TimeInterval.ReadCommand(number, tcp).Get();
        }

        #endregion

        #region Time Zone

        /// <summary>
        /// Adds the specified timezone in memory.
        /// </summary>
        /// <param name="timeZone">The time zone.</param>
        public void AddTimeZone(TimeZone timeZone)
        {
            // Each of the eight day lists, holidays included, is checked before sending, so an
            // oversized list sends nothing.
            CheckIntervalsCount(timeZone.MondayIntervals);
            CheckIntervalsCount(timeZone.TuesdayIntervals);
            CheckIntervalsCount(timeZone.WednesdayIntervals);
            CheckIntervalsCount(timeZone.ThursdayIntervals);
            CheckIntervalsCount(timeZone.FridayIntervals);
            CheckIntervalsCount(timeZone.SaturdayIntervals);
            CheckIntervalsCount(timeZone.SundayIntervals);
            CheckIntervalsCount(timeZone.HolidayIntervals);

            new Commands.TimeZone.AddCommand(timeZone, tcp).Send();
        }

        /// <summary>
        /// Each day of a time zone can hold at most 5 interval numbers. Empty lists are allowed.
        /// </summary>
        private static void CheckIntervalsCount(List<ushort> intervals)
        {
            if (intervals.Count > Constants.MaxIntervalsPerDayCount)
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Removes all time zones from time zone area.
        /// </summary>
        public void ClearTimeZones()
        {
            Clear(EGroupCommandType.TimeZones);
        }

        /// <summary>
        /// Reads the total count of the time zones.
        /// </summary>
        /// <returns> The total count of the time zones. </returns>
        public int ReadTimeZoneCount()
        {
            return ReadAreaCount(EGroupCommandType.TimeZones);
        }

        /// <summary>
        /// Removes the specified time zone.
        /// </summary>
        /// <param name="number">The number of the time zone.</param>
        public void RemoveTimeZone(byte number)
        {
            DeactivateRecord(EGroupCommandType.TimeZones, number);
        }

        /// <summary>
        /// Gets the time zone by number.
        /// </summary>
        /// <param name="number">The number of the time zone.</param>
        /// <returns> Time zone </returns>
        public TimeZone ReadTimeZone(byte number)
        {
            return new Commands.TimeZone.ReadCommand(number, tcp).Get();
        }
        #endregion

        #region Realtime methods and properties

        /// <summary>
        /// Gets the realtime connection event observer.
        /// </summary>
        /// <value>
        /// The realtime observer.
        /// </value>
        public IObservable<Event> RealtimeEventsObserver
        {
            get
            {
                // Both server IP and a non-zero port must be set before subscribing. Otherwise an
                // ArgumentException naming the missing property is thrown.
                if (this.RealtimeConnectionProperties.ServerIp == null)
                {
                    throw new ArgumentException("ServerIP");
                }

                if (this.RealtimeConnectionProperties.ServerPort == 0)
                {
                    throw new ArgumentException("ServerPort");
                }

                // The observer comes from the shared manager and is keyed by these realtime
                // properties, not by the command connection.
                return RealtimeManager.Value.GetRealtimeObserver(this.RealtimeConnectionProperties);
            }
        }

        /// <summary>
        /// Stores the reader indicator.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="targetEvent">The event target.</param>
        public void StoreReaderIndicator(ReaderIndicatorConfig config, Event.EEventType targetEvent)
        {
            new Commands.ReaderIndicators.StoreCommand(config, targetEvent, tcp).Send();
        }

        /// <summary>
        /// Loads the reader indicator.
        /// </summary>
        /// <param name="targetEvent">The target event</param>
        /// <returns> The reader indicator. </returns>
        public ReaderIndicatorConfig LoadReaderIndicator(Event.EEventType targetEvent)
        {
            return new LoadCommand(targetEvent, tcp).Get();
        }

        /// <summary>
        /// Clears all reader indicators.
        /// </summary>
        public void ClearAllReaderIndicators()
        {
            new ClearAllCommand(tcp).Send();
        }

        /// <summary>
        /// Gets the reader indicators count.
        /// </summary>
        /// <returns> The reader indicators count. </returns>
        public int ReaderIndicatorsCount()
        {
            return ReadAreaCount(EGroupCommandType.ReaderIndicators);
        }

        /// <summary>
        /// Clears the specified reader indicator.
        /// </summary>
        /// <param name="targetEvent">The target event</param>
        public void ClearReaderIndicator(Event.EEventType targetEvent)
        {
            // Reader indicators are stored per event type. The enum value, truncated to a byte, is
            // used as the record number.
            this.DeactivateRecord(EGroupCommandType.ReaderIndicators, (byte)targetEvent);
        }

        #endregion
    }
}
