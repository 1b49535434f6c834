// Stand-in for the MACI terminal client library's COM classes (the vendor's implementation of the
// interfaces declared in 005). The vendor's library is not here; these types let 005's declarations
// compile. They are compiled into 005's assembly, where the vendor's classes sit beside the interfaces.
// The classes that the Sagem plugin's driver uses work on a simulated terminal: see the other files here.
namespace Ralsalio.ValsaRen.Maci
{
    public class DatabaseFormat { }
    public class FileDetails { }
    public class CryptoObject { }
    public class CardProfile { }
    public class WifiSettings { }
    public class StringVector { }
    public class JobcodeCategory { }
    public class IpRange { }
    public class CardProfileSet { }
    public class VideoPhoneParameters { }
    public class TimeZoneSettings { }
    public class SerialCommunicationSettings { }
    public class IpSettings { }
    public class HolidaySchedule { }
    public class DynamicMessageVector { }
    public class DesfireFile { }
    public class DesfireApplication { }
    public class DatabaseField { }
    public class ConfigurationEvent { }
    public class ByteVector { }
    public class VerificationResult { }
    public class UserLogProxy { }
    public class UserLogIterator { }
    public class UserInterface { }
    public class UsbScriptKey { }
    public class RsaKey { }
    public class LogInformation { }
    public class KeyManagementSystem { }
    public class IdentificationResult { }
    public class ExternalLinks { }
    public class EnrollmentResult { }
    public class Encoder { }
    public class CryptoObjectSetIterator { }
    public class CryptoObjectSet { }
    public class ContactlessMifareKey { }
    public class ContactlessL1Key { }
    public class ContactlessIclassKey { }
    public class ContactlessDesfireKey { }
    public class CardInformation { }
    public interface IConnectionParameters { }
    public interface IQualityEventHandler { }
    public interface IImageEventHandler { }
    public interface IFingerEventHandler { }
    public interface IEnrollmentEventHandler { }
}
