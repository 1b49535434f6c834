namespace TallaRen.Timex.PullZKPlugin.Sdk.TemplateComparer
{
    using System.Collections.Generic;
    using TallaRen.Timex.Shared;

    /// <summary>
    /// Contains Extensions for Templates
    /// </summary>
    internal static class ComparerExtensions
    {
        /// <summary>
        /// Sets required upload type for <paramref name="elements"/>
        /// </summary>
        /// <typeparam name="T">Template type</typeparam>
        /// <param name="elements">Templates</param>
        /// <param name="type">Upload action type</param>
        /// <returns>Collection of templates, with action type</returns>
        public static IEnumerable<T> SetActionType<T>(this IEnumerable<T> elements, EUploadActionType type) where T : Template
        {
            // Do runs the setter as each item is enumerated, so nothing is marked until the
            // sequence is read, and each new enumeration sets it again.
            return elements.Do(item => item.ActionType = type);
        }
    }
}
