namespace TallaRen.GalvoLor.Commands
{
	/// <summary>
	/// Action codes sent in every request. The values are device protocol codes and must not
	/// change. The order here does not matter, but each value must stay unique.
	/// </summary>
	internal enum ECommandAction : byte
	{
		/// <summary>
		/// Действие устанавливающее состояние
		/// </summary>
		Add = 0x31,

		/// <summary>
		/// Возвращает состояние
		/// </summary>
		Read = 0x32,

		/// <summary>
		/// Возвращает количество текущих действий
		/// </summary>
		GetCount = 0x33,

		/// <summary>
		/// Очищает область
		/// </summary>
		ClearArea = 0x34,

		/// <summary>
		/// Деактивирует запись с номером
		/// </summary>
		DeactivateRecord = 0x35,

		/// <summary>
		/// Возвращает запись, найденную по номеру карты
		/// </summary>
		GetRecordByCard = 0x37,

		/// <summary>
		/// Запускает проверку Nand Flash контроллера на целостность
		/// </summary>
		CheckNand = 249,

		/// <summary>
		/// Возвращает дескриптор
		/// </summary>
		ReadDescriptor = 0x40,

		/// <summary>
		/// Устанавливает дескриптор
		/// </summary>
		SetDescriptor = 0x41,

		/// <summary>
		/// Разблокирует/блокирует дверь.
		/// </summary>
		ActionDoor = 0x46,

		/// <summary>
		/// Выполняет перезагрузку контроллера
		/// </summary>
		Restart = 0x48,

		/// <summary>
		/// Запуск проверки Nand Flash контроллера
		/// </summary>
		StartCheckNand = 248,

		/// <summary>
		/// Задает  IP - адрес
		/// </summary>
		SetIp = 0x43,

		/// <summary>
		/// Активирует/деактивирует реле
		/// </summary>
		ChangeRelayState = 0x9b,

		/// <summary>
		/// Задает  IP - адрес сервера
		/// </summary>
		SetServerIp = 0x44,

		/// <summary>
		/// Переводит на тревожное/нейтральное состояние
		/// </summary>
		ChangeInputState = 0xaa,

		/// <summary>
		/// Возвращает текущее состояние
		/// </summary>
		CheckState = 245,

		/// <summary>
		/// Возвращает номер последнего поступившего события
		/// </summary>
		ReadLastId = 247,

		/// <summary>
		/// Возвращает указанное событие из журнала
		/// </summary>
		ReadEvents = 246,

		/// <summary>
		/// Возвращает последнее событие из журнала
		/// </summary>
		ReadLastEvent = 254,

		/// <summary>
		/// Команда, возвращающая количество событий в журнале
		/// </summary>
		ReadEventCount = 171,

		/// <summary>
		/// Starts firmware update packets. The payload header byte, 0xF1, 0xF2 or 0xF3, tells the
		/// packets apart.
		/// </summary>
		UpdateFirmware = 0xF0,

		/// <summary>
		/// Устанавливает режим блокировки/разблокировки двери по таймзоне
		/// </summary>
		BlockUnblockDoor = 251,

		/// <summary>
		/// Очищает журнал событий
		/// </summary>
		ClearLog = 252,

		/// <summary>
		/// Меняет состояние криптографии
		/// </summary>
		ChangeCryptographyState = 158,

		/// <summary>
		/// Устанавливает симметричый ключ на контроллере
		/// </summary>
		SetCryptographicKey = 159,
	}
}
