/*
 * Tracks a set of integer ids with added and removed lists, and copies itself through the
 * constructor that takes another collection.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    [System.Serializable]
    public class IdTrackingCollection : TrackingCollection<int>, IIdTrackingCollection
    {
        public IdTrackingCollection() { }

        public IdTrackingCollection(IEnumerable<int> initialValues) : base(initialValues) { }

        public IdTrackingCollection(IdTrackingCollection other)
        {
            // The other collection itself is passed as the initial list; its added and removed ids
            // are then added one by one to this instance's AddedList and RemovedList.
            SetInitialList(other);

            foreach (var item in other.AddedList)
            {
                AddedList.Add(item);
            }
            foreach (var item in other.RemovedList)
            {
                RemovedList.Add(item);
            }
        }

        public IIdTrackingCollection Clone()
        {
            return new IdTrackingCollection(this);
        }
    }
}
