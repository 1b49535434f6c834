namespace TallaRen.Timex.GuardTourDeviceSDK.Enums
{
    /// <summary>
    /// Enumerates device types, parameter names, available options and settings that can be set on a device.
    /// </summary>
    public enum EGuardTourDeviceCommand
    {
        // V4

        /// <summary>
        /// Indicates V4 device connection.
        /// </summary>
        V4Connection = 200402,

        //V4 Model - bit flags
        //BIT
        //0     1 -> enabled reading records
        //      0 -> disabled reading records
        // 
        //1     1 -> enabled device ID changing and patrol starting
        //      0 -> disabled device ID changing and patrol starting
        //
        //2     1 -> enabled guard changing
        //      0 -> disabled guard changing 
        //
        //3     1 -> enabled distributor changing
        //      0 -> disabled distributor changing 
        //
        //4     1 -> disabled shutting down
        //      0 -> enabled shutting down 
        /// <summary>
        /// Indicates V4 model parameter.
        /// </summary>
        V4Model = 0x02,

        /// <summary>
        /// Indicates V4 mode parameter.
        /// </summary>
        V4Mode = 0x6200,

        /// <summary>
        /// Indicates V4 distributor parameter.
        /// </summary>
        V4Distributor = 0x33,

        /// <summary>
        /// Indicates V4 patrol start parameter.
        /// </summary>
        V4PatrolStart = 0x620200,

        /// <summary>
        /// Indicates V4 patrol closing parameter.
        /// </summary>
        V4PatrolClose = 0x620201,

        /// <summary>
        /// Indicates V4 patrol state parameter.
        /// </summary>
        V4PatrolState = 0x620202,

        /// <summary>
        /// Indicates V4 flashlight timeout parameter.
        /// </summary>
        V4FlashlightTimeout = 0x52,

        /// <summary>
        /// Indicates V4 auto shut-down timeout parameter.
        /// </summary>
        V4TurnOffAutoShutdown = 0x02,

        // V5

        /// <summary>
        /// Indicates V5 device connection.
        /// </summary>
        V5Connection = 2002,

        /// <summary>
        /// Indicates V5 distributor parameter.
        /// </summary>
        V5Distributor = 0x33,

        /// <summary>
        /// Indicates V5 model parameter.
        /// </summary>
        V5Model = 0x02,

        // V8

        /// <summary>
        /// Indicates V8 device connection.
        /// </summary>
        V8Connection = 200404,

        // Model - bit flags
        //BIT
        //0 1 -> enabled reading records
        //    0 -> disabled reading records
        //
        //1 1 -> enabled device ID changing and patrol starting
        //    0 -> disabled device ID changing and patrol starting
        //
        //2 1 -> enabled guard changing
        //    0 -> disabled guard changing 
        //
        //3 1 -> enabled distributor changing
        //    0 -> disabled distributor changing
        //
        //4 1 -> disabled shutting down
        //    0 -> enabled shutting down
        //
        //5 1 -> disabled IrDA communication
        //    0 -> enabled IrDA communication
        //
        //6 1 -> sending notification to station
        //    0 -> normal state
        //
        //7 1 -> enabled connection to base station
        //    0 -> disabled connection to base station
        /// <summary>
        /// Indicates V8 model parameter.
        /// </summary>
        V8Model = 0x39,

        /// <summary>
        /// Indicates V8 mode parameter.
        /// </summary>
        V8Mode = 0x7f00,

        /// <summary>
        /// Indicates V8 distributor parameter.
        /// </summary>
        V8Distributor = 0x7F0300,

        /// <summary>
        /// Indicates V8 patrol start parameter.
        /// </summary>
        V8PatrolStart = 0x7F0200,

        /// <summary>
        /// Indicates V8 patrol closing parameter.
        /// </summary>
        V8PatrolClose = 0x7F0201,

        /// <summary>
        /// Indicates V8 patrol state parameter.
        /// </summary>
        V8PatrolState = 0x7F0202,

        /// <summary>
        /// Indicates V8 flashlight timeout parameter.
        /// </summary>
        V8FlashlightTimeout = 0x52,

        /// <summary>
        /// Indicates V8 auto shut-down timeout parameter.
        /// </summary>
        V8TurnOffAutoShutdown = 0x02,

        /// <summary>
        /// Indicates Docking station type of the device.
        /// </summary>
        DockStationConnection = 200403
    }
}
