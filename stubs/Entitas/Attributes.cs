// Stand-in for Entitas' code-generation attributes that the game's files use: ContextAttribute
// (the base of the generated [Game]) and [EntityIndex]. They only mark code.
using System;

namespace Entitas.CodeGeneration.Attributes
{
    public class ContextAttribute : Attribute
    {
        public readonly string contextName;

        public ContextAttribute(string contextName)
        {
            this.contextName = contextName;
        }
    }

    public class EntityIndexAttribute : Attribute
    {
    }
}
