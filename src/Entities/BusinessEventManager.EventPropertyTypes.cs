/*
 * Converts a dynamic event property into the EventProperty subclass that matches its populated
 * Value field, and can optionally attach the result to the data context before returning it. The
 * type is picked by a series of independent null checks on the Value fields.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using Newtonsoft.Json;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using BusinessEvent = VALNEVIK.Huxley.BusinessLayer.Entities.BusinessEvent;
using EventPropertyDateTime = VALNEVIK.Huxley.BusinessLayer.Entities.EventPropertyDateTime;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public abstract partial class BusinessEventManager<TInterface, TEntity> : HierarchicalBusinessObjectManager<TInterface, TEntity, BusinessEvent>,
                                                                      IBusinessEventManager<TInterface>
        where TInterface : IBusinessEventBase,
                           IBusinessObject
        where TEntity : BusinessEvent, TInterface, new()
    {
        /// <summary>
        /// The checks are separate ifs, not else-ifs, so when several Value fields are set, the
        /// last matching check decides the type. For example, with both ValueFloat and ValueInt
        /// set, the Int check after the Float check overwrites the Float result, giving
        /// EventPropertyInt.
        /// </summary>
        private EventProperty GetEventPropertyCorrectType(dynamic eventProperty, bool attachToContext)
        {
            // Stays null when every Value field is null, and null is then returned unattached.
            EventProperty returnValue = null;
            if (eventProperty.ValueString != null)
            {
                returnValue = EventPropertyString.CreateFromDynamic(eventProperty);
            }
            if (eventProperty.ValueInt != null)
            {
                returnValue = EventPropertyInt.CreateFromDynamic(eventProperty);
            }
            if (eventProperty.ValueBool != null)
            {
                returnValue = EventPropertyBool.CreateFromDynamic(eventProperty);
            }
            if (eventProperty.ValueFloat != null)
            {
                returnValue = EventPropertyFloat.CreateFromDynamic(eventProperty);
            }
            if (eventProperty.ValueInt != null)
            {
                returnValue = EventPropertyInt.CreateFromDynamic(eventProperty);
            }
            if (eventProperty.ValueLong != null)
            {
                returnValue = EventProperty.CreateFromDynamic(eventProperty);
            }
            // Checked last, so a set ValueDateTime wins over every other populated field.
            if (eventProperty.ValueDateTime != null)
            {
                returnValue = EventPropertyDateTime.CreateFromDynamic(eventProperty);
            }
            // Attaching happens only on request and only for a built property, so
            // TryAttachToContext never receives null.
            if (attachToContext && returnValue != null)
            {
                TryAttachToContext(returnValue);
            }
            return returnValue;
        }
    }
}
