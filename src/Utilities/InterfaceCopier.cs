/*
 * Copies property values from a source object onto a destination object by property name. The copy
 * uses assignment actions built for each combination of prototype type, source type and
 * destination type. The public methods close the nested CloneFactory over the runtime types of
 * both objects and call its static Clone through reflection; CloneFactory then runs its builder's
 * action, which is assembled from one expression per property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using BrightSword.Feber.Core;
using BrightSword.SwissKnife;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    public static class InterfaceCopier
    {
        public static object CopyReferenceAndValueType<T>(object destinationObject, object sourceObject)
            where T : IDomainObject
        {
            // InvokeMember returns what Clone returns, the destination object itself, so the
            // result is the same instance that was passed in.
            return typeof (CloneFactory<,,>)
                .MakeGenericType(typeof (T), sourceObject.GetType(), destinationObject.GetType())
                .InvokeMember("Clone", BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Static, null, null,
                    new[] {sourceObject, destinationObject});
        }

        /// <summary>
        /// The same copy, with T the type the destination is seen as; the properties of every
        /// interface of the destination that extends T (a line's own interface) are copied too.
        /// </summary>
        public static T CopyReferenceAndValueType<T>(this T destinationObject, object sourceObject)
            where T : IDomainObject
        {
            // Each interface of the destination that derives from T is copied first, and T itself
            // is copied last, so properties declared only on derived interfaces are covered too.
            foreach (var proto in destinationObject.GetType().GetInterfaces().Where(type => type != typeof (T) && typeof (T).IsAssignableFrom(type)))
            {
                typeof (CloneFactory<,,>)
                    .MakeGenericType(proto, sourceObject.GetType(), destinationObject.GetType())
                    .InvokeMember("Clone", BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Static, null, null,
                        new[] {sourceObject, destinationObject});
            }

            return (T)CopyReferenceAndValueType<T>((object)destinationObject, sourceObject);
        }


        public static class CloneFactory<TProto, TSource, TDestination>
        {
            /// <summary>
            /// A static field of a generic class exists once per closed type, so one builder is
            /// created for each prototype, source and destination triple.
            /// </summary>
            private static readonly CloneFactoryBuilder builder = new CloneFactoryBuilder();

            public static TDestination Clone(TSource source, TDestination destination)
            {
                builder.Action(destination, source);
                return destination;
            }

            private class CloneFactoryBuilder : ActionBuilder<TProto,TDestination,TSource>
            {
                private static readonly BindingFlags publiciBindingFlags = BindingFlags.Public | BindingFlags.Instance;
                private static readonly IEnumerable<PropertyInfo> sourceProperties = TypeMemberDiscoverer.GetAllProperties(typeof(TSource), publiciBindingFlags);
                private static readonly IEnumerable<PropertyInfo> destinationProperties = TypeMemberDiscoverer.GetAllProperties(typeof(TDestination), publiciBindingFlags);

                protected override Expression PropertyExpression(PropertyInfo property, ParameterExpression leftInstanceParameterExpression, ParameterExpression rightInstanceParameterExpression)
                {
                    var destinationProperty = MatchProperty(destinationProperties, property);
                    var sourceProperty = MatchProperty(sourceProperties, property);
                    var voidExpression = Expression.Default(typeof (void));
                    // GetSetMethod and GetGetMethod without arguments return only public
                    // accessors, so a property with a non-public setter or getter yields an empty
                    // expression and is left untouched.
                    if (destinationProperty == null || destinationProperty.GetSetMethod() == null)
                    {
                        return voidExpression;
                    }

                    if (sourceProperty == null || sourceProperty.GetGetMethod() == null)
                    {
                        return voidExpression;
                    }

                    // When both sides are nullable or both are not, the value is assigned without
                    // conversion; otherwise it is converted to the destination type, so an int 5
                    // becomes an int? 5.
                    var sourceIsNullable = Nullable.GetUnderlyingType(sourceProperty.PropertyType) != null;
                    var destinationIsNullable = Nullable.GetUnderlyingType(destinationProperty.PropertyType) != null;
                    var sourceMemberExpression = Expression.Property(rightInstanceParameterExpression, sourceProperty);
                    var sourceCast = Expression.Convert(sourceMemberExpression, destinationProperty.PropertyType);
                    var property1 = Expression.Property(leftInstanceParameterExpression, destinationProperty);
                    var dynamicCopyExpression = Expression.Assign(property1, sourceIsNullable == destinationIsNullable ? sourceMemberExpression : sourceCast);

                    // A nullable source feeding a non-nullable destination is copied only when it
                    // has a value: an int? null leaves the destination's int as it was, and an
                    // int? 7 sets it to 7.
                    if (sourceIsNullable && !destinationIsNullable)
                    {
                        return Expression.IfThenElse( Expression.Equal(Expression.Constant(null, sourceProperty.PropertyType), sourceMemberExpression), voidExpression, dynamicCopyExpression);
                    }

                    return dynamicCopyExpression;
                }

                private static PropertyInfo MatchProperty(IEnumerable<PropertyInfo> properties, PropertyInfo property)
                {
                    // String.Equals compares ordinally and is case-sensitive, and the first
                    // property with the name wins.
                    return properties.FirstOrDefault(candidate => candidate.Name.Equals(property.Name));
                }
            }

        }
    }
}
