namespace TallaRen.SmartStationPlugin.Properties
{
  /// <summary>
  /// The kind of access CollectionAccessAttribute declares; nothing here names a kind.
  /// </summary>
  public enum CollectionAccessType
  {
  }

  /// <summary>
  /// The failing value AssertionConditionAttribute declares; nothing here names one.
  /// </summary>
  public enum AssertionConditionType
  {
  }
}
