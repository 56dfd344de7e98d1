// Stand-in for BrightSword.Feber (ActionBuilder), a NuGet package that is not served here.
// Only the part InterfaceCopier uses: an Action<TLeft, TRight> compiled from one expression per
// public property of TProto.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using BrightSword.SwissKnife;

namespace BrightSword.Feber.Core
{
    public abstract class ActionBuilder<TProto, TLeftInstance, TRightInstance>
    {
        private Action<TLeftInstance, TRightInstance> _action;

        /// <summary>
        /// The compiled action, built on first use: the property expressions of TProto, in order.
        /// </summary>
        public Action<TLeftInstance, TRightInstance> Action
        {
            get { return _action ?? (_action = BuildAction()); }
        }

        protected virtual IEnumerable<PropertyInfo> FilteredProperties
        {
            get { return TypeMemberDiscoverer.GetAllProperties(typeof(TProto), BindingFlags.Public | BindingFlags.Instance); }
        }

        protected abstract Expression PropertyExpression(PropertyInfo property, ParameterExpression leftInstanceParameterExpression, ParameterExpression rightInstanceParameterExpression);

        private Action<TLeftInstance, TRightInstance> BuildAction()
        {
            var left = Expression.Parameter(typeof(TLeftInstance), "left");
            var right = Expression.Parameter(typeof(TRightInstance), "right");
            var body = FilteredProperties.Select(p => PropertyExpression(p, left, right)).ToList();
            Expression block = body.Count == 0 ? (Expression)Expression.Empty() : Expression.Block(body);
            return Expression.Lambda<Action<TLeftInstance, TRightInstance>>(block, left, right).Compile();
        }
    }
}
