// Stand-in for Entitas' systems: ISystem, IInitializeSystem, IExecuteSystem, Systems (runs its
// systems in the order they were added; nests) and ReactiveSystem (each Execute hands the entities
// collected since the last one, those that still pass Filter, to Execute(List)).
using System.Collections.Generic;

namespace Entitas
{
    public interface ISystem
    {
    }

    public interface IInitializeSystem : ISystem
    {
        void Initialize();
    }

    public interface IExecuteSystem : ISystem
    {
        void Execute();
    }

    public class Systems : IInitializeSystem, IExecuteSystem
    {
        readonly List<ISystem> _systems = new List<ISystem>();

        public Systems Add(ISystem system)
        {
            _systems.Add(system);
            return this;
        }

        public void Initialize()
        {
            foreach (var system in _systems)
            {
                (system as IInitializeSystem)?.Initialize();
            }
        }

        public void Execute()
        {
            foreach (var system in _systems)
            {
                (system as IExecuteSystem)?.Execute();
            }
        }

        // No system of the game cleans up or tears down, so these two have nothing to run.
        public void Cleanup()
        {
        }

        public void TearDown()
        {
        }
    }

    public abstract class ReactiveSystem<TEntity> : IExecuteSystem where TEntity : Entity
    {
        readonly ICollector<TEntity> _collector;
        readonly List<TEntity> _buffer = new List<TEntity>();

        protected ReactiveSystem(IContext<TEntity> context)
        {
            _collector = GetTrigger(context);
        }

        protected abstract ICollector<TEntity> GetTrigger(IContext<TEntity> context);

        protected abstract bool Filter(TEntity entity);

        protected abstract void Execute(List<TEntity> entities);

        public void Execute()
        {
            foreach (var entity in _collector.collectedEntities)
            {
                if (Filter(entity))
                {
                    _buffer.Add(entity);
                }
            }
            _collector.ClearCollectedEntities();
            if (_buffer.Count != 0)
            {
                try
                {
                    Execute(_buffer);
                }
                finally
                {
                    _buffer.Clear();
                }
            }
        }
    }
}
