/*
 * An Exception subclass that only passes its message to the base.
 */
using System;

public class LevelsParseException : Exception
{
    public LevelsParseException(String message)
        : base(message)
    {
    }
}
