// Stand-in for the host CMS's data layer (not part of this project): the tables of
// ~/Config/Models/*.xml, each table's rows kept in one file under ~/App_Data/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web;
using System.Xml.Linq;

namespace Thinkment.Data
{
    public enum CriteriaType
    {
        None,
        Equals
    }

    /// <summary>
    /// A node with a name matches a row whose property of that name equals its value; a node
    /// matches when that holds and every node in Criterias matches. Equals is the only comparison.
    /// </summary>
    public class Criteria
    {
        public Criteria(CriteriaType type) : this(type, null, null)
        {
        }

        public Criteria(CriteriaType type, string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; }
        public List<Criteria> Criterias { get; } = new List<Criteria>();

        public void Add(CriteriaType type, string name, object value)
        {
            Criterias.Add(new Criteria(type, name, value));
        }

        internal bool Matches(object row)
        {
            return (Name == null || Equals(ObjectAssistant.Value(row, Name), Value)) && Criterias.TrueForAll(c => c.Matches(row));
        }
    }

    public class Order
    {
        public Order(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class Property
    {
        public int Size { get; set; }
    }

    public class TableObject
    {
        public Dictionary<string, Property> PropertyDict { get; } = new Dictionary<string, Property>();
    }

    public class ObjectManager
    {
        public string TableName { get; set; }
        public Type ObjectType { get; set; }
        public TableObject CurObject { get; } = new TableObject();
    }

    public class ObjectAssistant
    {
        static readonly object sync = new object();

        /// <summary>Table name to table, from every definition file in ~/Config/Models/.</summary>
        public Dictionary<string, ObjectManager> DicForTable()
        {
            var tables = new Dictionary<string, ObjectManager>();
            foreach (string file in Directory.GetFiles(Path.Combine(HttpRuntime.AppDomainAppPath, "Config", "Models"), "*.xml"))
            {
                foreach (XElement t in XDocument.Load(file).Root.Elements("table"))
                {
                    var m = new ObjectManager { TableName = (string)t.Attribute("name"), ObjectType = Type.GetType((string)t.Attribute("type"), true) };
                    foreach (XElement p in t.Elements("property"))
                    {
                        m.CurObject.PropertyDict.Add((string)p.Attribute("name"), new Property { Size = (int)p.Attribute("size") });
                    }
                    tables.Add(m.TableName, m);
                }
            }
            return tables;
        }

        public void Insert(object obj)
        {
            lock (sync)
            {
                string file = FileOf(obj.GetType());
                List<object> rows = Load(file);
                rows.Add(obj);
                Save(file, rows);
            }
        }

        /// <summary>
        /// The rows that match, sorted by the orders, from the row numbered from, count of them
        /// (0 and 0: all), with only the named fields filled (null: all).
        /// </summary>
        public List<T> List<T>(Criteria criteria, Order[] orders, int from, int count, string[] fields)
        {
            IEnumerable<T> rows;
            lock (sync)
            {
                rows = Load(FileOf(typeof(T))).Cast<T>().Where(r => criteria == null || criteria.Matches(r)).ToList();
            }
            if (orders != null && orders.Length > 0)
            {
                IOrderedEnumerable<T> sorted = rows.OrderBy(r => Value(r, orders[0].Name));
                foreach (Order o in orders.Skip(1))
                {
                    sorted = sorted.ThenBy(r => Value(r, o.Name));
                }
                rows = sorted;
            }
            rows = rows.Skip(from);
            if (count > 0)
            {
                rows = rows.Take(count);
            }
            return rows.Select(r => fields == null ? r : Copy(r, (T)Activator.CreateInstance(typeof(T)), fields)).ToList();
        }

        public List<T> List<T>(Criteria criteria, Order[] orders)
        {
            return List<T>(criteria, orders, 0, 0, null);
        }

        public int Count<T>(Criteria criteria)
        {
            return List<T>(criteria, null).Count;
        }

        /// <summary>Writes the named fields of obj onto the stored row with the same ID.</summary>
        public void Update(object obj, string[] fields)
        {
            lock (sync)
            {
                string file = FileOf(obj.GetType());
                List<object> rows = Load(file);
                foreach (object row in rows.Where(r => Equals(Value(r, "ID"), Value(obj, "ID"))))
                {
                    Copy(obj, row, fields);
                }
                Save(file, rows);
            }
        }

        public void DeleteList<T>(Criteria criteria)
        {
            lock (sync)
            {
                string file = FileOf(typeof(T));
                List<object> rows = Load(file);
                rows.RemoveAll(r => criteria == null || criteria.Matches(r));
                Save(file, rows);
            }
        }

        internal static object Value(object row, string name)
        {
            return row.GetType().GetProperty(name).GetValue(row);
        }

        static T Copy<T>(object from, T to, string[] fields)
        {
            foreach (string f in fields)
            {
                to.GetType().GetProperty(f).SetValue(to, Value(from, f));
            }
            return to;
        }

        string FileOf(Type type)
        {
            ObjectManager m = DicForTable().Values.FirstOrDefault(t => t.ObjectType == type);
            if (m == null)
            {
                throw new ArgumentException("No table in ~/Config/Models/ holds " + type.FullName);
            }
            return Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", m.TableName + ".dat");
        }

        static List<object> Load(string file)
        {
            if (!File.Exists(file))
            {
                return new List<object>();
            }
            using (Stream s = File.OpenRead(file))
            {
                return (List<object>)new BinaryFormatter().Deserialize(s);
            }
        }

        static void Save(string file, List<object> rows)
        {
            using (Stream s = File.Create(file))
            {
                new BinaryFormatter().Serialize(s, rows);
            }
        }
    }
}
