/*
 * Checks that ReflectiveEnumerator creates one instance of every concrete Test subclass, sorted by
 * category, then order offset, then name.
 */
using BraroNex.Helpers;
using BraroNex.Logic;
using System.Linq;
using Xunit;

namespace BraroNex.Tests
{
    public class DiscoveryTests
    {
        [Fact]
        public void EveryCheckIsCreatedAndSortedByCategoryThenOrderOffsetThenName()
        {
            var tests = ReflectiveEnumerator.GetEnumerableOfType<Test>(null).ToList();

            int concrete = typeof(Test).Assembly.GetTypes().Count(t => !t.IsAbstract && t.IsSubclassOf(typeof(Test)));
            Assert.Equal(concrete, tests.Count);
            // Names are compared with the current culture, so the order this assertion expects
            // follows the machine's culture.
            var sorted = tests.OrderBy(t => t.Category).ThenBy(t => t.OrderOffset).ThenBy(t => t.Name, System.StringComparer.CurrentCulture).ToList();
            Assert.Equal(sorted, tests);
        }
    }
}
