namespace ILOG.Views.Windows.Forms {
  using System;

  /// <summary>
  /// Represents an input validation exception in the tree table.
  /// </summary>
  /// <remarks>
  /// This exception indicates a failed validation to be reported to the user.
  /// </remarks>
  public class TreeTableValidationException
    : Exception
  {
    /// <summary>
    ///  Creates a new input validation exception with a message.
    /// </summary>
    /// <param name="str">The message of the exception.</param>
    public TreeTableValidationException(string str)
      : base(str) {}

    /// <summary>
    ///  Creates a new input validation exception with a messge and a nested exception.
    /// </summary>
    /// <param name="str">The message of the exception.</param>
    /// <param name="innerException">The nested exception.</param>
    public TreeTableValidationException(string str, Exception innerException)
      : base(str, innerException) {}
  }
}
