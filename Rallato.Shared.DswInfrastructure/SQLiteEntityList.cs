using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rallato.Persist;

namespace Rallato.Shared.DswInfrastructure
{
    /// <summary>
    /// Rows of one table of the conversion file, one a T: its columns are T's properties that carry
    /// a ColumnMapping, by the mapped name.
    /// </summary>
    public class SQLiteEntityList<T>
    {
        private readonly string _table;
        private readonly bool _replaceOnSave;
        private readonly List<T> _entities = new List<T>();
        private readonly List<T> _added = new List<T>();
        private static readonly List<KeyValuePair<string, PropertyInfo>> Columns = typeof(T).GetProperties()
            .Select(p => new KeyValuePair<string, PropertyInfo>(p.GetCustomAttribute<ColumnMappingAttribute>()?.Name, p))
            .Where(c => c.Key != null).ToList();

        /// <summary>
        /// With replaceOnSave the table holds exactly the list after SaveData; else SaveData adds the
        /// entities added since the last load or save.
        /// </summary>
        public SQLiteEntityList(string table, bool replaceOnSave)
        {
            _table = table;
            _replaceOnSave = replaceOnSave;
        }

        public IList<T> Entities
        {
            get { return _entities; }
        }

        public void CreateTable()
        {
            SQLiteHelper.ExecuteQuery("CREATE TABLE IF NOT EXISTS " + _table + " (" + string.Join(", ", Columns.Select(c => c.Key)) + ")");
        }

        public void AddEntity(T entity)
        {
            _entities.Add(entity);
            _added.Add(entity);
        }

        public void LoadData()
        {
            _entities.Clear();
            _added.Clear();
            using (var command = SQLiteHelper.CreateCommand("SELECT " + string.Join(", ", Columns.Select(c => c.Key)) + " FROM " + _table, null, null))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object entity = Activator.CreateInstance(typeof(T));
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        PropertyInfo property = Columns[i].Value;
                        if (!reader.IsDBNull(i) && property.CanWrite)
                        {
                            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                            property.SetValue(entity, Convert.ChangeType(reader.GetValue(i), type));
                        }
                    }
                    _entities.Add((T)entity);
                }
            }
        }

        public void SaveData()
        {
            if (_replaceOnSave)
            {
                SQLiteHelper.ExecuteQuery("DELETE FROM " + _table);
            }
            string insert = "INSERT INTO " + _table + " (" + string.Join(", ", Columns.Select(c => c.Key)) + ") VALUES ("
                + string.Join(", ", Columns.Select((c, i) => "@p" + i)) + ")";
            string[] names = Columns.Select((c, i) => "@p" + i).ToArray();
            foreach (T entity in _replaceOnSave ? _entities : _added)
            {
                using (var command = SQLiteHelper.CreateCommand(insert, names, Columns.Select(c => c.Value.GetValue(entity)).ToArray()))
                {
                    command.ExecuteNonQuery();
                }
            }
            _added.Clear();
        }
    }
}
