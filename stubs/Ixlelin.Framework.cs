// Stand-in for the maker's framework: the services of Ixlelin.Framework that the screen calls.
// The sign-in (live block), the permissions, the settings, captions, defaults, user-defined fields
// and queries each read their own table of stubs/Ixlelin.sql.
using Dot.StreamObject;
using Ixlelin.Framework.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlelin.Framework
{
    /// <summary>Name → text.</summary>
    public class VContexts
    {
        internal Dictionary<string, string> Values = new Dictionary<string, string>();

        public string this[string cName]
        {
            get { return getValue(cName); }
            set { Values[cName] = value; }
        }

        public int Count { get { return Values.Count; } }

        public string getValue(string cName)
        {
            string cValue;
            return Values.TryGetValue(cName, out cValue) && cValue != null ? cValue : "";
        }

        public int getInteger(string cName)
        {
            int iValue;
            int.TryParse(getValue(cName), out iValue);
            return iValue;
        }

        public bool getBoolean(string cName)
        {
            return getValue(cName) == "YES";
        }
    }

    public class XEventArgs
    {
        public string UDEF_CODE = "";
        public string Events = "";
        public string STATUS_CODE = "";
        public string Sender = "";
        public int Top;
        public VContexts Data = new VContexts();
    }

    /// <summary>The sign-in: a live block names its user and language (table ZZLIVE).</summary>
    public class XLiveManagement
    {
        private static XLiveManagement _Instance = new XLiveManagement();
        public string DbName = "";

        public static XLiveManagement getInstance()
        {
            return _Instance;
        }

        /// <summary>LOGON_ID and LOGON_LANG of the live block; empty when it is unknown.</summary>
        public VContexts this[string cLiveBlock]
        {
            get { return new StreamContext(DbName).Rows("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE WHERE LIVE_BLOCK = @p0", cLiveBlock).FirstOrDefault() ?? new VContexts(); }
        }
    }

    public class ZZSetting
    {
        public string ZZLOGON_ID = "";
        public StreamContext Trans;

        /// <summary>The ZZSETTING value, or the default where there is none, is YES.</summary>
        public bool getBoolean(string cCode, string cDefault)
        {
            VContexts objRow = Trans.Rows("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", cCode).FirstOrDefault();
            return (objRow == null ? cDefault : objRow["SETTING_VALUE"]) == "YES";
        }
    }

    public class ZZCaptions
    {
        public string DbName = "";
        private VContexts _Captions = new VContexts();

        public void LoadCaption()
        {
            foreach (VContexts objRow in new StreamContext(DbName).Rows("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
                _Captions[objRow["UID_CODE"] + "." + objRow["LABEL_ID"]] = objRow["CAPTION"];
        }

        /// <summary>The caption, or the label id where there is none.</summary>
        public string Caption(string cUid, string cLabel)
        {
            string cCaption = _Captions[cUid + "." + cLabel];
            return cCaption == "" ? cLabel : cCaption;
        }
    }

    public class ZZDocsPermission
    {
        public string ZZLiveBlock = "";
        public StreamContext Trans;

        public bool AccessRight(string cUid, string cLogonId, string cRight)
        {
            return Trans.Rows("SELECT 1 FROM ZZDOCS_RIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", cUid, cLogonId, cRight).Count > 0;
        }
    }

    /// <summary>The user's data rights on a table (ZZDATA_RIGHT): rows outside his security codes stay unseen.</summary>
    public class ZZDataPermission
    {
        public string ZZLiveBlock = "";
        public string TABLE_NAME = "";
        public string ZZLOGON_ID = "";
        public StreamContext Trans;
        public VContexts ACCESS_AUTH = new VContexts();

        public void DataAccessRight()
        {
            ACCESS_AUTH = Trans.Rows("SELECT * FROM ZZDATA_RIGHT WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, TABLE_NAME).FirstOrDefault() ?? new VContexts();
        }

        public void AccessCondition(Condition objCondition)
        {
            for (int i = 1; i <= 6; i++)
            {
                if (ACCESS_AUTH["SECURITY_CODE" + i] != "") objCondition.Equals("ZSECURITY_CODE" + i, ACCESS_AUTH["SECURITY_CODE" + i]);
            }
        }

        public void UpdateCondition(Condition objCondition) { AccessCondition(objCondition); }
        public void DeleteCondition(Condition objCondition) { AccessCondition(objCondition); }
    }

    public class ZZDefault
    {
        public string UID_CODE = "";
        public string ZZLiveBlock = "";
        public string ZZLOGON_ID = "";
        public StreamContext Trans;

        /// <summary>The ZZDEFAULT value of the column where the value is empty, else the value.</summary>
        public string getDefault(string cColumn, string cValue)
        {
            if (cValue != "") return cValue;
            VContexts objRow = Trans.Rows("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cColumn).FirstOrDefault();
            return objRow == null ? cValue : objRow["DEFAULT_VALUE"];
        }
    }

    /// <summary>The user-defined fields of a screen (ZZCDF), by ORDINAL.</summary>
    public class ZZCDF
    {
        public string UID_CODE = "";
        public StreamContext Trans;
        public List<VContexts> ZZCDFS = new List<VContexts>();

        public void Process()
        {
            ZZCDFS = Trans.Rows("SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
        }
    }

    /// <summary>Builds the buttons of the ';'-separated codes: BASIC gives the toolbar, other codes none.</summary>
    public class ZZBTNS
    {
        public string BTNS_CODE = "";
        public string UID_CODE = "";
        public string BTN_CLASS_CODE = "";
        public string DATA_STATUS_CODE = "";
        public string VIEW_STAGEU_CODE = "";
        public StreamContext Trans;
        public WebBTNS XWebBTNS = new WebBTNS();

        public void Process()
        {
            XWebBTNS = new WebBTNS();
            if (!BTNS_CODE.Split(';').Contains("BASIC")) return;
            XWebBTNS.Add("First", "RETRIEVE;FIRST", "VIEW");
            XWebBTNS.Add("Prev", "RETRIEVE;PREV", "VIEW");
            XWebBTNS.Add("Next", "RETRIEVE;NEXT", "VIEW");
            XWebBTNS.Add("Last", "RETRIEVE;LAST", "VIEW");
            XWebBTNS.Add("New", "DEFAULT", "ADDNEW", "CLEAR");
            if (DATA_STATUS_CODE == "Verified")
            {
                XWebBTNS.Add("Edit", "RETRIEVE", "UPDATE");
                XWebBTNS.Add("Delete", "DELETE", "VIEW");
            }
            XWebBTNS.Add("Save", null, "VIEW");
            XWebBTNS.Add("Cancel", "RETRIEVE;CANCEL", "VIEW");
        }
    }

    public class XOption
    {
        public string UID_CODE = "";
        public StreamContext Trans;
    }

    public class ZZHDKeyLib
    {
        public StreamContext Trans;
    }

    /// <summary>Reads a query's columns (ZZUSQL) into oZZQLite, kept to the rows that the user of ZZLiveBlock may see.</summary>
    public class ZZSQLStatement
    {
        public StreamContext Trans;
        public string UID_CODE = "";
        public string ZZLiveBlock = "";
        public int Restrict;
        public ZZQLite oZZQLite;

        public void Process(string cUsqlCode)
        {
            oZZQLite = new ZZQLite(Trans, Restrict);
            foreach (VContexts objRow in Trans.Rows("SELECT TABLE_NAME, COLUMN_NAME FROM ZZUSQL WHERE USQL_CODE = @p0 ORDER BY ORDINAL", cUsqlCode))
                oZZQLite.AttributeMappings.Add(new AttributeMapping { TableName = objRow["TABLE_NAME"], ColumnName = objRow["COLUMN_NAME"] });
            string cLogonId = XLiveManagement.getInstance()[ZZLiveBlock]["LOGON_ID"];
            if (!new ZZDocsPermission { Trans = Trans }.AccessRight(UID_CODE, cLogonId, "ACCESS")) return;
            ZZDataPermission objPermission = new ZZDataPermission { Trans = Trans, ZZLOGON_ID = cLogonId, TABLE_NAME = oZZQLite.AttributeMappings[0].TableName };
            objPermission.DataAccessRight();
            oZZQLite.Access = new Condition(oZZQLite.Columns());
            objPermission.AccessCondition(oZZQLite.Access);
        }
    }

    public class ZZQLite
    {
        private StreamContext _Trans;
        private int _Restrict;
        private List<string> _Where = new List<string>();
        private List<object> _Values = new List<object>();
        public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
        public string SQLStatement = "";
        /// <summary>The user's security codes; null (no ACCESS right) reads no rows.</summary>
        internal Condition Access;

        internal ZZQLite(StreamContext objTrans, int iRestrict)
        {
            _Trans = objTrans;
            _Restrict = iRestrict;
        }

        internal List<string> Columns()
        {
            return _Trans.Columns(AttributeMappings[0].TableName).Select(c => c["name"]).ToList();
        }

        /// <summary>Nothing when the value is empty; else the columns, each LIKE the value, joined by OR.</summary>
        public void AddXWhereClause(string cTag, string cColumns, string cValue)
        {
            if (cValue == "") return;
            List<string> Names = Columns();
            List<string> Terms = new List<string>();
            foreach (string cColumn in cColumns.Split(';'))
            {
                string cName = StreamContext.Match(Names, cColumn);
                if (cName == "") continue;
                Terms.Add(cName + " LIKE @p" + _Values.Count);
                _Values.Add("%" + cValue + "%");
            }
            if (Terms.Count > 0) _Where.Add("(" + string.Join(" OR ", Terms) + ")");
        }

        public void Make()
        {
            List<string> Names = Columns();
            List<string> Select = AttributeMappings.Select(a => StreamContext.Match(Names, a.ColumnName)).ToList();
            string cAccess = Access == null ? "0 = 1" : Access.Make(_Values);
            if (cAccess != "") _Where.Add("(" + cAccess + ")");
            SQLStatement = "SELECT " + string.Join(", ", Select) + " FROM \"" + AttributeMappings[0].TableName + "\""
                + (_Where.Count == 0 ? "" : " WHERE " + string.Join(" AND ", _Where))
                + " ORDER BY " + Select[0]
                + (_Restrict > 0 ? " LIMIT " + _Restrict : "");
            _Trans.Parameters = _Values;
        }
    }

    public class ZZCOLUMN
    {
        public StreamContext Trans;
        public bool PK_COLUMN_BIT;

        public void getDefault(string cTable, string cColumn)
        {
            PK_COLUMN_BIT = Trans.Columns(cTable).Any(c => c["name"] == cColumn && c.getInteger("pk") > 0);
        }
    }
}
