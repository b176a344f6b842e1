// Stand-in for Entitas' IContext and Context: creates entities and keeps one group per matcher
// value (matchers compare by their component indices), which it updates on every component change
// in the order Entitas does: all groups take a change before any group raises its event.
using System.Collections.Generic;

namespace Entitas
{
    public interface IContext<TEntity> where TEntity : Entity
    {
        ICollector<TEntity> CreateCollector(IMatcher<TEntity> matcher);
    }

    public class Context<TEntity> : IContext<TEntity>, IEntityOwner where TEntity : Entity, new()
    {
        readonly int _totalComponents;
        readonly HashSet<TEntity> _entities = new HashSet<TEntity>();
        readonly Dictionary<IMatcher<TEntity>, Group<TEntity>> _groups = new Dictionary<IMatcher<TEntity>, Group<TEntity>>();
        readonly List<Group<TEntity>>[] _groupsForIndex;

        public Context(int totalComponents)
        {
            _totalComponents = totalComponents;
            _groupsForIndex = new List<Group<TEntity>>[totalComponents];
        }

        public TEntity CreateEntity()
        {
            // A fresh entity is built on every call; Entitas instead reuses entities that were
            // destroyed and released, so here a destroyed entity is never handed out again.
            var entity = new TEntity();
            entity.Initialize(_totalComponents, this);
            _entities.Add(entity);
            return entity;
        }

        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher)
        {
            Group<TEntity> group;
            if (!_groups.TryGetValue(matcher, out group))
            {
                group = new Group<TEntity>(matcher);
                foreach (var entity in _entities)
                {
                    group.HandleEntity(entity);
                }
                _groups.Add(matcher, group);
                foreach (var index in matcher.indices)
                {
                    if (_groupsForIndex[index] == null)
                    {
                        _groupsForIndex[index] = new List<Group<TEntity>>();
                    }
                    _groupsForIndex[index].Add(group);
                }
            }
            return group;
        }

        public ICollector<TEntity> CreateCollector(IMatcher<TEntity> matcher)
        {
            return new Collector<TEntity>(GetGroup(matcher));
        }

        void IEntityOwner.ComponentAddedOrRemoved(Entity entity, int index, IComponent component)
        {
            var groups = _groupsForIndex[index];
            if (groups == null)
            {
                return;
            }
            var tEntity = (TEntity)entity;
            var events = new GroupChanged<TEntity>[groups.Count];
            for (int i = 0; i < events.Length; i++)
            {
                events[i] = groups[i].HandleEntity(tEntity);
            }
            for (int i = 0; i < events.Length; i++)
            {
                if (events[i] != null)
                {
                    events[i](groups[i], tEntity, index, component);
                }
            }
        }

        void IEntityOwner.ComponentReplaced(Entity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            var groups = _groupsForIndex[index];
            if (groups == null)
            {
                return;
            }
            var tEntity = (TEntity)entity;
            for (int i = 0; i < groups.Count; i++)
            {
                groups[i].UpdateEntity(tEntity, index, previousComponent, newComponent);
            }
        }

        void IEntityOwner.EntityDestroyed(Entity entity)
        {
            _entities.Remove((TEntity)entity);
        }
    }
}
