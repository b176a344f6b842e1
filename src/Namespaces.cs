// Namespaces of the game that some files import but from which nothing is used: each holds one
// empty placeholder so that its `using` line compiles.
namespace Model
{
	internal static class ModelPlaceholder
	{
	}
}

namespace Common
{
	internal static class CommonPlaceholder
	{
	}
}

namespace Stores.Game
{
	internal static class StoresGamePlaceholder
	{
	}
}

namespace StatisticSystem
{
	internal static class StatisticSystemPlaceholder
	{
	}
}
