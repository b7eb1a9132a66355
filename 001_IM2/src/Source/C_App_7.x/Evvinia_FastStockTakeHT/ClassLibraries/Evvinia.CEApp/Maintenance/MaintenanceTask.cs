/*
 * Base for maintenance tasks. The default Name is the runtime type name with every occurrence of
 * "Maintenance" removed.
 */
using System;

namespace Evvinia.CEApp.Maintenance
{
    public abstract class MaintenanceTaskBase
    {
        public virtual string Name
        {
            get
            {
                return GetType().Name.Replace("Maintenance", string.Empty);
            }
        }
    }
}
