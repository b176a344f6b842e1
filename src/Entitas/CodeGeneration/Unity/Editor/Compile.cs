/*
 * Declares an empty Compile class in an editor namespace.
 */
namespace Entitas.CodeGeneration.Unity.Editor
{
    class Compile
    {
    }
}
