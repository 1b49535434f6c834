namespace TallaRen.GalvoLor.TestHelpers
{
    /// <summary>
    /// Действия для выходов устройства-симулятора
    /// </summary>
    public enum EActionOutput : byte
    {
        /// <summary>
        /// Активировать
        /// </summary>
        Activate = 115,

        /// <summary>
        /// Деактивировать
        /// </summary>
        Deactivate = 116
    }
}
