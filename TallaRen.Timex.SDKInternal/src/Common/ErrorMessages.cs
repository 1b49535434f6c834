/*
 * Constant texts for errors raised when a selected operation can't be created, or can be created
 * only for access points, outputs or an external system.
 */
namespace TallaRen.Timex.SDKInternal.Common
{
    internal static class ErrorMessages
    {
        public const string SelectedOperationCantBeCreated = "Selected operation can't be created";
        public const string SelectedOperationCanBeCreatedOnlyForAccessPoints = "Selected operation can be created only for access points";
        public const string SelectedOperationCanBeCreatedOnlyForOutputs = "Selected operation can be created only for outputs";
        public const string SelectedOperationCanBeCreatedOnlyForExternalSystem = "Selected operation can be created only for external system";
    }
}
