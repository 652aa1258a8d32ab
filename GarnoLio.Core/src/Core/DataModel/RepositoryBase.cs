using Sqlite.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Reads and writes one entity table. Each call that takes no connection opens its own on
    /// databasePath; the overloads that take one work inside the caller's transaction.
    /// </summary>
    public abstract class RepositoryBase<TEntity, TRepository>
        where TEntity : EntityBase<TEntity, TRepository>, new()
        where TRepository : RepositoryBase<TEntity, TRepository>, new()
    {
        protected string databasePath;

        /// <summary>
        /// Works on the app's database.
        /// </summary>
        public RepositoryBase()
            : this(Database.DatabaseManager.DatabasePath)
        {
        }

        public RepositoryBase(string databasePath)
        {
            this.databasePath = databasePath;
        }

        public virtual void Add(TEntity entity)
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                Add(db, entity);
            }
        }

        public virtual void Add(ISQLiteConnection db, TEntity entity)
        {
            db.Insert(entity);
        }

        public virtual void Amend(TEntity entity)
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                Amend(db, entity);
            }
        }

        /// <summary>
        /// Writes the whole row, inserting it when no row has its Id.
        /// </summary>
        public virtual void Amend(ISQLiteConnection db, TEntity entity)
        {
            db.InsertOrReplace(entity);
        }

        public virtual void Delete(TEntity entity)
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                Delete(db, entity);
            }
        }

        /// <summary>
        /// Removes the row by its Id.
        /// </summary>
        public virtual void Delete(ISQLiteConnection db, TEntity entity)
        {
            db.Delete(entity);
        }

        public virtual List<TEntity> GetAll(Expression<Func<TEntity, bool>> predicate)
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                return db.Table<TEntity>().Where(predicate).ToList();
            }
        }

        /// <summary>
        /// Null when no row has the key.
        /// </summary>
        public virtual TEntity GetByPK(object pk)
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                return db.Find<TEntity>(pk);
            }
        }

        public TEntity GetById(string id)
        {
            return GetByPK(id);
        }

        /// <summary>
        /// Every row, deleted ones included, so deletions can be synced.
        /// </summary>
        public virtual List<TEntity> GetAllForSync()
        {
            return GetAll(e => true);
        }

        /// <summary>
        /// The rows changed here and not yet synced.
        /// </summary>
        public virtual List<TEntity> GetAllDirty()
        {
            return GetAll(e => e.IsDirty == true);
        }

        public virtual List<TEntity> GetAllExceptDeleted()
        {
            return GetAll(e => e.IsDeleted == false);
        }

        /// <summary>
        /// Opens a connection with a transaction begun on it; the caller commits it with Commit
        /// and disposes it. Disposing it without a commit rolls the transaction back.
        /// </summary>
        public ISQLiteConnection BeginTransaction()
        {
            var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath);
            db.BeginTransaction();
            return db;
        }

        public void Commit(ISQLiteConnection db)
        {
            db.Commit();
        }

        /// <summary>
        /// The LastModified of the stored row with this id; null when the row has never been synced
        /// or is not stored.
        /// </summary>
        public DateTime? GetCurrentLastModified(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                return db.Find<TEntity>(id)?.LastModified;
            }
        }
    }
}
