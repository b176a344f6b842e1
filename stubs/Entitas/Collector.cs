// Stand-in for Entitas' ICollector and Collector: gathers the entities a group gains (a replaced
// component counts, since the group re-adds the entity) until the reactive system takes them.
using System.Collections.Generic;

namespace Entitas
{
    public interface ICollector<TEntity> where TEntity : Entity
    {
        HashSet<TEntity> collectedEntities { get; }

        void ClearCollectedEntities();
    }

    public class Collector<TEntity> : ICollector<TEntity> where TEntity : Entity
    {
        readonly HashSet<TEntity> _collectedEntities = new HashSet<TEntity>();

        public Collector(IGroup<TEntity> group)
        {
            group.OnEntityAdded += (g, entity, index, component) => _collectedEntities.Add(entity);
        }

        public HashSet<TEntity> collectedEntities
        {
            get { return _collectedEntities; }
        }

        public void ClearCollectedEntities()
        {
            _collectedEntities.Clear();
        }
    }
}
