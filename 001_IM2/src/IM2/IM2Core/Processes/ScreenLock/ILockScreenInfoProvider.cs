/*
 * Supplies lock screen information on request; because it extends IDisposable, holders should
 * dispose of it.
 */
using System;

namespace Evvinia.CEApp.Processes.ScreenLock
{
    public interface ILockScreenInfoProvider : IDisposable
    {
        LockScreenInfo GetLockScreenInfo();
    }
}
