/*
 * P/Invoke declarations for the SQL Server Compact 3.5 native library sqlceme35.dll: marking a
 * table as a system table inside a transaction, releasing COM pointers and creating native error
 * objects.
 */
using System;
using System.Runtime.InteropServices;

namespace Evvinia.CEApp.Synchronisation.CeSyncProvider
{
    public static class SqlCeNativeMethods
    {

        /// <summary>
        /// With PreserveSig, the native status code comes back as the int result and is not turned
        /// into an exception, so callers must check it.
        /// </summary>
        [DllImport("sqlceme35.dll", EntryPoint = "ME_SetTableInfoAsSystem", PreserveSig = true)]
        internal extern static int
        SetTableInfoAsSystem(
                IntPtr pITransact,      // INTPTR (ITransaction *)
                String tableName,       // LPCWSTR
                IntPtr pError           // INTPTR ISSCEError
             );

        /// <summary>
        /// Passing the pointer by ref lets the native call write a value back to the caller's
        /// variable.
        /// </summary>
        [DllImport("sqlceme35.dll", EntryPoint = "ME_SafeRelease", PreserveSig = true)]
        internal extern static int
        SafeRelease(
                ref IntPtr ppUnknown    // INTPTR (IUNKNOWN **)
             );

        /// <summary>
        /// The ref parameter lets the native call return the new error object's pointer in pError.
        /// </summary>
        [DllImport("sqlceme35.dll", EntryPoint = "ME_CreateErrorInstance", PreserveSig = true)]
        internal extern static int
        CreateErrorInstance(
            ref IntPtr pError);
    }
}
