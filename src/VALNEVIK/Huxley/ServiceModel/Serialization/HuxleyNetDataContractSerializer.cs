using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace VALNEVIK.Huxley.ServiceModel.Serialization
{
    /// <summary>
    /// Serializes an object graph with the type of every object written beside it, so the graph
    /// reads back as the same types (as the .NET Framework NetDataContractSerializer did). Shared
    /// references stay shared. The stream is for this class only: the root type's name, then the
    /// graph.
    /// </summary>
    public class HuxleyNetDataContractSerializer
    {
        public HuxleyNetDataContractSerializer(StreamingContext context)
        {
            Context = context;
        }

        public StreamingContext Context { get; private set; }

        public void Serialize(Stream stream, object graph)
        {
            if (graph == null) throw new ArgumentNullException("graph");
            var rootType = graph.GetType();
            var writer = new BinaryWriter(stream);
            writer.Write(rootType.AssemblyQualifiedName);
            writer.Flush();
            CreateSerializer(rootType).WriteObject(stream, graph);
        }

        public object Deserialize(Stream stream)
        {
            var rootTypeName = new BinaryReader(stream).ReadString();
            var rootType = Type.GetType(rootTypeName, true);
            return CreateSerializer(rootType).ReadObject(stream);
        }

        private static DataContractSerializer CreateSerializer(Type rootType)
        {
            return new DataContractSerializer(rootType, new DataContractSerializerSettings
            {
                PreserveObjectReferences = true,
                DataContractResolver = new TypeNameResolver()
            });
        }

        /// <summary>
        /// Names a type the serializer does not know by its full name and assembly.
        /// </summary>
        private sealed class TypeNameResolver : DataContractResolver
        {
            public override bool TryResolveType(Type type, Type declaredType, DataContractResolver knownTypeResolver,
                out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
            {
                if (knownTypeResolver.TryResolveType(type, declaredType, null, out typeName, out typeNamespace))
                {
                    return true;
                }

                var dictionary = new XmlDictionary();
                typeName = dictionary.Add(type.FullName);
                typeNamespace = dictionary.Add(type.Assembly.FullName);
                return true;
            }

            public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
            {
                return knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null)
                       ?? Type.GetType(typeName + ", " + typeNamespace);
            }
        }
    }
}
