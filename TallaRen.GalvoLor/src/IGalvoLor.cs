using System;
using System.Net;
using TallaRen.GalvoLor.Data;
using Gurock.SmartInspect;

namespace TallaRen.GalvoLor
{
	/// <summary>
	/// The public operations of the SDK for a single controller.
	/// </summary>
	public interface IGalvoLor
	{
		/// <summary>
		/// Включает и выключает проверку на соответствие версий прошивки контроллера и SDK,
		/// а также хардварной версии контроллера и SDK
		/// </summary>
		bool ShouldCheckRelevanceVersion { get; set; }

		/// <summary>
		/// Получает значение, которое показывает, соответствуют ли версии прошивки и SDK, хардварная версия и SDK.
		/// Требует соединение с контроллером
		/// </summary>
		/// <value><c>true</c> if relevance version; otherwise, <c>false</c>.</value>
		bool IsRelevanceVersion { get; }

		/// <summary>
		/// Сессия для записи логов работы SDK
		/// </summary>
		Session LogSession { get; set; }

		//возможность  получить доступ к тому, как устроен connector
		//и можно поставить нужную политику
		/// <summary>
		/// The connection agent. Contains fields for defining connection parameters.
		/// </summary>
		Communication.ConnectionProperties ConnectionProperties { get; set; }

		/// <summary>
		/// Properties of specific connection.
		/// </summary>
		Communication.RealtimeConnectionProperties RealtimeConnectionProperties { get; }

		/// <summary>
		/// Wrapper of events from Melradex device.
		/// </summary>
		IObservable<Event> RealtimeEventsObserver { get; }

		/// <summary>
		/// Устанавливает режим блокировки/разблокировки двери используя таймзону
		/// </summary>
		/// <param name="isEnabled">isEnabled</param>
		void SetBlockUnblockDoorByTimeZone(bool isEnabled);

		/// <summary>
		/// Выполняет команду выполнить какое то действие(разблокировку, блокировку двери) на программируемом контроллере
		/// </summary>
		/// <param name="newMode">Тип устанавливаемого режима</param>
		/// <param name="doorNumber">Номер двери</param>
		/// <param name="timeout">Время задержки в секундах</param>
		void ActionDoor(byte doorNumber, EDoorCommand newMode, int timeout = 0);

		/// <summary>
		/// Изменяет состояние входа на программируемом контроллере на тревожное/нейтральное
		/// </summary>
		/// <param name="inputNumber">Порядковый номер конфигурации входа на программируемом контроллере (число от 0  до 11)</param>
		/// <param name="newMode">Тип устанавливаемого состояния</param>
		void ChangeInputState(byte inputNumber, EInputMode newMode);

		/// <summary>
		/// Изменяет состояние реле на программируемом контроллере
		/// </summary>
		/// <param name="relayNumber">Порядковый номер конфигурации реле на программируемом контроллере (число от 0  до 7)</param>
		/// <param name="command">Тип устанавливаемого состояния</param>
		/// <param name="timeout">Время задержки в секундах для типа команды - Активация на время</param>
		void ChangeRelayState(byte relayNumber, ERelayCommand command, int timeout = 0);

		/// <summary>
		/// Устанавливает конфигурацию праздников на программируемом контроллере
		/// </summary>
		/// <param name="holidays">Конфигурация праздников, которую необходимо загрузить на программируемый контроллер</param>
		void AddHolidays(Data.Holidays holidays);

		/// <summary>
		/// Очищает конфигурацию праздников на программируемом контроллере
		/// </summary>
		void ClearHolidays();

		/// <summary>
		/// Считывает конфигурацию праздников с программируемого контроллера
		/// </summary>
		Data.Holidays ReadHolidays();

		/// <summary>
		/// Устанавливает конфигурацию входов на программируемый контроллер
		/// </summary>
		/// <param name="input">Конфигурация входов, которую необходимо загрузить на программируемый контроллер</param>
		void AddInput(Input input);

		/// <summary>
		/// Очищает конфигурацию входов на программируемом контроллере
		/// </summary>
		void ClearInputs();

		/// <summary>
		/// Возвращает количество конфигураций входов на программируемом контроллере
		/// </summary>
		int ReadInputCount();

		/// <summary>
		/// Удаляет конфигурации входов на программируемом контроллере
		/// </summary>
		void RemoveInput(byte number);

		/// <summary>
		/// Возвращает конфигурацию входа на программируемом контроллере с номером number
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации входа</param>
		Input ReadInput(byte number);

		/// <summary>
		/// Возвращает текущее состояние отсылки событий
		/// </summary>
		bool ReadPushControl();

