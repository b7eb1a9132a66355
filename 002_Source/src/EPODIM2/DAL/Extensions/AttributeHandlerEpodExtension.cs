/*
 * Reads an attribute through its AttributeHandler and turns the raw value into a Permission via
 * Permissions.ToPermission, using a default the caller supplies.
 */
using Evvinia.EPOD.Processes;

namespace BraneRio
{    
    public static class AttributeHandlerEpodExtension
    {        
        public static Permission PermissionValue<TAttributeType>(this AttributeHandler<TAttributeType> handler, TAttributeType attribute, Permission defaultValue)
        {
            var value = handler.Value(attribute);
            return Permissions.ToPermission(value, defaultValue);
        }
    }
}
