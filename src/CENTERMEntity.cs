/*
 * Carries the values of one CENTERM row as plain properties. Each property has its own private
 * field, and its getter and setter pass the value straight through with no check, trimming or
 * conversion. Every property carries an AttributeMapping naming table CENTERM and a column spelled
 * exactly like the property. The class reads and writes no database itself; loading, saving and
 * the use of the Verified flag inherited from EntityObject are left to other code. No call order
 * is needed, and no state is shared beyond the instance's own fields.
 */
using Dot.StreamObject;
using System;

namespace Ixlelin.Entity
{
    /// <summary>
    /// Record of the table CENTERM (中心主檔). The string fields start as "" instead of null, and
    /// AttributeMapping ties each property to its column.
    /// </summary>
    public class CENTERMEntity : EntityObject
    {
        private string _CTR_CODE = "";
        /// <summary>
        /// The property's name and its ColumnName are independent strings. Renaming the property
        /// alone keeps it tied to column CTR_CODE, while editing ColumnName alone ties the same
        /// property to another column. The same holds for every property below.
        /// </summary>
        [AttributeMapping(TableName = "CENTERM", ColumnName = "CTR_CODE")]
        public string CTR_CODE
        {
            get { return _CTR_CODE; }
            // The setter accepts null and stores it, so the "" start value is only a default for a
            // new instance, not a guarantee. Code that later reads CTR_CODE can still meet null if
            // a caller assigned it.
            set { this._CTR_CODE = value; }
        }

        private string _CTR_NAME01 = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "CTR_NAME01")]
        public string CTR_NAME01
        {
            get { return _CTR_NAME01; }
            set { this._CTR_NAME01 = value; }
        }

        private string _CTR_ADR01 = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "CTR_ADR01")]
        public string CTR_ADR01
        {
            get { return _CTR_ADR01; }
            set { this._CTR_ADR01 = value; }
        }

        /// <summary>
        /// The address lines are four separate properties, each defaulting to "" on its own.
        /// Nothing joins them or requires one to be filled before another.
        /// </summary>
        private string _CTR_ADR02 = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "CTR_ADR02")]
        public string CTR_ADR02
        {
            get { return _CTR_ADR02; }
            set { this._CTR_ADR02 = value; }
        }

        private string _CTR_ADR03 = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "CTR_ADR03")]
        public string CTR_ADR03
        {
            get { return _CTR_ADR03; }
            set { this._CTR_ADR03 = value; }
        }

        private string _CTR_ADR04 = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "CTR_ADR04")]
        public string CTR_ADR04
        {
            get { return _CTR_ADR04; }
            set { this._CTR_ADR04 = value; }
        }

        private string _CTR_CONT = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "CTR_CONT")]
        public string CTR_CONT
        {
            get { return _CTR_CONT; }
            set { this._CTR_CONT = value; }
        }

        private string _CTR_FAX = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "CTR_FAX")]
        public string CTR_FAX
        {
            get { return _CTR_FAX; }
            set { this._CTR_FAX = value; }
        }

        private string _CTR_TEL = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "CTR_TEL")]
        public string CTR_TEL
        {
            get { return _CTR_TEL; }
            set { this._CTR_TEL = value; }
        }

        private string _CTR_TYPE = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "CTR_TYPE")]
        public string CTR_TYPE
        {
            get { return _CTR_TYPE; }
            set { this._CTR_TYPE = value; }
        }

        /// <summary>
        /// A DateTime field cannot be null and has no initializer here, so a new entity reads
        /// DateTime.MinValue until something assigns it. That value is the only sign of a date
        /// never set; a caller cannot tell it apart from a date deliberately set to MinValue.
        /// </summary>
        private DateTime _ZADD_DATE;
        [AttributeMapping(TableName = "CENTERM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE
        {
            get { return _ZADD_DATE; }
            set { this._ZADD_DATE = value; }
        }

        private string _ZADD_USER = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "ZADD_USER")]
        public string ZADD_USER
        {
            get { return _ZADD_USER; }
            set { this._ZADD_USER = value; }
        }

        /// <summary>
        /// Like ZADD_DATE, this holds DateTime.MinValue until assigned. Neither date is set
        /// automatically when ZADD_USER or ZCHG_USER changes.
        /// </summary>
        private DateTime _ZCHG_DATE;
        [AttributeMapping(TableName = "CENTERM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE
        {
            get { return _ZCHG_DATE; }
            set { this._ZCHG_DATE = value; }
        }

        private string _ZCHG_USER = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER
        {
            get { return _ZCHG_USER; }
            set { this._ZCHG_USER = value; }
        }

        /// <summary>
        /// The six ZSECURITY_CODE properties are independent strings, each starting as "". No rule
        /// here ties them to each other or to ZSECURITY_RIGHT.
        /// </summary>
        private string _ZSECURITY_CODE1 = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1
        {
            get { return _ZSECURITY_CODE1; }
            set { this._ZSECURITY_CODE1 = value; }
        }

        private string _ZSECURITY_CODE2 = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2
        {
            get { return _ZSECURITY_CODE2; }
            set { this._ZSECURITY_CODE2 = value; }
        }

        private string _ZSECURITY_CODE3 = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3
        {
            get { return _ZSECURITY_CODE3; }
            set { this._ZSECURITY_CODE3 = value; }
        }

        private string _ZSECURITY_CODE4 = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4
        {
            get { return _ZSECURITY_CODE4; }
            set { this._ZSECURITY_CODE4 = value; }
        }

        private string _ZSECURITY_CODE5 = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5
        {
            get { return _ZSECURITY_CODE5; }
            set { this._ZSECURITY_CODE5 = value; }
        }

        private string _ZSECURITY_CODE6 = "";
        [AttributeMapping(TableName = "CENTERM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6
        {
            get { return _ZSECURITY_CODE6; }
            set { this._ZSECURITY_CODE6 = value; }
        }

        /// <summary>
        /// As an int without initializer this reads 0 on a new entity. The setter takes any int,
        /// negatives included, with no range enforced.
        /// </summary>
        private int _ZSECURITY_RIGHT;
        [AttributeMapping(TableName = "CENTERM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT
        {
            get { return _ZSECURITY_RIGHT; }
            set { this._ZSECURITY_RIGHT = value; }
        }
    }
}
