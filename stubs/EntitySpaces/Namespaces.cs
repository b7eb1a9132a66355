// Stand-in for the parts of the EntitySpaces runtime whose namespaces the code names in using directives without
// taking a type from them (EntitySpaces, EntitySpaces.Core.Linq, EntitySpaces.Interfaces.CF,
// EntitySpaces.Interfaces.Performance).
namespace EntitySpaces
{
	internal static class esVersion
	{
		internal const string Version = "2009.CF";
	}
}

namespace EntitySpaces.Core.Linq
{
	internal static class esLinq
	{
	}
}

namespace EntitySpaces.Interfaces.CF
{
	internal static class esCompactFramework
	{
	}
}

namespace EntitySpaces.Interfaces.Performance
{
	internal static class esPerformance
	{
	}
}
