/*
 * Temporarily raises the engine flags on an existing SqlCeTransaction so that a table can be
 * marked as a system table through a native call. The static constructor looks up the non-public
 * EngineFlags and ITransact properties once. Enter and Leave keep a depth counter: the outermost
 * Enter saves the current flags and every Enter writes 7, and the outermost Leave restores the
 * saved value. SetTableInfoAsSystem wraps the native call between Enter and Leave, creating and
 * releasing a native error instance around it.
 */
using System;
using System.Data.SqlServerCe;
using System.Reflection;

namespace Evvinia.CEApp.Synchronisation.CeSyncProvider
{
    /// <summary>
    /// This class is used to call the (undocumented) SetTableInfoAsSystem method
    /// on an existing top-level CeTransaction. This method allows us to set engine flags in
    /// the otherwise immutable SqlCeTransaction class, and things would be much easier (not to
    /// mention a lot less hacky!) if it was possible to edit the source of SqlCeTransaction rather
    /// than reflecting to get to certain methods and properties.
    /// </summary> 
    public class SystemTransaction
    {
        #region Private Member Fields

        private static readonly PropertyInfo EngineFlagsProperty;
        private static readonly PropertyInfo ITransactProperty;
        /// <summary>
        /// The flags property is of a non-public enum type, so that type is kept for converting
        /// plain ints back into it.
        /// </summary>
        private static readonly Type SeTransactionFlagsType;

        private readonly SqlCeTransaction transaction;

        private int stackDepth;
        /// <summary>
        /// Holds the flags read at the outermost Enter; nested Enters leave it unchanged so the
        /// first value is the one restored.
        /// </summary>
        private int originalEngineFlags;

        #endregion Private Member Fields

        #region Constructor

        static SystemTransaction()
        {
            var type = typeof(SqlCeTransaction);
            EngineFlagsProperty = type.GetProperty("EngineFlags", BindingFlags.NonPublic | BindingFlags.Instance);
            ITransactProperty = type.GetProperty("ITransact", BindingFlags.NonPublic | BindingFlags.Instance);
            SeTransactionFlagsType = EngineFlagsProperty.PropertyType;
        }

        public SystemTransaction(SqlCeTransaction transaction)
        {
            if (transaction == null)
            {
                throw new ArgumentNullException("transaction", "No transaction provided to SystemTransaction.");
            }

            this.transaction = transaction;
        }

        #endregion Constructor

        #region Properties

        private int EngineFlags
        {
            get
            {
                // Unboxing the enum value straight to int relies on the enum's underlying type
                // being int.
                return (int)EngineFlagsProperty.GetValue(transaction, BindingFlags.NonPublic | BindingFlags.Instance,
                                                         null, null, null);
            }
            set
            {
                // Reflection SetValue needs a value of the property's own enum type, so the int is
                // converted with Enum.ToObject first.
                object value2 = Enum.ToObject(SeTransactionFlagsType, value);
                EngineFlagsProperty.SetValue(transaction, value2, BindingFlags.NonPublic | BindingFlags.Instance, null,
                                             null, null);
            }
        }

        private IntPtr ITransact
        {
            get
            {
                // Native transaction pointer handed to the native SetTableInfoAsSystem call.
                return (IntPtr)ITransactProperty.GetValue(transaction, BindingFlags.NonPublic | BindingFlags.Instance,
                                                          null, null, null);
            }
        }

        #endregion Properties

        #region Wrapper Methods

        public void Enter()
        {
            if (stackDepth == 0)
            {
                originalEngineFlags = EngineFlags;
            }

            EngineFlags = 7;
            stackDepth++;
        }

        public void Leave()
        {
            // An unmatched Leave takes the depth to -1, which still restores the saved flags;
            // resetting to 0 below keeps the counter from going negative.
            --stackDepth;

            if (stackDepth > 0)
            {
                return;
            }

            EngineFlags = originalEngineFlags;
            stackDepth = 0;
        }

        public void SetTableInfoAsSystem(string tableName)
        {
            try
            {
                // Enter sits inside the try so the finally block's Leave restores the flags even
                // when the native calls throw.
                Enter();

                var iErrorInstance = IntPtr.Zero;
                int ret = SqlCeNativeMethods.CreateErrorInstance(ref iErrorInstance);
                if (ret != 0x00)
                {
                    throw new Im2SyncException("Internal Error creating error instance {0:8x}", ret);
                }

                SqlCeNativeMethods.SetTableInfoAsSystem(ITransact, tableName, iErrorInstance);

                // The error instance is released only when it is non-zero; a non-zero return code
                // from creation or release raises Im2SyncException.
                if (iErrorInstance != IntPtr.Zero)
                {
                    ret = SqlCeNativeMethods.SafeRelease(ref iErrorInstance);
                    if (ret != 0x00)
                    {
                        throw new Im2SyncException("Internal Error calling SafeRelease {0:8x}", ret);
                    }
                }
            }
            finally
            {
                Leave();
            }
        }

        #endregion Wrapper Methods
    }
}
