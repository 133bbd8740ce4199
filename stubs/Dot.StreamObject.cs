// Stand-in for the maker's data layer Dot.StreamObject: a small working replacement over SQLite
// (Mono.Data.Sqlite), with only the members that the screen calls. Every value goes into SQL as a
// parameter; a table or column name only after it was matched against the mapped entity or the
// table's own columns.
using Ixlelin.Framework;
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

// The tests read the rows of a Wxf.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Ixlelin.UserPanel.Tests")]

namespace Dot.StreamObject
{
    public class LogisticException : Exception
    {
        public string Name, Logistic, Refx;

        public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + " " + cLogistic + " " + cRefx)
        {
            Name = cName;
            Logistic = cLogistic;
            Refx = cRefx;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public string Name { get { return ColumnName; } }
    }

    public class EntityObject
    {
        /// <summary>True once the row was read from or written to the database.</summary>
        public bool Verified;
    }

    /// <summary>
    /// One connection to the SQLite file. Writeable holds it open in a transaction until Close;
    /// otherwise each statement opens and closes its own connection. Every reader is closed
    /// before its method returns.
    /// </summary>
    public class StreamContext
    {
        private string _DbName;
        private SqliteConnection _Connection;
        private SqliteTransaction _Transaction;
        // The parameters that ZZQLite.Make() leaves for QueryRows.
        internal IList<object> Parameters = new List<object>();
        // Each table's columns, read once for the life of the context.
        private Dictionary<string, List<VContexts>> _Columns = new Dictionary<string, List<VContexts>>();

        public StreamContext(string cDbName)
        {
            _DbName = cDbName;
        }

        public bool Writeable
        {
            get { return _Transaction != null; }
            set { if (value && _Transaction == null) _Transaction = Connect().BeginTransaction(); }
        }

        public void Commit()
        {
            _Transaction.Commit();
            _Transaction = _Connection.BeginTransaction();
        }

        public void RollBack()
        {
            _Transaction.Rollback();
            _Transaction = _Connection.BeginTransaction();
        }

