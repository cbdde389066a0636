/*
 * Exception type that carries only a message string.
 */
using System;

namespace Telrilin.DesktopManager.Framework.Exceptions
{
    public class ADMException : Exception
    {
        public ADMException(String message) : base(message) { }
    }
}
