namespace TallaRen.Timex.PullZKPlugin.Sdk.TemplateComparer
{
    /// <summary>
    /// What an upload does with a template on the terminal.
    /// </summary>
    internal enum EUploadActionType
    {
        Add,
        Remove,
        Update,
        RemoveAndAdd
    }
}
