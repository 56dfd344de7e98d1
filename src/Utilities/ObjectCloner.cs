/*
 * Makes a deep copy of an object graph by serializing it to memory and deserializing it again; the
 * caller casts the returned object.
 */
using System.IO;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.ServiceModel.Serialization;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    public static class ObjectCloner
    {
        public static object CloneObject(object objectToClone)
        {
            using (var stream = new MemoryStream())
            {
                // Serialize and deserialize to clone the objects
                HuxleyNetDataContractSerializer serializer = new HuxleyNetDataContractSerializer(new StreamingContext(StreamingContextStates.All, new ObjectIDGenerator()));
                serializer.Serialize(stream, objectToClone);
                // The stream is rewound so deserialization reads from the start of what was just
                // written; a null result is reported as an application exception.
                stream.Position = 0;
                object clone = serializer.Deserialize(stream);
                if (clone == null)
                {
                    throw new HuxleyApplicationException(ExceptionCodes.UnableToLocateResource, "Cloning object failed");
                }
                return clone;
            }
        }
    }
}
