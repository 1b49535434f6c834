using System;

namespace TallaRen.Timex.MelradexPlugin.Common
{
    /// <summary>
    /// A job of the plugin that the controller's state does not allow, with the text for the user.
    /// </summary>
    [Serializable]
    internal sealed class MelradexPluginException : Exception
    {
        public MelradexPluginException(string message)
            : base(message)
        {
        }
    }
}