        public void Close()
        {
            if (_Transaction != null) _Transaction.Rollback();
            _Transaction = null;
            if (_Connection != null) _Connection.Close();
            _Connection = null;
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
        {
            List<object> Values = new List<object>();
            return Read(objCriteria.EntityType, objCriteria.Make(Values), Values).Cast<T>().ToList();
        }

        public void RetrieveEntity(EntityObject objEntity)
        {
            Type objType = objEntity.GetType();
            List<object> Values = new List<object>();
            EntityObject objFound = Read(objType, "SELECT * FROM " + Table(objType) + KeyWhere(objEntity, Values), Values).FirstOrDefault();
            objEntity.Verified = objFound != null;
            if (objFound != null)
                foreach (PropertyInfo objProperty in Mapped(objType)) objProperty.SetValue(objEntity, objProperty.GetValue(objFound));
        }

        public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
        {
            List<object> Values = new List<object>();
            return Read(objCriteria.EntityType, objCriteria.Make(Values), Values).FirstOrDefault();
        }

        /// <summary>UPDATE by primary key when the entity is Verified, else INSERT.</summary>
        public void SaveChanges(EntityObject objEntity)
        {
            List<string> Columns = new List<string>();
            List<object> Values = new List<object>();
            foreach (PropertyInfo objProperty in Mapped(objEntity.GetType()))
            {
                object Value = objProperty.GetValue(objEntity);
                Columns.Add("\"" + Mapping(objProperty).ColumnName + "\"");
                Values.Add(Value is DateTime && (DateTime)Value == DateTime.MinValue ? DBNull.Value : Value);
            }
            string cTable = Table(objEntity.GetType());
            if (objEntity.Verified)
                Execute("UPDATE " + cTable + " SET " + string.Join(", ", Columns.Select((c, i) => c + " = @p" + i)) + KeyWhere(objEntity, Values), Values);
            else
                Execute("INSERT INTO " + cTable + " (" + string.Join(", ", Columns) + ") VALUES (" + string.Join(", ", Columns.Select((c, i) => "@p" + i)) + ")", Values);
            objEntity.Verified = true;
        }

        public void DeleteEntity(EntityObject objEntity)
        {
            List<object> Values = new List<object>();
            Execute("DELETE FROM " + Table(objEntity.GetType()) + KeyWhere(objEntity, Values), Values);
            objEntity.Verified = false;
        }

        internal static List<PropertyInfo> Mapped(Type objType)
        {
            return objType.GetProperties().Where(p => p.IsDefined(typeof(AttributeMapping), true)).ToList();
        }

        internal static AttributeMapping Mapping(PropertyInfo objProperty)
        {
            return (AttributeMapping)objProperty.GetCustomAttributes(typeof(AttributeMapping), true)[0];
        }

        internal static string Table(Type objType)
        {
            return "\"" + Mapping(Mapped(objType)[0]).TableName + "\"";
        }

        /// <summary>The quoted column of Columns that the name (its "TABLE." prefix dropped) is, or "".</summary>
        internal static string Match(IEnumerable<string> Columns, string cName)
        {
            cName = cName.Substring(cName.LastIndexOf('.') + 1);
            string cColumn = Columns.FirstOrDefault(c => string.Equals(c, cName, StringComparison.OrdinalIgnoreCase));
            return cColumn == null ? "" : "\"" + cColumn + "\"";
        }

        /// <summary>The table's own columns: name, and pk over 0 for a primary-key column.</summary>
        internal List<VContexts> Columns(string cTable)
        {
            if (!_Columns.ContainsKey(cTable)) _Columns[cTable] = Rows("SELECT name, pk FROM pragma_table_info(@p0)", cTable);
            return _Columns[cTable];
        }

        private string KeyWhere(EntityObject objEntity, List<object> Values)
        {
            List<string> Keys = new List<string>();
            List<PropertyInfo> Properties = Mapped(objEntity.GetType());
            foreach (VContexts objColumn in Columns(Mapping(Properties[0]).TableName))
            {
                if (objColumn.getInteger("pk") == 0) continue;
                PropertyInfo objProperty = Properties.First(p => Mapping(p).ColumnName == objColumn["name"]);
                Keys.Add("\"" + objColumn["name"] + "\" = @p" + Values.Count);
                Values.Add(objProperty.GetValue(objEntity));
            }
            return " WHERE " + string.Join(" AND ", Keys);
        }

        /// <summary>Reads the rows as entities; NULL reads as "", DateTime.MinValue or 0.</summary>
        private List<EntityObject> Read(Type objType, string cSQL, List<object> Values)
        {
            List<string> Names = new List<string>();
            List<EntityObject> Entitys = new List<EntityObject>();
            List<PropertyInfo> Properties = Mapped(objType);
            foreach (object[] Row in Select(cSQL, Values, Names))
            {
                EntityObject objEntity = (EntityObject)Activator.CreateInstance(objType);
                foreach (PropertyInfo objProperty in Properties)
                {
                    object Value = Row[Names.IndexOf(Mapping(objProperty).ColumnName)];
                    if (Value == DBNull.Value) Value = objProperty.PropertyType == typeof(string) ? "" : Activator.CreateInstance(objProperty.PropertyType);
                    objProperty.SetValue(objEntity, Convert.ChangeType(Value, objProperty.PropertyType));
                }
                objEntity.Verified = true;
                Entitys.Add(objEntity);
            }
            return Entitys;
        }

        /// <summary>The rows as name → text.</summary>
        internal List<VContexts> Rows(string cSQL, params object[] Values)
        {
            List<string> Names = new List<string>();
            List<VContexts> objRows = new List<VContexts>();
            foreach (object[] Row in Select(cSQL, Values, Names))
            {
                VContexts objRow = new VContexts();
                for (int i = 0; i < Names.Count; i++) objRow[Names[i]] = Convert.ToString(Row[i]);
                objRows.Add(objRow);
            }
            return objRows;
        }

        internal List<object[]> Select(string cSQL, IList<object> Values, List<string> Names)
        {
            List<object[]> Rows = new List<object[]>();
            Run(cSQL, Values, delegate (SqliteCommand objCommand)
            {
                using (SqliteDataReader objReader = objCommand.ExecuteReader())
                {
                    for (int i = 0; i < objReader.FieldCount; i++) Names.Add(objReader.GetName(i));
                    while (objReader.Read())
                    {
                        object[] Row = new object[objReader.FieldCount];
                        objReader.GetValues(Row);
                        Rows.Add(Row);
                    }
                }
            });
            return Rows;
        }

        private void Execute(string cSQL, IList<object> Values)
        {
            Run(cSQL, Values, objCommand => objCommand.ExecuteNonQuery());
        }

        private SqliteConnection Connect()
        {
            if (_Connection == null)
            {
                _Connection = new SqliteConnection("Data Source=" + _DbName);
                _Connection.Open();
            }
            return _Connection;
        }

        private void Run(string cSQL, IList<object> Values, Action<SqliteCommand> Work)
        {
            try
            {
                using (SqliteCommand objCommand = Connect().CreateCommand())
                {
                    objCommand.CommandText = cSQL;
                    objCommand.Transaction = _Transaction;
                    for (int i = 0; i < Values.Count; i++) objCommand.Parameters.Add(new SqliteParameter("@p" + i, Values[i]));
                    Work(objCommand);
                }
            }
            finally
            {
                if (_Transaction == null) Close();
            }
        }
    }

