// Stand-in for Entitas' matchers: all-of and any-of sets of component indices. Two matchers built
// apart from the same indices are equal, so a context hands both the same group.
using System.Linq;

namespace Entitas
{
    public interface IMatcher<TEntity> where TEntity : Entity
    {
        int[] indices { get; }

        bool Matches(TEntity entity);
    }

    public interface IAllOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : Entity
    {
    }

    public interface IAnyOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : Entity
    {
    }

    public class Matcher<TEntity> : IAllOfMatcher<TEntity>, IAnyOfMatcher<TEntity> where TEntity : Entity
    {
        int[] _allOfIndices = new int[0];
        int[] _anyOfIndices = new int[0];

        public int[] indices
        {
            get { return distinct(_allOfIndices.Concat(_anyOfIndices).ToArray()); }
        }

        /// <summary>
        /// Only stored here and never read by the stub, while Entitas uses these names when it
        /// prints a matcher.
        /// </summary>
        public string[] componentNames { get; set; }

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices)
        {
            return new Matcher<TEntity> { _allOfIndices = distinct(indices) };
        }

        /// <summary>
        /// Merges every index of every matcher given, here and in AnyOf below; Entitas takes only
        /// matchers with exactly one index each and throws otherwise.
        /// </summary>
        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers)
        {
            return AllOf(matchers.SelectMany(m => m.indices).ToArray());
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params int[] indices)
        {
            return new Matcher<TEntity> { _anyOfIndices = distinct(indices) };
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers)
        {
            return AnyOf(matchers.SelectMany(m => m.indices).ToArray());
        }

        public bool Matches(TEntity entity)
        {
            return _allOfIndices.All(entity.HasComponent)
                && (_anyOfIndices.Length == 0 || _anyOfIndices.Any(entity.HasComponent));
        }

        public override bool Equals(object obj)
        {
            var other = obj as Matcher<TEntity>;
            return other != null
                && _allOfIndices.SequenceEqual(other._allOfIndices)
                && _anyOfIndices.SequenceEqual(other._anyOfIndices);
        }

        public override int GetHashCode()
        {
            int hash = _allOfIndices.Length;
            foreach (var index in _allOfIndices)
            {
                hash = hash * 31 + index;
            }
            foreach (var index in _anyOfIndices)
            {
                hash = hash * 37 + index;
            }
            return hash;
        }

        static int[] distinct(int[] indices)
        {
            return indices.Distinct().OrderBy(i => i).ToArray();
        }
    }
}
