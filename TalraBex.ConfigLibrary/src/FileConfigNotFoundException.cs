namespace TalraBex.ConfigLibrary
{
using System;

/// <summary>
/// Exception to be treated in consumer code as specified file not found error
/// </summary>
public class FileConfigNotFoundException : Exception
{
    /// <summary>
    /// Message is passed unchanged to the base exception, so callers read it from Message when
    /// reporting the missing file.
    /// </summary>
    public FileConfigNotFoundException(string xiMessage) 
        : base(xiMessage)
    {
    }
}
}
