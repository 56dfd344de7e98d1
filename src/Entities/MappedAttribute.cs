using VALNEVIK.Huxley.BusinessLayer.Entities;
using System;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.API.MessageInfo;
using VALNEVIK.Huxley.API.Previewable;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Marks a property as persisted to the database; only one instance is allowed per property,
    /// and it carries no data of its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]

    class MappedAttribute : Attribute 
    {
        public MappedAttribute() : base()
        {

        }

    }
}
