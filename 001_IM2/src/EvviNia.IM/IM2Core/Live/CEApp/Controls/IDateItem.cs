/*
 * Pairs a display string with the DateTime value it represents.
 */
using System;

namespace Evvinia.CEApp
{
    public interface IDateItem
    {
        string Display { get; }
        DateTime Value { get; }
    }
}
