namespace TallaRen.GalvoLor
{
	/// <summary>
	/// Перечисление ошибок допустимых при работе SDK
	/// </summary>
	public enum EErrors : int
	{
		/// <summary>
		/// Negative codes are raised by the SDK itself. Positive codes are error numbers returned
		/// by the device.
		/// </summary>
		WrongCommandTypeAnswer = -1, // Неправильный тип команды в ответе
		WrongGroupCommandTypeAnswer = -2, // Неправильный тип группы команды в ответе
		WrongCommandActionAnswer = -3, // Неправильный тип действия в ответе
		SentAndReceivedBytesCountDoesntMatch = -4, // Количество отправленных и полученных байтов не совпадает
		NoSetCryptographicKey = -5, // Не установлен симметричный ключ для криптографии
		UnexpectedDataFromNetwork = -6, // Неправильный формат ответа от контроллера
		NotRelevantFirmwareVersion = -7, // Нерелевантная версия прошивки
		InternalSdkError = -8, // Внутренняя ошибка SDK
		TableDamagedOrUnactive = 1, // Таблица испорчена или не активна
		NoSuchTableNumberOrTableDeactivated = 2, // Нет таблицы с таким номером или таблица деактивирована
		NoSuchTableRecordOrTableDeactivated = 3, // Нет записи в таблице с таким номером или таблица деактивирована
		CantDeactiveTableWithSuchNumber = 4,  // Невозможно деактивировать таблицу с таким номером
		ErrorDeactivatingArea = 5, // Нет таблицы с таким номером или таблица деактивирована
		ErrorClearingArea = 6,  // Невозможно очистить область
		CantAddTable = 7, // Невозможно добавить таблицу
		CheckSumIsInvalid = 8,  // Неправильная контрольная сумма
		WrongPassword = 9, // Неправильный пароль
		WrongEventsCount = 10, // Неправильное кол-во событий
		/// <summary>
		/// Event readers treat this code as "no event" and return null instead of throwing.
		/// </summary>
		WrongEventNumber = 11, // Неправильный номер события
		CantReadFromLog = 12, // Невозможно прочитать из журнала
		NandIsCorrupted = 13, // Nand Flash повреждена
		CantRemoveLogFile = 14, // Невозможно удалить файл журнала
		/// <summary>
		/// Event readers also treat this code as a normal empty result.
		/// </summary>
		EmptyLogFile = 16, // Пустой файл журнала
		WrongRelayNumber = 17, // Неправильный номер реле
		WrongDoorNumber = 18, // Неправильный номер двери
		DeviceConnectionFailed = 19, // Неудачное соединение с устройством
		WrongHardwareVersion = 21, // Нерелевантная версия Hardware
		FlashPrepareFailed = 22, // Ошибка при подготовке ФЛЭШ-памяти к перепрошивке
		FirmwareInfoFailed = 23, // Ошибка при чтении информации о прошивке
		MiddleChunkFailed = 24, // Ошибка при переносе промежуточего блока данных во flash-память
		LastChunkFailed = 25, // Ошибка при переносе последнего блока данных во flash-память
		WrongBodyChecksum = 26, // Ошибка контрольной суммы тела прошивки
		BootloaderPrepareFailed = 27, // Ошибка при подготовке к перепрошивке бутлоадера
		BootloaderUpgradeFailed = 28, // Ошибка при перепрошивке бутлоадера
		/// <summary>
		/// This code can come back when the chunk count sent in the first firmware packet does not
		/// match the chunks the device received.
		/// </summary>
		WrongNumberOfPackets = 29, // Ошибка числа пакетов при перепрошивке
		WrongBootloaderSize = 30, // Ошибка размера новой версии бутлоадера
		CommandNotProcessed = 55, // Команда не может быть обработана
	}
}
