/*
 * Exception for handsfree failures; HandsFreeFactory throws it when the wrong Bluetooth stack is
 * enabled.
 */
using System;

namespace Evvinia.Bluetooth.Handsfree
{
    public class HandsFreeException : Exception
    {
        public HandsFreeException() : base() { }
        public HandsFreeException(string message) : base(message) { }
        public HandsFreeException(string message, Exception ex) : base(message, ex) { }
    }
}
