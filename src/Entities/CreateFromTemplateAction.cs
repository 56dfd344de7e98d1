/*
 * Base entity for actions that create a document or event from a template, holding the settings
 * shared by every template kind. These are whether numbering uses the next sequence number or a
 * custom number of up to 8 characters. UseCustomNumber is the inverse view of the same stored
 * flag, and NotifyUserId reads the nullable UserId as 0 when it has no value. TemplateId and Clone
 * throw NotSupportedException here. The subclasses override TemplateId to point at their own id
 * column and declare their own Clone. Each setter raises changing and changed notices around the
 * write and then forces change detection.
 */
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Core;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <exclude/>
    [Serializable]
    public class CreateFromTemplateAction : Action, ISAPICreateFromTemplateAction
    {
        /// <exclude/>
        [NonSerialized]
        public static IEnumerable<int> CreateFromTemplateAction_TypeIds =
            new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 22 };

        /// <summary>
        /// Single stored flag behind both UseNextSequenceNumber and UseCustomNumber, so setting
        /// UseCustomNumber to true stores false here.
        /// </summary>
        private bool _UseNextSequenceNumber;

        private string _CustomNumber;

        /// <exclude/>
        public CreateFromTemplateAction()
        {
            // 22 is the last entry of CreateFromTemplateAction_TypeIds; subclass constructors run
            // this first and then replace _Type with their own id.
            _Type = 22;
        }

        /// <exclude/>
        public CreateFromTemplateAction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <exclude/>
        [Mapped]
        [Column("UseNextSequenceNumber")]
        public bool UseNextSequenceNumber
        {
            get { return _UseNextSequenceNumber; }
            set
            {
                // An unchanged value skips the notices and the forced change detection.
                if (_UseNextSequenceNumber != value)
                {
                    SendPropertyChanging();
                    _UseNextSequenceNumber = value;
                    SendPropertyChanged("UseNextSequenceNumber");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <exclude/>
        [Mapped]
        [StringLength(8)]
        [Column("CustomNumber")]
        public string CustomNumber
        {
            get { return _CustomNumber; }
            set
            {
                // String != compares text, so reassigning equal text is a no-op, while null and ""
                // count as different and do notify. The setter accepts any length and leaves the
                // StringLength(8) limit to validation.
                if (_CustomNumber != value)
                {
                    SendPropertyChanging();
                    _CustomNumber = value;
                    SendPropertyChanged("CustomNumber");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <exclude/>
        public virtual int TemplateId { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        /// <exclude/>
        public int NotifyUserId { get => this.UserId.GetValueOrDefault(); set => this.UserId = value; }

        /// <exclude/>
        public bool UseCustomNumber { get => !this.UseNextSequenceNumber; set => this.UseNextSequenceNumber = !value; }

        /// <exclude/>
        public ISAPICreateFromTemplateAction Clone()
        {
            // The subclasses declare a Clone with a different return type, which hides this one.
            // Calls through a CreateFromTemplateAction reference still land here and throw.
            throw new NotSupportedException();
        }
    }   
}