    public class CriteriaRetrieve
    {
        internal Type EntityType;
        private Condition _Condition;
        private List<string> _OrderBy = new List<string>();
        /// <summary>Rows read at most; 0 reads every row.</summary>
        public int Top;

        public CriteriaRetrieve(Type objType)
        {
            EntityType = objType;
            _Condition = new Condition(StreamContext.Mapped(objType).Select(p => StreamContext.Mapping(p).ColumnName).ToList());
        }

        /// <summary>The root condition.</summary>
        public Condition NewCondition()
        {
            return _Condition;
        }

        public void OrderBy(string cColumn, bool IsAscending)
        {
            string cName = StreamContext.Match(_Condition.Columns, cColumn);
            if (cName != "") _OrderBy.Add(cName + (IsAscending ? " ASC" : " DESC"));
        }

        internal string Make(List<object> Values)
        {
            string cWhere = _Condition.Make(Values);
            return "SELECT * FROM " + StreamContext.Table(EntityType)
                + (cWhere == "" ? "" : " WHERE " + cWhere)
                + (_OrderBy.Count == 0 ? "" : " ORDER BY " + string.Join(", ", _OrderBy))
                + (Top > 0 ? " LIMIT " + Top : "");
        }
    }

    /// <summary>
    /// A condition's own terms are joined by AND; its child groups are joined to each other by OR,
    /// and that OR to the terms by AND. A column that is empty or not mapped, and a group with no
    /// terms, add nothing.
    /// </summary>
    public class Condition
    {
        internal List<string> Columns;
        private List<string> _Terms = new List<string>();
        private List<object> _Values = new List<object>();
        private List<Condition> _Groups = new List<Condition>();

        internal Condition(List<string> Columns)
        {
            this.Columns = Columns;
        }

        public void Equals(string cColumn, object Value) { Add(cColumn, " = ", Value); }
        public void GreaterThan(string cColumn, object Value) { Add(cColumn, " > ", Value); }
        public void LessThan(string cColumn, object Value) { Add(cColumn, " < ", Value); }
        /// <summary>The column contains the text.</summary>
        public void Expression(string cColumn, string cText) { Add(cColumn, " LIKE ", "%" + cText + "%"); }

        public Condition NewCondition()
        {
            Condition objCondition = new Condition(Columns);
            _Groups.Add(objCondition);
            return objCondition;
        }

        private void Add(string cColumn, string cOperator, object Value)
        {
            string cName = StreamContext.Match(Columns, cColumn);
            if (cName == "") return;
            _Terms.Add(cName + cOperator);
            _Values.Add(Value);
        }

        internal string Make(List<object> Values)
        {
            List<string> Parts = new List<string>();
            for (int i = 0; i < _Terms.Count; i++)
            {
                Parts.Add(_Terms[i] + "@p" + Values.Count);
                Values.Add(_Values[i]);
            }
            List<string> Groups = _Groups.Select(g => g.Make(Values)).Where(s => s != "").ToList();
            if (Groups.Count > 0) Parts.Add("((" + string.Join(") OR (", Groups) + "))");
            return string.Join(" AND ", Parts);
        }
    }

    public class QueryRows
    {
        private StreamContext _Trans;
        private List<object[]> _Rows;
        private int _Index;
        public string CommandText = "";
        /// <summary>Rows read at most; 0 reads every row.</summary>
        public int Top;

        public QueryRows(StreamContext objTrans)
        {
            _Trans = objTrans;
        }

        public void Open()
        {
            _Rows = _Trans.Select(CommandText, _Trans.Parameters, new List<string>());
            if (Top > 0 && _Rows.Count > Top) _Rows.RemoveRange(Top, _Rows.Count - Top);
            _Index = 0;
        }

        public bool EOF { get { return _Index >= _Rows.Count; } }
        public void MoveNext() { _Index++; }
        public object this[int i] { get { return _Rows[_Index][i]; } }
        public void Close() { _Rows = null; }
    }

    /// <summary>Rows of declared columns, each with its PK_DATA; what the grid renders.</summary>
    public class Wxf
    {
        internal List<string> Columns = new List<string>();
        internal List<Dictionary<string, object>> Rows = new List<Dictionary<string, object>>();
        private Dictionary<string, object> _Row;
        public string PK_DATA = "";

        public void XDeclareStart() { Columns.Clear(); Rows.Clear(); }
        public void XDeclare(AttributeMapping objAttribute) { Columns.Add(objAttribute.Name); }
        public void XDeclareFinal() { }

        public void AddNew()
        {
            _Row = new Dictionary<string, object>();
            PK_DATA = "";
        }

        public object this[string cName] { set { _Row[cName] = value; } }

        /// <summary>Keeps the new row.</summary>
        public void Update()
        {
            _Row["PK_DATA"] = PK_DATA;
            Rows.Add(_Row);
        }
    }
}