		/// <summary>
		/// Устанавливает состояние отсылки событий false/true
		/// </summary>
		void SetPushControl(bool newValue);

		/// <summary>
		/// Возвращает список с количеством программируемых контроллеров с информацией открыты ли двери(true)
		/// или закрыты(false).
		/// Возвращает список с количеством программируемых контроллеров со значениями null - если программируемый
		/// контроллер выключен
		/// </summary>
		System.Collections.Generic.List<bool> CheckOpenDoors();

		/// <summary>
		/// Возвращает список с количеством программируемых контроллеров с информацией о режимах дверей:
		/// EDoorMode.Blocked, EDoorMode.Unblocked, EDoorMode.BlockedByTimezone, EDoorMode.UnblockedByTimezone
		/// Возвращает список с количеством программируемых контроллеров со значениями null - если программируемый
		/// контроллер выключен
		/// </summary>
		System.Collections.Generic.List<EDoorMode> CheckModeDoors();

		/// <summary>
		/// Возвращает список с количеством программируемых контроллеров с информацией о статусах дверей:
		/// true - если обнаружена попытка взлома двери
		/// false - если не обнаружена попытка взлома двери
		/// Требуются датчики открытия/закрытия на двери и вход ForceDoor
		/// </summary>
		System.Collections.Generic.List<bool> CheckForcedDoors();

		/// <summary>
		/// Возвращает список с количеством программируемых контроллеров с информацией о продолжительности нахождения
		/// двери в открытом состоянии:
		/// true - если закрыта с нарушением
		/// false - если закрыта в штатном режиме.
		/// </summary>
		System.Collections.Generic.List<bool> CheckLeftOpenDoors();

		/// <summary>
		/// Возвращает список с количеством программируемых контроллеров с информацией о том были ли дверь открыта
		/// авторизованным пользователем:
		/// true - если да
		/// false - если нет
		/// </summary>
		System.Collections.Generic.List<bool> CheckAccessGrantedDoors();

		/// <summary>
		/// Возвращает список с количеством программируемых контроллеров с информацией о состоянии реле:
		/// true - если активировано
		/// false - не активировано
		/// </summary>
		System.Collections.Generic.List<bool> CheckActivatedRelays();

		/// <summary>
		/// Устанавливает конфигурацию уровня на программируемый контроллер
		/// </summary>
		/// <param name="accessLevel">Конфигурация уровня, которую необходимо загрузить на программируемый контроллер</param>
		void AddAccessLevel(AccessLevel accessLevel);

		/// <summary>
		/// Очищает конфигурацию уровней доступа на программируемом контроллере
		/// </summary>
		void ClearAccessLevels();

		/// <summary>
		/// Возвращает количество конфигураций уровней доступа на программируемом контроллере
		/// </summary>
		int ReadAccessLevelCount();

		/// <summary>
		/// Удаляет конфигурацию уровня доступа с программируемого контроллера
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации уровня доступа</param>
		void RemoveAccessLevel(int number);

		/// <summary>
		/// Возвращает конфигурацию уровня на программируемом контроллере с номером number
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации уровня доступа</param>
		AccessLevel ReadAccessLevel(int number);

		/// <summary>
		/// Устанавливает конфигурацию аккаунтов на программируемый контроллер
		/// </summary>
		/// <param name="account">Конфигурация аккаунтов, которую необходимо загрузить на программируемый контроллер</param>
		void AddAccount(Account account);

		/// <summary>
		/// Очищает конфигурацию аккаунтов на программируемом контроллере
		/// </summary>
		void ClearAccounts();

		/// <summary>
		/// Возвращает количество конфигураций аккаунтов на программируемом контроллере
		/// </summary>
		int ReadAccountCount();

		/// <summary>
		/// Удаляет конфигурацию аккаунта с программируемого контроллера
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации аккаунта</param>
		void RemoveAccount(int number);

		/// <summary>
		/// Возвращает конфигурацию аккаунта на программируемом контроллере с номером number
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации аккаунта.</param>
        Account ReadAccount(int number);

		/// <summary>
		/// Возвращает конфигурацию аккаунта на программируемом контроллере по номеру карты
		/// </summary>
		/// <param name="card">Номер карты.</param>
		Account ReadAccountByCard(ulong card);

		/// <summary>
		/// Устанавливает конфигурацию двери на программируемый контроллер
		/// </summary>
		/// <param name="door">Конфигурация двери, которую необходимо загрузить на программируемый контроллер</param>
		void AddDoor(Door door);

