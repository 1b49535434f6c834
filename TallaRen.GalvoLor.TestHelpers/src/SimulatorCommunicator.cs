using System.Linq;
using System.Threading;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.TestHelpers
{
    /// <summary>
    /// Entry point for tests; InitSimulatorCommunicator must run first, because every method uses
    /// the stored connector.
    /// </summary>
    public static class SimulatorCommunicator
    {
        private const byte EnterKeyCode = 0x0B;
        private const int BetweenDigitsPin = 50;

        private static DeviceSimulatorConnector _connector;

        /// <summary>
        /// Инициализировать соединение со смарт устройством симулятором. Используется порт 49408, таймауты выставлены 3 секунды.
        /// </summary>
        /// <param name="ip">Ip адрес устройства-симулятора</param>
        public static void InitSimulatorCommunicator(string ip)
        {
            // Only the address varies; port 49408 and the three-second timeouts are fixed for
            // every simulator.
            _connector = new DeviceSimulatorConnector(
                new ConnectionProperties(ip, 49408, 0, 3000, 3000, 3000, 1000, 2, 4));
        }

        /// <summary>
        /// Активировать или деактивировать выход на устройстве-симуляторе
        /// </summary>
        /// <param name="output">Выход</param>
        /// <param name="action">Действие</param>
        public static void ActionOutput(EDeviceSimulatorOutputs output, EActionOutput action)
        {
            // Any value other than Activate, including undefined enum values, sends a deactivate
            // request.
            if (action == EActionOutput.Activate)
                new ActivateRelayCommand((byte) output, _connector).Send();
            else
                new DeactivateRelayCommand((byte)output, _connector).Send();
        }

        /// <summary>
        /// Отослать данные wiegand на устройство-симулятор. Отсылаются по одному байту для Pin.
        /// После отправки пин и \n при Pin формате или полной отправки при ином формате идет задержка по 50 мс между попытками
        /// </summary>
        /// <param name="reader">Номер считывателя на устройстве-симуляторе</param>
        /// <param name="wiegandFormat">Формат ввода данных</param>
        /// <param name="data">Данные для отправки</param>
        public static void SendWiegandData(ushort reader, EWiegandFormat wiegandFormat, ulong data)
        {
            if (wiegandFormat == EWiegandFormat.Pin)
            {
                // Each decimal digit becomes its own byte value, then the enter key follows: PIN
                // 4021 sends 4, 0, 2, 1, 0x0B as five separate requests.
                data.ToString()
                    .Select(item => System.Convert.ToByte(item.ToString())).Concat(new[] {EnterKeyCode})
                    .Select(code => new WiegandByCardCommand(reader, wiegandFormat, code, _connector))
                    .ForEach(item =>
                    {
                        item.Send();
                        // Each key press, including the final enter, is followed by a 50 ms pause.
                        Thread.Sleep(BetweenDigitsPin);
                    });
            }
            else
                new WiegandByCardCommand(reader, wiegandFormat, data, _connector).Send();
        }

        /// <summary>
        /// Отослать код на устройство-симулятор
        /// </summary>
        /// <param name="reader">Номер считывателя на устройстве-симуляторе</param>
        /// <param name="codeLength">Длина кода</param>
        /// <param name="code">Код</param>
        public static void SendCode(ushort reader, ushort codeLength, ulong code)
        {
            new WiegandByCodeCommand(reader, codeLength, code, _connector).Send();
        }

        /// <summary>
        /// Сбросить состояние всех реле на устройство-симуляторе
        /// </summary>
        public static void ResetRelays()
        {
           new ResetRelaysCommand(_connector).Send();
        }
    }
}
