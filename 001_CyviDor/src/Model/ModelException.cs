using System;

namespace CyviDor.Model
{
  /// <summary>
  /// Raised when a model operation is not possible in the model's current state.
  /// </summary>
  public class ModelException : Exception
  {
    public ModelException(string message) : base(message) { }

    public ModelException(string message, Exception innerException) : base(message, innerException) { }
  }
}
