/*
 * Wraps a fingerprint device behind IEnrollmentDevice. The constructor opens a device handle,
 * builds a Capturer on it and subscribes private handlers that re-raise the capturer's callbacks
 * as this class's own events, turning finger command codes into text on the way. Enroll runs
 * template creation on a worker thread and reports any failure through HandleError rather than
 * throwing. Dispose detaches the handlers and then releases the capturer before the handle it was
 * built on.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.SagemPlugin.Sdk.DataTypes;
using MSOProxy;
using Ralsalio.ValsaRen.Maci;
using static TallaRen.Timex.Shared.CommonClasses.ResManager;

namespace TallaRen.Timex.SagemPlugin.IdentificationTab
{
    internal sealed class MSOEnrollmentDevice : IEnrollmentDevice
    {
        /// <summary>
        /// Passed to the DeviceHandle constructor; the capturer gets its own shorter value below.
        /// </summary>
        private const int DeviceConnectionTimeoutMs = 10000;
        private const int CapturerTimeoutMs = 100;

        private readonly Capturer capturer;
        private readonly DeviceHandle deviceHandle;

        public MSOEnrollmentDevice(string deviceId)
        {
            this.deviceHandle = new DeviceHandle(deviceId, DeviceConnectionTimeoutMs);
            this.capturer = new Capturer(this.deviceHandle, CapturerTimeoutMs);
            this.capturer.DetectQuality += this.OnDetectQuality;
            this.capturer.Enrollment += this.OnEnrollment;
            this.capturer.FingerCommand += this.OnFingerCommand;
            this.capturer.HandleError += this.OnDoError;
            this.capturer.LowImage += this.OnLowImage;
        }

        /// <summary>
        /// Handlers are removed first so this object stops relaying capturer events. The capturer
        /// is disposed before deviceHandle because it was constructed on that handle.
        /// </summary>
        public void Dispose()
        {
            this.capturer.DetectQuality -= this.OnDetectQuality;
            this.capturer.Enrollment -= this.OnEnrollment;
            this.capturer.FingerCommand -= this.OnFingerCommand;
            this.capturer.HandleError -= this.OnDoError;
            this.capturer.LowImage -= this.OnLowImage;
            this.capturer.Dispose();
            this.deviceHandle.Dispose();
        }

        public event HandleError HandleError;

        public event LowImage LowImage;

        public event Enrollment Enrollment;

        public event DetectQuality DetectQuality;

        public event FingerCommand FingerCommand;

        /// <summary>
        /// Task.Run keeps CreateTemplate off the caller's thread. An exception from it surfaces at
        /// the await, its message goes to HandleError subscribers, and null is returned, so callers
        /// must check the result.
        /// </summary>
        public async Task<Fingerprint> Enroll()
        {
            try
            {
                return await Task.Run(() => new Fingerprint
                                        {
                                            Template = this.capturer.CreateTemplate(),
                                            Type = BioDataFormat.BIO_DATA_FORMAT_MO
                                        });
            }
            catch (Exception ex)
            {
                this.OnDoError(ex.Message);

                return null;
            }
        }

        private void OnLowImage(Bitmap img)
        {
            this.LowImage?.Invoke(img);
        }

        private void OnDoError(string msg)
        {
            this.HandleError?.Invoke(msg);
        }

        private void OnFingerCommand(int cmd)
        {
            this.FingerCommand?.Invoke(TranslateCommand(cmd));
        }

        /// <summary>
        /// Only the current fingerprint and current finger indexes are forwarded to subscribers.
        /// </summary>
        private void OnEnrollment(int currentfp, int totalfp, int currentfinger, int totalfingers)
        {
            this.Enrollment?.Invoke(currentfp, currentfinger);
        }

        private void OnDetectQuality(int quality)
        {
            this.DetectQuality?.Invoke(quality);
        }

        /// <summary>
        /// Codes 0 to 11 map to text and any other code gives "Unknown". Some codes return fixed
        /// tokens, others use ResManager strings; for example, 1 yields ShouldMove followed by
        /// Finger and Up, both lowercased.
        /// </summary>
        private static string TranslateCommand(int cmd)
        {
            switch (cmd)
            {
                case 0:
                    return "NoFinger";
                case 1:
                    return $"{ShouldMove} {Finger.ToLower()} {Up.ToLower()}";
                case 2:
                    return $"{ShouldMove} {Finger.ToLower()} {Down.ToLower()}";
                case 3:
                    return $"{ShouldMove} {Finger.ToLower()} {Left.ToLower()}";
                case 4:
                    return $"{ShouldMove} {Finger.ToLower()} {Rigth.ToLower()}";
                case 5:
                    return ScanPrijmiteSilnee;
                case 6:
                    return "LatentFinger";
                case 7:
                    return ShouldRemove;
                case 8:
                    return Success;
                case 9:
                    return "FingerDetected";
                case 10:
                    return "FingerMisplaced";
                case 11:
                    return "FingerLiveOk";
                default:
                    return "Unknown";
            }
        }
    }
}
