using VALNEVIK.Huxley.BusinessLayer.Entities;
using System;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Marks a property as persisted to the database; only one instance is allowed per property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]

    class MappedAttribute : Attribute 
    {
        public MappedAttribute() : base()
        {

        }

        public MappedAttribute(bool idColumn) : this()
        {
            IdColumn = idColumn;
        }

        /// <summary>
        /// The property holds the id of a related entity.
        /// </summary>
        public bool IdColumn { get; }

        /// <summary>
        /// The property is a reference to a related entity rather than a column.
        /// </summary>
        public bool NavigationProperty { get; set; }

    }
}
