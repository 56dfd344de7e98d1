/*
 * Reads custom form records from the CustomForm table of a caller-supplied unit of work, filtering
 * them by name, by subcategory (called "type" here), by one or several categories, or not at all.
 * Most queries copy each row into a new CustomForm that holds only the record ID, description,
 * category, subcategory, name and template type. They also call ToList, so the database query runs
 * inside the method while the unit of work is still open. The name-and-type lookup returns a
 * single form and adds context to the error raised when more than one row matches.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
        /// <summary>
        /// Passes the product profile to the generic Repository base. The class declares no fields,
        /// so every method works only on the unit of work it is given.
        /// </summary>
        internal class CustomFormRepository : Repository<ISAPICustomForm>, ICustomFormRepository
        {
                public CustomFormRepository(IProductProfile profile)
                    : base(profile)
                {
                }

                /// <summary>
                /// Matches the name without regard to case by upper-casing both sides. The type
                /// must be equal, so a null formType matches only rows whose subcategory is null.
                /// Returns null when no row matches.
                /// </summary>
                public ICustomForm GetCustomFormByNameAndType(IUnitOfWork uow, string formName, int? formType)
                {
                        {
                                // SingleOrDefault throws InvalidOperationException when two or
                                // more rows match, for example two forms named "Audit" and "AUDIT"
                                // with the same subcategory.
                                try
                                {
                                        return uow.GetTable<CustomForm>().SingleOrDefault(item => item.FormName.ToUpper() == formName.ToUpper() && item.FormSubCategory == formType);
                                }
                                catch (InvalidOperationException ex)
                                {
                                        // Rethrows with the form name and type in the message and
                                        // keeps the original exception as the inner exception, so
                                        // the duplicate key can be found in logs.
                                        throw new InvalidOperationException(string.Format("In GetCustomFormByNameAndType, when formName={0} and formType={1}", formName, formType), ex);
                                }
                        }
                }
                /// <summary>
                /// Returns every form whose subcategory equals formType, which can be null. The
                /// results are detached copies that carry only six columns.
                /// </summary>
                public IEnumerable<ICustomForm> GetCustomFormsByType(IUnitOfWork uow, int? formType)
                {
                        {
                                // Building new CustomForm objects inside Select limits the query
                                // to the listed columns. Any other property of the returned forms
                                // keeps its default value.
                                return uow.GetTable<CustomForm>()
                                   .Where(item => item.FormSubCategory == formType)
                                   .Select(form => new CustomForm
                                   {
                                           RecordID = form.RecordID,
                                           Description = form.Description,
                                           FormCategory = form.FormCategory,
                                           FormSubCategory = form.FormSubCategory,
                                           FormName = form.FormName,
                                           FormTemplateType = form.FormTemplateType
                                   }).ToList();
                        }
                }

                /// <summary>
                /// Gets custom forms (list) for given form category
                /// </summary>
                /// <param name="uow">Work unit</param>             
                /// <param name="formCategory">Form category.</param>
                public IEnumerable<ICustomForm> GetCustomFormsByCategory(IUnitOfWork uow, int? formCategory)
                {
                        // Uses the same six-column projection as GetCustomFormsByType, but filters
                        // on FormCategory.
                        return uow.GetTable<CustomForm>()
                                       .Where(item => item.FormCategory == formCategory)
                                       .Select(form => new CustomForm
                                       {
                                               RecordID = form.RecordID,
                                               Description = form.Description,
                                               FormCategory = form.FormCategory,
                                               FormSubCategory = form.FormSubCategory,
                                               FormName = form.FormName,
                                               FormTemplateType = form.FormTemplateType
                                       }).ToList();

                }

                /// <summary>
                /// Gets the custom forms by name and category.
                /// </summary>
                /// <param name="uow">The work unit</param>             
                /// <param name="formName">Name of the form.</param>
                /// <param name="formCategory">The form category.</param>
                public IEnumerable<ICustomForm> GetCustomFormsByNameAndCategory(IUnitOfWork uow, string formName, int? formCategory)
                {
                        // Unlike the other list queries, this one returns whole CustomForm rows,
                        // with no projection into new objects.
                        return uow.GetTable<CustomForm>()
                                       .Where(item => item.FormCategory == formCategory && item.FormName.ToUpper() == formName)
                                       .ToList();

                }

                /// <summary>
                /// Gets the custom forms by category.
                /// </summary>
                /// <param name="uow">The work unit</param>             
                /// <param name="formCategories">The form categories.</param>
                public IEnumerable<ICustomForm> GetCustomFormsByCategory(IUnitOfWork uow, IEnumerable<int?> formCategories)
                {
                        // Keeps a row when its category appears in formCategories, so an empty
                        // sequence gives an empty list. Duplicate categories in the input do not
                        // repeat rows.
                        return uow.GetTable<CustomForm>()
                                       .Where(item => formCategories.Contains(item.FormCategory.Value))
                                       .Select(form => new CustomForm
                                       {
                                               RecordID = form.RecordID,
                                               Description = form.Description,
                                               FormCategory = form.FormCategory,
                                               FormSubCategory = form.FormSubCategory,
                                               FormName = form.FormName,
                                               FormTemplateType = form.FormTemplateType
                                       }).ToList();

                }


                /// <summary>
                /// Gets all custom forms.
                /// </summary>
                /// <param name="uow">The work unit</param>             
                public IEnumerable<ICustomForm> GetAllCustomForms(IUnitOfWork uow)
                {
                        // Loads every form with no filter, using the same six-column projection,
                        // so the list grows with the whole table.
                        return uow.GetTable<CustomForm>()
                                       .Select(form => new CustomForm
                                       {
                                               RecordID = form.RecordID,
                                               Description = form.Description,
                                               FormCategory = form.FormCategory,
                                               FormSubCategory = form.FormSubCategory,
                                               FormName = form.FormName,
                                               FormTemplateType = form.FormTemplateType
                                       }).ToList();
                }
        }
}
