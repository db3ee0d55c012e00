// Stand-in for the maker's shared library Fenlalio.CommonLibrary: only what Translator calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Common;
using Npgsql;
using NpgsqlTypes;

namespace Fenlalio.CommonLibrary.Entities
{
    /// <summary>
    /// Stores one entity type in one table. A column's property is the one named as the column
    /// without underscores, ignoring case (fallback_language_id: FallBackLanguageId). Every
    /// operation opens its own connection and closes it before it returns, so that it joins the
    /// ambient TransactionScope and never holds two connections at once.
    /// </summary>
    public abstract class EntityRepository
    {
        private readonly Type type;
        private readonly string table;
        private readonly string[] columns;
        private readonly PropertyInfo[] properties;

        protected EntityRepository(Type type, string table, string[] columns)
        {
            this.type = type;
            this.table = table;
            this.columns = new[] { "id", "last_modified_by", "last_modified_on" }.Concat(columns).ToArray();
            properties = this.columns
                .Select(column => type.GetProperty(column.Replace("_", ""), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase))
                .ToArray();
        }

        /// <summary>
        /// Stamps the audit fields, inserts the new entities with one query for their Ids and one
        /// binary COPY, and updates the stored ones.
        /// </summary>
        internal void SaveEntities(IEnumerable<BaseEntity> entities)
        {
            var all = entities.ToList();
            var context = BusinessTransaction.CurrentContext;
            var now = DateTime.UtcNow;
            foreach (var entity in all)
            {
                if (context != null)
                {
                    entity.LastModifiedBy = context.SessionInfo.ResponsibleUser;
                }
                entity.LastModifiedOn = now;
            }
            var created = all.Where(entity => entity.IsNew).ToList();
            var stored = all.Where(entity => !entity.IsNew).ToList();

            using (var connection = Open())
            {
                if (created.Count > 0)
                {
                    TakeIds(connection, created);
                    var sql = "COPY " + table + " (" + string.Join(", ", columns) + ") FROM STDIN (FORMAT BINARY)";
                    using (var importer = connection.BeginBinaryImport(sql))
                    {
                        foreach (var entity in created)
                        {
                            importer.StartRow();
                            foreach (var property in properties)
                            {
                                var value = ToDb(property.GetValue(entity));
                                if (value == DBNull.Value)
                                {
                                    importer.WriteNull();
                                }
                                else
                                {
                                    importer.Write(value, DbTypeOf(property.PropertyType));
                                }
                            }
                        }
                        importer.Complete();
                    }
                }

                var assignments = columns.Skip(1).Select((column, i) => column + " = @p" + (i + 1));
                var update = "UPDATE " + table + " SET " + string.Join(", ", assignments) + " WHERE id = @p0";
                foreach (var entity in stored)
                {
                    using (var command = Command(connection, update, properties.Select(property => property.GetValue(entity)).ToArray()))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        internal void DeleteEntity(BaseEntity entity)
        {
            using (var connection = Open())
            using (var command = Command(connection, "DELETE FROM " + table + " WHERE id = @p0", entity.Id))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The entities whose rows meet the condition, in the order of their Ids; the condition's
        /// values are bound as @p0, @p1 and so on.
        /// </summary>
        protected List<BaseEntity> Select(string condition, object[] values)
        {
            var sql = "SELECT " + string.Join(", ", columns) + " FROM " + table + " WHERE " + condition + " ORDER BY id";
            var result = new List<BaseEntity>();
            using (var connection = Open())
            using (var command = Command(connection, sql, values))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var entity = (BaseEntity)Activator.CreateInstance(type);
                    for (var i = 0; i < properties.Length; i++)
                    {
                        properties[i].SetValue(entity, FromDb(reader.GetValue(i), properties[i].PropertyType));
                    }
                    result.Add(entity);
                }
            }
            return result;
        }

        private void TakeIds(NpgsqlConnection connection, List<BaseEntity> created)
        {
            var sql = "SELECT nextval('" + table + "_id_seq') FROM generate_series(1, @p0)";
            using (var command = Command(connection, sql, created.Count))
            using (var reader = command.ExecuteReader())
            {
                foreach (var entity in created)
                {
                    reader.Read();
                    entity.Id = reader.GetInt64(0);
                }
            }
        }

        private static NpgsqlConnection Open()
        {
            var connection = new NpgsqlConnection(CommonSettings.ConnectionString);
            connection.Open();
            return connection;
        }

        private static NpgsqlCommand Command(NpgsqlConnection connection, string sql, params object[] values)
        {
            var command = new NpgsqlCommand(sql, connection);
            for (var i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("p" + i, ToDb(values[i]));
            }
            return command;
        }

        private static object ToDb(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            return value is Enum ? Convert.ToInt32(value) : value;
        }

        private static object FromDb(object value, Type propertyType)
        {
            if (value == DBNull.Value)
            {
                return null;
            }
            var type = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            return type.IsEnum ? Enum.ToObject(type, value) : value;
        }

        private static NpgsqlDbType DbTypeOf(Type propertyType)
        {
            var type = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            if (type == typeof(string))
            {
                return NpgsqlDbType.Text;
            }
            if (type == typeof(Int64))
            {
                return NpgsqlDbType.Bigint;
            }
            if (type == typeof(bool))
            {
                return NpgsqlDbType.Boolean;
            }
            if (type == typeof(DateTime))
            {
                return NpgsqlDbType.TimestampTz;
            }
            return NpgsqlDbType.Integer;
        }
    }

    /// <summary>
    /// The typed face of a repository, which the entities' own lookups build on.
    /// </summary>
    public class EntityRepository<T> : EntityRepository where T : BaseEntity
    {
        public EntityRepository(string table, params string[] columns)
            : base(typeof(T), table, columns)
        {
        }

        public T GetById(Int64 id)
        {
            return Query("id = @p0", id).FirstOrDefault();
        }

        /// <summary>
        /// The entities whose rows meet the condition; its values are bound as @p0, @p1 and so on.
        /// </summary>
        public List<T> Query(string condition, params object[] values)
        {
            return Select(condition, values).Cast<T>().ToList();
        }

        /// <summary>
        /// Saves the entities in batches; new ones get their Ids.
        /// </summary>
        public void Save(IEnumerable<T> entities)
        {
            SaveEntities(entities);
        }
    }
}
