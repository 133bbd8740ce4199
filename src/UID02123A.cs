/*
 * Handles page events for one CENTERM record by passing data between the view object _UID02123AV
 * and the model object _UID02123AM. OnInit copies DbName, event data and the logon id from the
 * view, so it has to run before Process, which opens a writable StreamContext on DbName, gives it
 * to the model and then calls base.Process. Each On* handler hands the view's UID02123AE entity to
 * the matching model call and copies the result back only when it reports success, together with
 * the event status and stage; the model's exception list is copied to the view every time. Process
 * records any thrown exception on the view, rolls back, and closes the context in every case.
 * UID02123AE carries the ten mapped CENTERM columns plus status, timestamp, security and audit
 * fields.
 */
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Framework;
using Ixlelin.UserPanel;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// 實作UID02123AC類別, 繼承自BaseAction
    /// </summary>
    public class UID02123AUI : BaseAction
    {
        /// <summary>
        /// Tag passed to every ZZTrace call in this class, so its log lines can be told apart from
        /// other pages.
        /// </summary>
        private const string ZFILE_NAME = "UID02123AC";

        private const string IXLELIN_EDITION = "MIN";
        /// <summary>
        /// Kept as an instance field, so values set on it in OnRetrieve or OnUserDef (UDEF_CODE,
        /// Data entries) stay on it for any later call on the same object.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();
        private UID02123AM _UID02123AM = new UID02123AM();
        WebLookup objWebLookup = new WebLookup();
        private WebOption objWebOption = new WebOption();
        WebCellsPanel oWebWxfPanel = new WebCellsPanel();
        private ZZCaptions _Captions = new ZZCaptions();
        /// <summary>
        /// The view is both the source of the entity and page state and the place where results,
        /// status codes and Exceptions are written back.
        /// </summary>
        private UID02123AV _UID02123AV = new UID02123AV();

        public UID02123AUI()
        {
        }

        /// <summary>
        /// 作為Retrieve時處理的地方
        /// </summary>
        public override void OnRetrieve(string cDefined_Code)
        {
            // Set before branching, so Retrieves sees the requested mode even for codes not
            // handled below, such as "NEXT" from OnDelete.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            // The PICKUP and ACTIVETAB branches write CTR_CODE on this object before it is passed
            // to Retrieves; LOOKUP leaves it as is and sends the search through _XEventArgs.Data
            // instead.
            UID02123AE entity = _UID02123AV.Entity;

            if (cDefined_Code == "LOOKUP")
            {
                // Three lookup modes: an empty option searches CTR_CODE, a specific column name is
                // passed through, and ZZLOOKUP_ANY_COLUMN expands to all columns. Each mode also
                // saves the lookup text and column in ZZPanels under "UID02123A" so ACTIVETAB can
                // restore them.
                if (_UID02123AV.ZZWebOption != "")
                {
                    if (_UID02123AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02123AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02123AV.ZZWebOption;
                        _UID02123AV.ZZPanels["UID02123A", "lookup"] = _UID02123AV.ZZLookup;
                        _UID02123AV.ZZPanels["UID02123A", "column"] = _UID02123AV.ZZWebOption;
                    }
                    else
                    {
                        // Builds a semicolon-joined list with a leading ';', e.g. after two lines
                        // it is ";CENTERM.CTR_CODE;CENTERM.CTR_NAME01"; the ten entries match the
                        // ten CENTERM columns mapped on UID02123AE.
                        string cColumns = "";
                        cColumns += ";CENTERM.CTR_CODE";
                        cColumns += ";CENTERM.CTR_NAME01";
                        cColumns += ";CENTERM.CTR_ADR01";
                        cColumns += ";CENTERM.CTR_ADR02";
                        cColumns += ";CENTERM.CTR_ADR03";
                        cColumns += ";CENTERM.CTR_ADR04";
                        cColumns += ";CENTERM.CTR_CONT";
                        cColumns += ";CENTERM.CTR_FAX";
                        cColumns += ";CENTERM.CTR_TEL";
                        cColumns += ";CENTERM.CTR_TYPE";

                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02123AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cColumns;
                        _UID02123AV.ZZPanels["UID02123A", "lookup"] = _UID02123AV.ZZLookup;
                        // The panel keeps the marker rather than the expanded list, so a restored
                        // ZZWebOption comes back through this branch and the list is rebuilt.
                        _UID02123AV.ZZPanels["UID02123A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02123AV.ZZLookup;
                    // The model gets the bare "CTR_CODE" but the panel stores "CENTERM.CTR_CODE".
                    // After an ACTIVETAB restore ZZWebOption is that non-empty, non-marker value,
                    // so the next LOOKUP takes the specific-column branch with the qualified name.
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "CTR_CODE";
                    _UID02123AV.ZZPanels["UID02123A", "lookup"] = _UID02123AV.ZZLookup;
                    _UID02123AV.ZZPanels["UID02123A", "column"] = "CENTERM.CTR_CODE";
                }
            }
            else if (cDefined_Code == "PICKUP")
            {
                // The splitter uses '|' between items, '=' between name and value, and has
                // DecodeBase64 switched on; only the CTR_CODE item is read, and it becomes the key
                // for Retrieves.
                Spliter oSpliter = new Spliter(_UID02123AV.ZZEventOpts);
                oSpliter.Separator = '|';
                oSpliter.Separatorb = '=';
                oSpliter.DecodeBase64 = true;
                oSpliter.Split();
                entity.CTR_CODE = oSpliter["CTR_CODE"];
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // Restores the lookup text, column, stage, view status and record key saved under
                // "UID02123A", so the retrieval after a tab switch works on the same state as
                // before it.
                _UID02123AV.ZZLookup = _UID02123AV.ZZPanels["UID02123A", "lookup"];
                _UID02123AV.ZZWebOption = _UID02123AV.ZZPanels["UID02123A", "column"];
                _UID02123AV.ZZEventStage = _UID02123AV.ZZPanels["UID02123A", "stage"];
                oWebWxfPanel.VIEW_STATUS = _UID02123AV.ZZPanels.getVContexts("UID02123A", "view_status");
                entity.CTR_CODE = _UID02123AV.ZZPanels["UID02123A", "XCTR_CODE"];
            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
            // Retrieves receives both the event args (mode and lookup data) and the entity; its
            // result carries DATA_STATUS_CODE and the Exceptions list.
            UID02123AE retEntity = _UID02123AM.Retrieves(_XEventArgs, entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + retEntity.DATA_STATUS_CODE);
            foreach (LogisticException exp in retEntity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + exp.Name + " - " + exp.Logistic + " - " + exp.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + retEntity.Exceptions.Count);

            ZZTrace.Debug(ZFILE_NAME, retEntity.CTR_CODE);

            // Both branches apply the same rule: only a "Verified" result replaces the view's
            // entity and sets status and stage. Any other status, including the entity's default
            // "Unproven", leaves the view showing its previous record.
            if (cDefined_Code == "LOOKUP")
            {
                if (retEntity.DATA_STATUS_CODE == "Verified")
                {
                    _UID02123AV.Entity = retEntity;
                    _UID02123AV.ZZVIEW_STATUS_CODE = _UID02123AV.ZZEventStatus;
                    _UID02123AV.ZZVIEW_STAGEU_CODE = _UID02123AV.ZZEventStage;
                }
            }
            else
            {
                if (retEntity.DATA_STATUS_CODE == "Verified")
                {
                    _UID02123AV.Entity = retEntity;
                    _UID02123AV.ZZVIEW_STATUS_CODE = _UID02123AV.ZZEventStatus;
                    _UID02123AV.ZZVIEW_STAGEU_CODE = _UID02123AV.ZZEventStage;
                }
            }

            // Copied whether or not the result was verified, so the model's messages reach the
            // view even when the entity is not replaced.
            _UID02123AV.Exceptions = retEntity.Exceptions;
        }

        /// <summary>
        /// 處理Default動作
        /// </summary>
        public override void OnDefault()
        {
            // Success means an empty Exceptions list. Only then is the transaction committed and
            // the view updated; otherwise the view keeps its entity and Process still closes the
            // context.
            UID02123AE retEntity = _UID02123AM.Default(_UID02123AV.Entity);

            if (retEntity.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02123AV.Entity = retEntity;
                _UID02123AV.ZZVIEW_STATUS_CODE = _UID02123AV.ZZEventStatus;
                _UID02123AV.ZZVIEW_STAGEU_CODE = _UID02123AV.ZZEventStage;
            }

            _UID02123AV.Exceptions = retEntity.Exceptions;
        }

        /// <summary>
        /// 處理Update動作
        /// </summary>
        public override void OnUpdate()
        {
            // Same commit-on-no-exceptions pattern as OnDefault, with the returned status and each
            // exception traced first.
            UID02123AE retEntity = _UID02123AM.Update(_UID02123AV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + retEntity.DATA_STATUS_CODE);
            foreach (LogisticException exp in retEntity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + exp.Name + " - " + exp.Logistic + " - " + exp.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + retEntity.Exceptions.Count);

            if (retEntity.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02123AV.Entity = retEntity;
                _UID02123AV.ZZVIEW_STATUS_CODE = _UID02123AV.ZZEventStatus;
                _UID02123AV.ZZVIEW_STAGEU_CODE = _UID02123AV.ZZEventStage;
            }

            _UID02123AV.Exceptions = retEntity.Exceptions;
        }

        /// <summary>
        /// 處理AddNew動作
        /// </summary>
        public override void OnAddNew()
        {
            // Same pattern as OnUpdate, using the model's AddNew on the view's entity.
            UID02123AE retEntity = _UID02123AM.AddNew(_UID02123AV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + retEntity.DATA_STATUS_CODE);
            foreach (LogisticException exp in retEntity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + exp.Name + " - " + exp.Logistic + " - " + exp.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + retEntity.Exceptions.Count);

            if (retEntity.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02123AV.Entity = retEntity;
                _UID02123AV.ZZVIEW_STATUS_CODE = _UID02123AV.ZZEventStatus;
                _UID02123AV.ZZVIEW_STAGEU_CODE = _UID02123AV.ZZEventStage;
            }

            _UID02123AV.Exceptions = retEntity.Exceptions;
        }

        /// <summary>
        /// 處理Delete動作
        /// </summary>
        public override void OnDelete()
        {
            // After a successful delete and commit, OnRetrieve("NEXT") runs on the same context.
            // "NEXT" matches none of its branches, so the view's current entity goes to Retrieves
            // unchanged, and the view is replaced only if the result is Verified.
            UID02123AE retEntity = _UID02123AM.Delete(_UID02123AV.Entity);

            if (retEntity.Exceptions.Count == 0)
            {
                Trans.Commit();
                OnRetrieve("NEXT");
                _UID02123AV.ZZVIEW_STATUS_CODE = _UID02123AV.ZZEventStatus;
                _UID02123AV.ZZVIEW_STAGEU_CODE = _UID02123AV.ZZEventStage;
            }

            // This overwrites the Exceptions list that the OnRetrieve("NEXT") call set, so after a
            // successful delete the view shows the Delete result's exceptions.
            _UID02123AV.Exceptions = retEntity.Exceptions;
        }

        /// <summary>
        /// 處理UserDef動作
        /// </summary>
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {
            // Packs the defined code, action code, current view status and sender "UID02123A" into
            // the shared event args for UserDefine. Unlike the other handlers, this one does not
            // call Trans.Commit.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02123AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02123A";
            UID02123AE retEntity = _UID02123AM.UserDefine(_XEventArgs, _UID02123AV.Entity);

            if (retEntity.Exceptions.Count == 0)
            {
                _UID02123AV.Entity = retEntity;
                _UID02123AV.ZZVIEW_STATUS_CODE = _UID02123AV.ZZEventStatus;
                _UID02123AV.ZZVIEW_STAGEU_CODE = _UID02123AV.ZZEventStage;
                // Traced only when the model reported no exceptions.
                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }

            _UID02123AV.Exceptions = retEntity.Exceptions;
        }

        /// <summary>
        /// 作為動作處理共用的程式檔
        /// </summary>
        public override void Process()
        {
            try
            {
                // A new writable context is created on every Process call and shared with the
                // model. Trans and ZZLiveBlock are assigned before Initialize is called.
                Trans = new StreamContext(DbName);
                Trans.Writeable = true;
                _UID02123AM.Trans = Trans;
                _UID02123AM.ZZLiveBlock = _UID02123AV.ZZLiveBlock;
                _UID02123AM.Initialize();

                // Runs after the context is set up; the handlers that call Trans.Commit and the
                // model calls depend on the Trans assigned above.
                base.Process();
                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException exception)
            {
                // Business exceptions go to the view as thrown; a failure during rollback is only
                // logged, so the finally block still closes the context.
                _UID02123AV.Exceptions.Add(exception);
                ZZTrace.Error(ZFILE_NAME, exception);
                //Roll Back Transaction
                try
                {
                    Trans.RollBack();
                }
                catch (Exception exceptionRoll)
                {
                    ZZTrace.Error(ZFILE_NAME, exceptionRoll);
                }
            }
            catch (Exception exception)
            {
                // Other errors are added to the view as well, then logged and rolled back like
                // business errors.
                _UID02123AV.Exceptions.Add(new LogisticException("UID02123A", exception.Message, ""));
                // Non-business exceptions were wrapped above with the sender "UID02123A" and their
                // message, so the view only ever holds LogisticException objects.
                ZZTrace.Error(ZFILE_NAME, exception);
                try
                {
                    Trans.RollBack();
                }
                catch (Exception exceptionRoll)
                {
                    ZZTrace.Error(ZFILE_NAME, exceptionRoll);
                }
            }
            finally
            {
                // Runs on success and on failure, so every context opened above is closed,
                // including after a commit.
                Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        /// <summary>
        /// 作為Render時初始化的地方
        /// </summary>
        public override void OnInit(HttpContext objHttpContext)
        {
            // The view is initialised from the HTTP context first, because DbName, ZZEventArgs,
            // the status code and the logon id are read from it on the next lines.
            _UID02123AV.OnInit(objHttpContext);

            // Process opens its StreamContext on this value, so it must be set before Process
            // runs.
            DbName = _UID02123AV.DbName;
            ZZEventArgs = _UID02123AV.ZZEventArgs; 
            ZZVIEW_STATUS_CODE = _UID02123AV.ZZVIEW_STATUS_CODE;
            _UID02123AM.ZZLOGON_ID = _UID02123AV.ZZLOGON_ID;
            // Called last, after the values above have been copied out of the view.
            _UID02123AV.setValue();
        }

        /// <summary>
        /// 作為畫面Render時的處理程式
        /// </summary>
        public override void Render(HtmlTextWriter objTextWriter)
        {
            // getValue is called before the view renders its output.
            _UID02123AV.getValue();
            _UID02123AV.Render(objTextWriter);
        }
    }

    /// <summary>
    /// Entity for one CENTERM row: only the ten properties with AttributeMapping name table
    /// columns. The remaining members hold status, timestamps, security and audit values, and all
    /// string fields start as "" rather than null.
    /// </summary>
    public class UID02123AE : EntityObject
    {
        //中心主檔
        private string _CTR_CODE = "";
        /// <summary>
        /// CTR_CODE is the key: it is set by the PICKUP and ACTIVETAB retrievals and is the only
        /// value encoded into PK_DATA.
        /// </summary>
        [AttributeMapping(TableName = "CENTERM", ColumnName = "CTR_CODE")]
        public string CTR_CODE
        {
            get { return _CTR_CODE; }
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
        /// Public field that starts empty; each handler treats Count == 0 as success, and
        /// OnRetrieve logs each entry's Name, Logistic and Refx.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();
        private string _DATA_ATVT_CODE = "";
        /// <summary>
        /// Starts as "Unproven"; OnRetrieve accepts a returned entity only when the model has set
        /// this to "Verified".
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { this._DATA_STATUS_CODE = value; }
        }

        public string DATA_ATVT_CODE //資料異動時間 格式為: yyyyMMddHHmmss
        {
            get { return _DATA_ATVT_CODE; }
            set { this._DATA_ATVT_CODE = value; }
        }
        private string _ATVT_CODE = "";
        public string ATVT_CODE //連續資料異動時間 格式為: yyyyMMddHHmmss
        {
            get { return _ATVT_CODE; }
            set { this._ATVT_CODE = value; }
        }
        private string _P_DATA = "";
        public string P_DATA //參考資料
        {
            get { return _P_DATA; }
            set { this._P_DATA = value; }
        }
        /// <summary>
        /// Each entity gets its own Wxf instance unless one is assigned through the setter.
        /// </summary>
        private Wxf _Wxf = new Wxf();
        public Wxf Wxf
        {
            get { return _Wxf; }
            set { this._Wxf = value; }
        }
        public string PK_DATA
        {
            // Computed on every read with no setter: the text "CTR_CODE=" plus the key is
            // Base64-encoded, e.g. an empty key encodes just "CTR_CODE=".
            get { return ZZGeneral.Base64Encoder("CTR_CODE=" + CTR_CODE); }
        }

        private string _USECURITY_CODE1 = "";
        public string USECURITY_CODE1
        {
            get { return _USECURITY_CODE1; }
            set { this._USECURITY_CODE1 = value; }
        }
        private string _USECURITY_CODE2 = "";
        public string USECURITY_CODE2
        {
            get { return _USECURITY_CODE2; }
            set { this._USECURITY_CODE2 = value; }
        }
        private string _USECURITY_CODE3 = "";
        public string USECURITY_CODE3
        {
            get { return _USECURITY_CODE3; }
            set { this._USECURITY_CODE3 = value; }
        }
        private string _USECURITY_CODE4 = "";
        public string USECURITY_CODE4
        {
            get { return _USECURITY_CODE4; }
            set { this._USECURITY_CODE4 = value; }
        }
        private string _USECURITY_CODE5 = "";
        public string USECURITY_CODE5
        {
            get { return _USECURITY_CODE5; }
            set { this._USECURITY_CODE5 = value; }
        }
        private string _USECURITY_CODE6 = "";
        public string USECURITY_CODE6
        {
            get { return _USECURITY_CODE6; }
            set { this._USECURITY_CODE6 = value; }
        }
        /// <summary>
        /// Defaults to 50, while the six security code strings default to "".
        /// </summary>
        private int _USECURITY_RIGHT = 50;
        public int USECURITY_RIGHT
        {
            get { return _USECURITY_RIGHT; }
            set { this._USECURITY_RIGHT = value; }
        }

        /// <summary>
        /// The four audit fields are plain strings with no column mapping and default to "".
        /// </summary>
        private string _UZADD_DATE = "";
        public string UZADD_DATE
        {
            get { return _UZADD_DATE; }
            set { this._UZADD_DATE = value; }
        }
        private string _UZADD_USER = "";
        public string UZADD_USER
        {
            get { return _UZADD_USER; }
            set { this._UZADD_USER = value; }
        }
        private string _UZCHG_DATE = "";
        public string UZCHG_DATE
        {
            get { return _UZCHG_DATE; }
            set { this._UZCHG_DATE = value; }
        }
        private string _UZCHG_USER = "";
        public string UZCHG_USER
        {
            get { return _UZCHG_USER; }
            set { this._UZCHG_USER = value; }
        }
    }
}
