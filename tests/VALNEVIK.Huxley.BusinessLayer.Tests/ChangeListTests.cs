/*
 * Checks that merging two change lists gives a snapshot with the insert items unioned, each once,
 * while the receiving list keeps following the merged lists.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Xunit;

namespace VALNEVIK.Huxley.BusinessLayer.Tests
{
    public class ChangeListTests
    {
        [Fact]
        public void MergeWith_UnionsBothListsOnceAndKeepsFollowingTheMergedList()
        {
            var first = new ChangeList<int>(new[] { 1, 2 }, new[] { 9 });
            var second = new ChangeList<int>(new[] { 2, 3 }, null);

            var snapshot = first.MergeWith(second);
            // After the merge, 4 shows up in first's inserts but not in the snapshot taken before
            // it.
            second.InsertList.Add(4);

            Assert.Equal(new[] { 1, 2, 3 }, snapshot.ItemsToInsert.ToArray());
            Assert.Equal(new[] { 1, 2, 3, 4 }, first.ItemsToInsert.ToArray());
            Assert.Equal(new[] { 9 }, first.ItemsToDelete.ToArray());
        }
    }
}
