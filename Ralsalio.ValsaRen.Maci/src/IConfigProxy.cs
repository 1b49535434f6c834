/*
 * COM interface for reading and changing device configuration. Most settings come as Retrieve and
 * Update pairs, covering IP, serial, Wi-Fi, local date-time and configuration events; parameter
 * sets are read or sent whole and return a StatusSet. Authorized addresses are added and deleted
 * singly as strings or as IpRange values, and read back filtered by IpVersion.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("4A1A573D-742E-4628-A835-FF90E102BE35")]
    public interface IConfigProxy
    {
        void AddAuthorizedIp(String value);
        void AddAuthorizedIpRanges(IpRange value);
        void DeleteAuthorizedIp(String value);
        void DeleteAuthorizedIpRanges(IpRange value);
        void LoadVideoPhoneConfiguration(VideoPhoneParameters[] video_phone_conf);
        StatusSet RetrieveAllRegistryKeys(ParameterSet parameter_set);
        IpRange[] RetrieveAuthorizedIpRanges(IpVersion value);
        String[] RetrieveAuthorizedIps(IpVersion value);
        /// <summary>
        /// Events are requested by their LogAction ids, the same type IConfigurationEvent uses for
        /// its event id.
        /// </summary>
        ConfigurationEvent[] RetrieveConfigurationEvents(LogAction[] value);
        IpSettings RetrieveIpSettings(IpChannel channel, IpVersion version);
        DateTimeSettings RetrieveLocalDateTimeSettings();
        StatusSet RetrieveParameterSet(ParameterSet set);
        String[] RetrievePredefinedTimeZoneList();
        /// <summary>
        /// Registry files and their descriptions are fetched by file name as raw bytes.
        /// </summary>
        Byte[] RetrieveRegistryFile(String filename);
        Byte[] RetrieveRegistryFileDescription(String filename);
        SerialCommunicationSettings RetrieveSerialCommunicationSettings();
        VideoPhoneParameters[] RetrieveVideoPhoneConfiguration();
        WifiSettings RetrieveWifiSettings();
        WifiSettings[] ScanWifiNetworks();
        StatusSet SendParameterSet(ParameterSet set);
        void UpdateConfigurationEvents(ConfigurationEvent[] value);
        void UpdateIpSettings(IpSettings value);
        void UpdateLocalDateTimeSettings(DateTimeSettings value);
        void UpdateSerialCommunicationSettings(SerialCommunicationSettings value);
        void UpdateWifiSettings(WifiSettings value);
    }
}