		/// <summary>
		/// Очищает конфигурацию дверей на программируемом контроллере
		/// </summary>
		void ClearDoors();

		/// <summary>
		/// Возвращает количество конфигураций двери на программируемом контроллере
		/// </summary>
		int ReadDoorCount();

		/// <summary>
		/// Удаляет конфигурацию двери с программируемого контроллера
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации двери</param>
		void RemoveDoor(byte number);

		/// <summary>
		/// Возвращает конфигурацию двери на программируемом контроллере с номером number
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации двери</param>
		Door ReadDoor(byte number);

		/// <summary>
		/// Устанавливает конфигурацию калитки на программируемый контроллер
		/// </summary>
		/// <param name="gate">Конфигурация калитки, которую необходимо загрузить на программируемый контроллер</param>
		void AddGate(Gate gate);

		/// <summary>
		/// Очищает конфигурацию калиток на программируемом контроллере
		/// </summary>
		void ClearGates();

		/// <summary>
		/// Возвращает количество конфигураций калиток на программируемом контроллере
		/// </summary>
		int ReadGateCount();

		/// <summary>
		/// Удаляет конфигурацию калитки с программируемого контроллера
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации калитки</param>
		void RemoveGate(byte number);

		/// <summary>
		/// Возвращает конфигурацию калитки на программируемом контроллере с номером number
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации калитки</param>
		Gate ReadGate(byte number);

		/// <summary>
		/// Устанавливает конфигурацию правил читателей на программируемый контроллер
		/// </summary>
		/// <param name="readerRule">Конфигурация правил читателей, которую необходимо загрузить на программируемый контроллер</param>
		void AddReaderRule(ReaderRule readerRule);

		/// <summary>
		/// Очищает конфигурацию правил читателей на программируемом контроллере
		/// </summary>
		void ClearReaderRules();

		/// <summary>
		/// Удаляет конфигурацию правила читателя с программируемого контроллера
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации правила читателя</param>
		void RemoveReaderRule(ushort number);

		/// <summary>
		/// Возвращает количество конфигураций правил читателей на программируемом контроллере
		/// </summary>
		int ReadReaderRulesCount();

		/// <summary>
		/// Возвращает конфигурацию правила читателя на программируемом контроллере с номером number
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации правила читателя</param>
		ReaderRule ReadReaderRule(ushort number);

		/// <summary>
		/// Перезагружает Программируемый контроллер.
		/// Без возможности определения окончания перезагрузки.
		/// Для этого необходимо делать проверку перезагрузки через опредленное количество
		/// времени через getDescriptor()
		/// </summary>
		void Restart();

		/// <summary>
		/// Проверяет NAND FLASH память программируемого контроллера на валидность
		/// </summary>
		/// <returns>true - если память валидна или false - если память не валидна</returns>
		bool CheckNand();

		/// <summary>
		/// Очищает следующие данные на программируемом контроллере:
		/// - события
		/// - конфигурация аккаунтов
		/// - конфигурации уровней доступа
		/// - конфигурации дверей
		/// - конфигурации калиток
		/// - конфигурации правил доступа
		/// - конфигурации временных интервалов
		/// - конфигурации таймзон
		/// - конфигурации праздников
		/// - конфигурации входов
		/// </summary>
		void ClearAll();

		/// <summary>
		/// Устанавливает текущее время и дату на программируемом контроллере
		/// </summary>
		/// <param name="time">Время и дата на программируемом контроллере</param>
		void SetTime(DateTime time);

		/// <summary>
		/// Возвращает время и дату на программируемом контроллере
		/// </summary>
		DateTime GetTime();

		/// <summary>
		/// Возвращает дескриптор программируемого контроллера
		/// </summary>
		Descriptor GetDescriptor();

		/// <summary>
		/// Устанавливает конфигурацию дескриптора на программируемый контроллер
		/// </summary>
		/// <param name="descriptor">Конфигурация дескриптора</param>
		void SetDescriptor(Descriptor descriptor);

		/// <summary>
		/// Возвращает номер последнего события с программируемого контроллера
		/// </summary>
		long ReadLastEventNumber();

        /// <summary>
        /// Возвращает количество записанных в журнал событий
        /// </summary>
        int ReadEventCount();

        /// <summary>
		/// Обновление прошивки программиуемого контроллера
		/// </summary>
		/// <param name="qfwFirmware">Массив байтов прошивки</param>
		void UpdateFirmware(byte[] qfwFirmware);

