/*
 * COM interface driving biometric work: Acquire returns an AcquisitionResult, Enroll takes a
 * Record with a database id and format, Identify takes only a database id and format, and Verify
 * takes a Record. Getter and setter pairs hold capture and security settings, and four event kinds
 * can be received either by delegate or by handler interface.
 */
using System;
using System.Runtime.InteropServices;


namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("DDDC79D9-E7EF-4068-82BF-DAC7C1CCDC61")]
    public interface IBioManager
    {
        /// <summary>
        /// Every operation ends with a timeout argument; Acquire and Enroll also both take an
        /// export minutiae size and a biometric data count.
        /// </summary>
        AcquisitionResult Acquire(BioDataFormat biometric_format, uint export_minutiae_size, uint biometric_data_count, EnrollmentType enrollment_type, uint timeout);
        EnrollmentResult Enroll(Record record, DatabaseFormat db_format, BioDataFormat biometric_format, uint export_minutiae_size, uint biometric_data_count, uint database_id, uint timeout);
        /// <summary>
        /// Identify and Verify both take a matching threshold and a ReturnMatchingScore choice;
        /// only Verify needs a Record.
        /// </summary>
        IdentificationResult Identify(uint database_id, DatabaseFormat db_format, uint matching_threshold, ReturnMatchingScore return_matching_score, uint timeout);
        VerificationResult Verify(Record record, uint matching_threshold, ReturnMatchingScore return_matching_score, uint timeout);
        BiometricCoder GetBiometricCoder();
        FFDSecurityLevel GetFFDSecurityLevel();
        FVPSecurityLevel GetFVPSecurityLevel();
        AdvancedSecurityLevelsCompatibility GetSecurityLevelCompatibility();
        /// <summary>
        /// The presence detection mode is a plain uint rather than a BiometricPresenceDetection
        /// value, whose nonzero members are single bits.
        /// </summary>
        uint GetBioPresenceDetectionMode();
        FingerprintLatentDetection GetFingerprintLatentDetection();
        uint GetAcquisitionQualityThreshold();
        ExportFingerprintQuality GetExportFingerprintQuality();
        bool GetAcquireDuressFinger();
        void SetBiometricCoder(BiometricCoder biometric_coder);
        void SetFFDSecurityLevel(FFDSecurityLevel security_level);
        void SetFVPSecurityLevel(FVPSecurityLevel security_level);
        void SetSecurityLevelCompatibility(AdvancedSecurityLevelsCompatibility advanced_security_level_compatibility);
        void SetBioPresenceDetectionMode(uint bio_presence_detection_mode);
        void SetFingerprintLatentDetection(FingerprintLatentDetection fingerprint_latent_detection);
        void SetAcquisitionQualityThreshold(uint acquisition_quality_threshold);
        void SetExportFingerprintQuality(ExportFingerprintQuality export_fingerprint_quality);
        void SetAcquireDuressFinger(bool acquire_duress_finger);
        /// <summary>
        /// Each event kind has a delegate setter here and a handler-interface setter below;
        /// FingerEvent passes a FingerEventStatus, while EnrollmentEvent passes finger and capture
        /// indexes.
        /// </summary>
        void SetFingerCallback(FingerEvent action);
        void SetQualityCallback(QualityEvent action);
        void SetEnrollmentCallback(EnrollmentEvent action);
        void SetImageCallback(ImageEvent action);
        void SetFingerEventHandler(IFingerEventHandler callback);
        void SetQualityEventHandler(IQualityEventHandler callback);
        void SetEnrollmentEventHandler(IEnrollmentEventHandler callback);
        void SetImageEventHandler(IImageEventHandler callback);
    }
}
