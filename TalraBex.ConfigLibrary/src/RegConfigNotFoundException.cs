namespace TalraBex.ConfigLibrary
{
using System;

/// <summary>
/// Exception to be treated in consumer code as specified file registry item not found error
/// </summary>
public class RegConfigNotFoundException : Exception
{
    /// <summary>
    /// Message is passed unchanged to the base exception, so callers read it from Message for the
    /// missing registry item.
    /// </summary>
    public RegConfigNotFoundException(string xiMessage) 
        : base(xiMessage)
    {
    }
}
}
