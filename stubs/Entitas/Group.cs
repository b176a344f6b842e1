// Stand-in for Entitas' IGroup and Group: the entities of a context that match one matcher, with
// the group events. A replaced component of an entity that stays in the group raises, as in
// Entitas, OnEntityRemoved (old component), OnEntityAdded (new one) and OnEntityUpdated.
using System.Collections.Generic;

namespace Entitas
{
    public delegate void GroupChanged<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent component) where TEntity : Entity;

    public delegate void GroupUpdated<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent previousComponent, IComponent newComponent) where TEntity : Entity;

    public interface IGroup<TEntity> where TEntity : Entity
    {
        event GroupChanged<TEntity> OnEntityAdded;
        event GroupChanged<TEntity> OnEntityRemoved;
        event GroupUpdated<TEntity> OnEntityUpdated;

        int count { get; }

        TEntity[] GetEntities();
    }

    public class Group<TEntity> : IGroup<TEntity> where TEntity : Entity
    {
        public event GroupChanged<TEntity> OnEntityAdded;
        public event GroupChanged<TEntity> OnEntityRemoved;
        public event GroupUpdated<TEntity> OnEntityUpdated;

        readonly IMatcher<TEntity> _matcher;
        readonly HashSet<TEntity> _entities = new HashSet<TEntity>();
        TEntity[] _entitiesCache;

        internal Group(IMatcher<TEntity> matcher)
        {
            _matcher = matcher;
        }

        public int count
        {
            get { return _entities.Count; }
        }

        public TEntity[] GetEntities()
        {
            if (_entitiesCache == null)
            {
                _entitiesCache = new TEntity[_entities.Count];
                _entities.CopyTo(_entitiesCache);
            }
            return _entitiesCache;
        }

        // Returns the event to raise for this change, or null when membership did not change.
        internal GroupChanged<TEntity> HandleEntity(TEntity entity)
        {
            if (_matcher.Matches(entity))
            {
                if (!_entities.Add(entity))
                {
                    return null;
                }
                _entitiesCache = null;
                return OnEntityAdded;
            }
            if (!_entities.Remove(entity))
            {
                return null;
            }
            _entitiesCache = null;
            return OnEntityRemoved;
        }

        internal void UpdateEntity(TEntity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            if (!_entities.Contains(entity))
            {
                return;
            }
            if (OnEntityRemoved != null)
            {
                OnEntityRemoved(this, entity, index, previousComponent);
            }
            if (OnEntityAdded != null)
            {
                OnEntityAdded(this, entity, index, newComponent);
            }
            if (OnEntityUpdated != null)
            {
                OnEntityUpdated(this, entity, index, previousComponent, newComponent);
            }
        }
    }
}
