/*
 * Loads categories. Lookup by id runs a raw SQL query through Dapper on the unit of work's
 * connection and checks the unit of work's cache, keyed by id and change counter. Only when the
 * cache has no match does it build, attach and cache a new Category. Lookup by number filters the
 * table once in the query and again in memory, then returns the single match or null.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class CategoryManager : BusinessObjectManager<ISAPICategory, Category>, ICategoryManager
    {
        public CategoryManager(IUnitOfWork dc) : base(dc) { }

        public override ISAPICategory GetItemById(int id)
        {
            var db = UnitOfWork.Connection;
            var category = db
                .Query(SqlQueries.Init(db).Category_SelectById, new { Id = id })
                .FirstOrDefault();

            if (category == null)
                return null;

            // ChangeCtr arrives as a byte array. It is turned into an unsigned long so it can go
            // to the cache lookup together with the id.
            var changeCtr = ((byte[])category.ChangeCtr).ToUlong();

            var cachedCategory = UnitOfWork.GetFromCache<Category>(id, changeCtr);
            if (cachedCategory != null)
                return cachedCategory;

            Category retObject = Category.CreateFromDynamic(category);
            TryAttachToContext(retObject);
            UnitOfWork.InsertIntoCache(retObject);
            return retObject;
        }

        public ISAPICategory GetCategoryByNumber(string categoryNumber)
        {
            // The second Where runs in memory on the listed rows. SingleOrDefault throws if more
            // than one category has this number.
            return Table.Where(c => c.CategoryNumber.Equals(categoryNumber)).ToList()
                .Where(c => c.CategoryNumber.Equals(categoryNumber))
                .SingleOrDefault();
        }

    }
}
