using System;
using System.Drawing;
using System.Threading.Tasks;
using TallaRen.Timex.SagemPlugin.Sdk.DataTypes;

namespace TallaRen.Timex.SagemPlugin.IdentificationTab
{
    public delegate void HandleError(string message);

    public delegate void LowImage(Bitmap image);

    public delegate void Enrollment(int currentPrint, int currentFinger);

    public delegate void DetectQuality(int quality);

    public delegate void FingerCommand(string command);

    /// <summary>
    /// A fingerprint sensor that enrolls a finger and tells what it sees meanwhile.
    /// </summary>
    internal interface IEnrollmentDevice : IDisposable
    {
        event HandleError HandleError;

        event LowImage LowImage;

        event Enrollment Enrollment;

        event DetectQuality DetectQuality;

        event FingerCommand FingerCommand;

        /// <summary>
        /// The template of the finger laid on the sensor, or null when the enrollment failed.
        /// </summary>
        Task<Fingerprint> Enroll();
    }
}
