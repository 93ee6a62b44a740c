/*
 * Four exception types that add nothing to Exception except a distinct type, so a catch can tell
 * the cases apart. Each has only a constructor that hands its message to the base class.
 */
using System;

namespace SectionBoxAnimator
{
    public class InternetConnectionException : Exception
    {
        public InternetConnectionException(string message) : base(message)
        {
        }
    }

    public class View3DException : Exception
    {
        public View3DException(string message) : base(message)
        {
        }
    }

    public class SectionBoxNotActiveException : Exception
    {
        public SectionBoxNotActiveException(string message) : base(message)
        {
        }
    }

    public class FormIsClosedException : Exception
    {
        public FormIsClosedException(string message) : base(message)
        {
        }
    }
}
