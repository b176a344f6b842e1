// Stand-in for Entitas' IComponent and Entity: an entity holds its components by lookup index and
// tells its context of every add, replace and remove, so that the context's groups follow it.
// Adding a component it has, or removing one it lacks, throws as in Entitas.
using System;

namespace Entitas
{
    public interface IComponent
    {
    }

    interface IEntityOwner
    {
        void ComponentAddedOrRemoved(Entity entity, int index, IComponent component);

        void ComponentReplaced(Entity entity, int index, IComponent previousComponent, IComponent newComponent);

        void EntityDestroyed(Entity entity);
    }

    public class Entity
    {
        IComponent[] _components;
        IEntityOwner _owner;
        bool _isEnabled;

        internal void Initialize(int totalComponents, IEntityOwner owner)
        {
            _components = new IComponent[totalComponents];
            _owner = owner;
            _isEnabled = true;
        }

        public bool HasComponent(int index)
        {
            return _components[index] != null;
        }

        public IComponent GetComponent(int index)
        {
            // A missing component gives null here, where Entitas throws.
            return _components[index];
        }

        public void AddComponent(int index, IComponent component)
        {
            if (!_isEnabled || HasComponent(index))
            {
                throw new InvalidOperationException("Cannot add component " + index + " to entity");
            }
            _components[index] = component;
            _owner.ComponentAddedOrRemoved(this, index, component);
        }

        public void ReplaceComponent(int index, IComponent component)
        {
            if (!_isEnabled || !HasComponent(index))
            {
                AddComponent(index, component);
                return;
            }
            // Replacing with null empties the slot but still reports a replace, so groups keep the
            // entity; Entitas treats a null replacement as a removal and updates its groups.
            var previousComponent = _components[index];
            _components[index] = component;
            _owner.ComponentReplaced(this, index, previousComponent, component);
        }

        public void RemoveComponent(int index)
        {
            if (!_isEnabled || !HasComponent(index))
            {
                throw new InvalidOperationException("Cannot remove component " + index + " from entity");
            }
            removeComponent(index);
        }

        public void Destroy()
        {
            if (!_isEnabled)
            {
                throw new InvalidOperationException("Entity is already destroyed");
            }
            _owner.EntityDestroyed(this);
            _isEnabled = false;
            for (int i = 0; i < _components.Length; i++)
            {
                if (_components[i] != null)
                {
                    removeComponent(i);
                }
            }
        }

        void removeComponent(int index)
        {
            var component = _components[index];
            _components[index] = null;
            _owner.ComponentAddedOrRemoved(this, index, component);
        }
    }
}
