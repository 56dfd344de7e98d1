/*
 * Gathers the rows to insert and delete when a tracked set of business objects is saved or
 * deleted. Each item is asked for its own change list, and the results are appended to lists the
 * caller supplies. Those lists are never cleared, so several sets can feed one pair. Each item
 * must be the implementation type, since it is cast to that before the IPersistable call.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public static class TrackingCollectionExtensionMethods
    {
        public static void GetChangeListForUpdate<TInterface, TSAPIInterface, TImplementation>(
            this EntityTrackingCollection<TInterface, TSAPIInterface, TImplementation> trackingSet, 
            List<IPersistable> insertList, List<IPersistable> deleteList)
            where TInterface : IBusinessObject
            where TSAPIInterface : class, TInterface, ICloneable<TSAPIInterface>
            where TImplementation : class, TSAPIInterface, IPersistable
        {
            foreach (TInterface item in trackingSet)
            {
                // New items have nothing stored yet, so only their insert change list is used.
                // Existing items add both inserts and deletes from their update change list.
                if (item.IsNew)
                {
                    var changeList = ((IPersistable)(TImplementation)item).GetChangeListForInsert();
                    insertList.AddRange(changeList.ItemsToInsert);
                }
                else
                {
                    var changeList = ((IPersistable)(TImplementation)item).GetChangeListForUpdate();
                    insertList.AddRange(changeList.ItemsToInsert);
                    deleteList.AddRange(changeList.ItemsToDelete);
                }
            }

            // Items taken out of the set still need their stored rows removed, so each one adds
            // its delete change list.
            foreach (TInterface deletedItem in trackingSet.Removed)
            {
                var changeList = ((IPersistable)(TImplementation)deletedItem).GetChangeListForDelete();
                insertList.AddRange(changeList.ItemsToInsert);
                deleteList.AddRange(changeList.ItemsToDelete);
            }
        }

        public static void GetChangeListForDelete<TInterface, TSAPIInterface, TImplementation>(
            this EntityTrackingCollection<TInterface, TSAPIInterface, TImplementation> trackingSet,
            List<IPersistable> insertList, List<IPersistable> deleteList)
            where TInterface : IBusinessObject
            where TSAPIInterface : class, TInterface, ICloneable<TSAPIInterface>
            where TImplementation : class, TSAPIInterface, IPersistable
        {
            foreach (TInterface item in trackingSet)
            {
                // Deleting the whole set skips items never saved and asks each stored item for its
                // delete change list.
                if (!item.IsNew)
                {
                    var changeList = ((IPersistable)(TImplementation)item).GetChangeListForDelete();
                    insertList.AddRange(changeList.ItemsToInsert);
                    deleteList.AddRange(changeList.ItemsToDelete);
                }
            }

            foreach (TInterface deletedItem in trackingSet.Removed)
            {
                var changeList = ((IPersistable)(TImplementation)deletedItem).GetChangeListForDelete();
                insertList.AddRange(changeList.ItemsToInsert);
                deleteList.AddRange(changeList.ItemsToDelete);
            }
        }
    }
}
