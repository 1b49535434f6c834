namespace TallaRen.GalvoLor.TestHelpers
{
    /// <summary>
    /// Выходы устройства-симулятора
    /// </summary>
    public enum EDeviceSimulatorOutputs : byte
    {
        /// <summary>
        /// Выход 0
        /// </summary>
        Output0 = 0x00,
        /// <summary>
        /// Выход 1
        /// </summary>
        Output1 = 0x01,
        /// <summary>
        /// Выход 2
        /// </summary>
        Output2 = 0x02,
        /// <summary>
        /// Выход 3
        /// </summary>
        Output3 = 0x03,
        /// <summary>
        /// Выход 4
        /// </summary>
        Output4 = 0x04,
        /// <summary>
        /// Выход 5
        /// </summary>
        Output5 = 0x05,
        /// <summary>
        /// Выход 6
        /// </summary>
        Output6 = 0x06,
        /// <summary>
        /// Выход 7
        /// </summary>
        Output7 = 0x07,
        /// <summary>
        /// Выход 8
        /// </summary>
        Output8 = 0x08,
        /// <summary>
        /// Выход 9
        /// </summary>
        Output9 = 0x09,
        /// <summary>
        /// Выход 10
        /// </summary>
        Output10 = 0x0A,
        /// <summary>
        /// Выход 11
        /// </summary>
        Output11 = 0x0B,
        /// <summary>
        /// Выход 12
        /// </summary>
        Output12 = 0x0C,
        /// <summary>
        /// Выход 15
        /// </summary>
        Output15 = 0x0F,
        /// <summary>
        /// Выход 16
        /// </summary>
        Output16 = 0x10
    }
}
