// Stand-in for the namespaces Microsoft.Synchronization.Data.SqlServerCe and Microsoft.Synchronization.Services of
// Sync Services for ADO.NET: the IM2 client imports them but uses none of their types (its client provider is its own),
// so they hold nothing public.
namespace Microsoft.Synchronization.Data.SqlServerCe
{
	internal static class NamespaceMarker
	{
	}
}

namespace Microsoft.Synchronization.Services
{
	internal static class NamespaceMarker
	{
	}
}