		/// <summary>
		/// Возвращает событие из журнала событий программируемого контроллера по номеру события
		/// </summary>
		/// <param name="number">Номер события</param>
		Event ReadEvent(long number);

		/// <summary>
		/// Возвращает событие из журнала событий программируемого контроллера по номеру события
		/// </summary>
		/// <param name="number">Номер события</param>
		Event ReadEvent(int number);

		/// <summary>
		/// Очистка журнала событий на программируемом контроллере
		/// </summary>
		void ClearEvents();

		/// <summary>
		/// Задать IP-адрес контроллера
		/// </summary>
		/// <param name="ip">IP-адрес в битовом представлении</param>
		void SetIPAddress(IPAddress ip);

		/// <summary>
		/// Задать IP-адрес сервера
		/// </summary>
		/// <param name="ip">IP-адрес сервера в битовом представлении</param>
		void SetServerIPAddress(IPAddress ip);

		/// <summary>
		/// Устанавливает симметричный ключ криптографии
		/// </summary>
		/// <param name="cryptographicType">Тип алгоритма симметричного ключа</param>
		/// <param name="key">Значение симметричного ключа</param>
		/// <returns>Установленное значение Key</returns>
		byte[] SetCryptographicKey(ECryptographicType cryptographicType, byte[] key = null);

		/// <summary>
		/// Send of setted cryptographic key to device
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId="Send" )]
		void SendCryptographicKey();

		/// <summary>
		/// Enables/disables cryptography on Melradex device.
		/// </summary>
		/// <param name="cryptographicState">States of cryptography (enable/disable).</param>
		void ChangeCryptographyState(ECryptographicState cryptographicState);

		/// <summary>
		/// Устанавливает конфигурацию интервалов на программируемый контроллер
		/// </summary>
		/// <param name="timeInterval">Конфигурация интервалов, которую необходимо загрузить на программируемый контроллер</param>
		void AddTimeInterval(TimeInterval timeInterval);

		/// <summary>
		/// Очищает конфигурацию интервалов на программируемом контроллере
		/// </summary>
		void ClearTimeIntervals();

		/// <summary>
		/// Возвращает количество конфигураций интервалов на программируемом контроллере
		/// </summary>
		int ReadTimeIntervalCount();

		/// <summary>
		/// Удаляет конфигурацию интервала с программируемого контроллера
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации интервала</param>
		void RemoveTimeInterval(ushort number);

		/// <summary>
		/// Возвращает конфигурацию интервала на программируемом контроллере с номером number
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации интервала</param>
		TimeInterval ReadTimeInterval(ushort number);

		/// <summary>
		/// Устанавливает конфигурацию таймзон на программируемый контроллер
		/// </summary>
		/// <param name="timeZone">Конфигурация таймзон, которую необходимо загрузить на программируемый контроллер</param>
		void AddTimeZone(Data.TimeZone timeZone);

		/// <summary>
		/// Очищает конфигурацию таймзон на программируемом контроллере
		/// </summary>
		void ClearTimeZones();

		/// <summary>
		/// Возвращает количество конфигураций таймзон на программируемом контроллере
		/// </summary>
		int ReadTimeZoneCount();

		/// <summary>
		/// Удаляет конфигурацию таймзоны с программируемого контроллера
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации таймзоны (число от 1  до 16)</param>
		void RemoveTimeZone(byte number);

		/// <summary>
		/// Возвращает конфигурацию таймзоны на программируемом контроллере с номером number
		/// </summary>
		/// <param name="number">Порядковый номер конфигурации таймзоны (число от 1  до 16)</param>
		Data.TimeZone ReadTimeZone(byte number);

		/// <summary>
		/// Stores reader indicator configuration associated with event to device
		/// </summary>
		/// <param name="config">Reader indicator configuration</param>
		/// <param name="targetEvent">Associated event</param>
		void StoreReaderIndicator(ReaderIndicatorConfig config, Event.EEventType targetEvent);

		/// <summary>
		/// Loads reader indicator configuration associated with event
		/// </summary>
		/// <param name="targetEvent">Event</param>
		ReaderIndicatorConfig LoadReaderIndicator(Event.EEventType targetEvent);

		/// <summary>
		/// Clear all reader indicators configuration
		/// </summary>
		void ClearAllReaderIndicators();

		/// <summary>
		/// Total count of actual reader indicator configuration
		/// </summary>
		int ReaderIndicatorsCount();

		/// <summary>
		/// Clear reader indicator configuration associated with event
		/// </summary>
		/// <param name="targetEvent">Event</param>
		void ClearReaderIndicator(Event.EEventType targetEvent);
	}
}
