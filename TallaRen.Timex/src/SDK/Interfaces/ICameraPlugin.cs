/*
 * Contract for one camera supplied by a video plugin: its identity, settings as a string, live and
 * archive stream URLs, and recording control, including a record of given duration and a prealarm
 * duration that can be read and set.
 */
using System;
using TallaRen.Timex.SDK.Enums;

namespace TallaRen.Timex.SDK.Interfaces
{
    public interface ICameraPlugin
    {
        string ID { get; }
        string Name { get; }

        object GetProperties();

        void UpdateInfo();

        void SetSettings(string cameraSettings);
        string GetSettings();

        string GetRealTimeURL();
        string GetArchiveURL(DateTime fromDate, DateTime toDate);

        void StartRecord();
        void StopRecord();
        void StartRecordWithDuration(TimeSpan duration);
        TimeSpan GetPrealarmRecordDuration();
        void SetPrealarmRecordDuration(TimeSpan duration);
        ECameraStatus GetCameraStatus();
    }
}
