/*
 * Business logic for one maintenance screen over CENTERMEntity records keyed by CTR_CODE.
 * Initialize must run first: it copies the base class's transaction, live block and logon id into
 * the helper objects and loads data-access rights for table CENTERM. Search, Retrieves, AddNew,
 * Update and Delete each check a UID02123A document right first. On refusal they add an exception
 * to the entity and return it unchanged. Search streams SQL query rows into a Wxf object,
 * Retrieves picks one record for navigation or lookup, and AddNew, Update and Delete write through
 * base.Trans, with problems collected in _Entity.Exceptions rather than thrown.
 */
using System;
using System.Data;
using System.Web;
using System.Xml.Serialization;
using System.Collections.Generic; 
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Util;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
namespace Ixlelin.UserPanel
{
  /// <summary>
  /// Besides the helpers, the objCondition field is reassigned by Retrieves, Update and Delete, and
  /// the objRetrieveEntity field by Update and Delete, so these hold state from the last such call
  /// on this instance.
  /// </summary>
  public class UID02123AM : BLogic
	{
	  #region ZFILE..
	  private const string ZFILE_NAME = "UID02123AM";
    #endregion 
	  #region IXLELIN_EDITION.....
	  private const string IXLELIN_EDITION = "MIN";     
    #endregion 
       
    #region Define
    /// <summary>
    /// UID_CODE is set in the constructor and the connection fields in Initialize; Default then
    /// asks it for the value of each field.
    /// </summary>
    private Ixlelin.Framework.ZZDefault                 objDefault = new Ixlelin.Framework.ZZDefault();     
    /// <summary>
    /// Loaded by DataAccessRight in Initialize and again in AddNew; it narrows the retrieve, update
    /// and delete conditions and supplies the security codes stamped on new rows.
    /// </summary>
    private Ixlelin.Framework.ZZDataPermission          _DataPermission = new Ixlelin.Framework.ZZDataPermission();
    private Ixlelin.Framework.ZZDocsPermission          _DocsPermission = new Ixlelin.Framework.ZZDocsPermission();
    private Ixlelin.Framework.ZZSetting                 _Setting = new Ixlelin.Framework.ZZSetting();
    /// <summary>
    /// Retrieves declares a local of the same name, so only Update and Delete assign this field.
    /// </summary>
    private CriteriaRetrieve                         objRetrieveEntity = null;
    private Ixlelin.Framework.Util.XConvert             _Convert = new Ixlelin.Framework.Util.XConvert();    
    private List<EntityObject>                       objEntityContainer = null;
    private Condition                                objCondition;		
    #endregion
    #region Constructor
    public UID02123AM()
    {    	
    	objDefault.UID_CODE = "UID02123A";    	
    }
    #endregion   
        
    #region Initial      
    public void Initialize()
    {
      // Must be called after the base class has its transaction, live block and logon id and
      // before any other method, because the helpers work from the copies made here.
      objDefault.ZZLiveBlock = base.ZZLiveBlock;
      objDefault.Trans       = base.Trans;
      objDefault.ZZLOGON_ID  = base.ZZLOGON_ID;
      
      _Convert.ZZLiveBlock = base.ZZLiveBlock;
      _Convert.Trans       = base.Trans;

      _DataPermission.ZZLiveBlock  = base.ZZLiveBlock;
      _DataPermission.Trans        = base.Trans;
      // TABLE_NAME and ZZLOGON_ID are set before DataAccessRight, so the rights it loads are for
      // this table and user.
      _DataPermission.TABLE_NAME   = "CENTERM";
      _DataPermission.ZZLOGON_ID   = base.ZZLOGON_ID;
      _DataPermission.DataAccessRight();
      
      _DocsPermission.ZZLiveBlock = base.ZZLiveBlock;
      _DocsPermission.Trans       = base.Trans;
      
      _Setting.ZZLOGON_ID    = base.ZZLOGON_ID;
      _Setting.Trans         = base.Trans;
    }
    #endregion

    #region Verify...Default
    public UID02123AE Verify(UID02123AE _Entity)
    {            
       // Trimming before the emptiness test makes a code of only spaces count as missing, and the
       // trimmed value is what AddNew later looks up and stores.
       _Entity.CTR_CODE    = _Entity.CTR_CODE.Trim();
       
       if (Util.IsNullOrEmpty(_Entity.CTR_CODE))
       {
           _Entity.Exceptions.Add(new LogisticException("CTR_CODE"   ,"DataMiss", ""));
       }
  
       // CTR_NAME01 is tested as given, without trimming.
       if (Util.IsNullOrEmpty(_Entity.CTR_NAME01))
       {
           _Entity.Exceptions.Add(new LogisticException("CTR_NAME01" ,"DataMiss", ""));
       }
            
       return _Entity; 
    }
    /// <summary>
    /// Verifies each entity in place and returns a new list of the same instances in input order;
    /// an empty input gives an empty list.
    /// </summary>
    public List<UID02123AE> Verify(List<UID02123AE> _Entitys)
    {
       List<UID02123AE> _EntitySelecteds = new List<UID02123AE>();
       foreach (UID02123AE _Entity in _Entitys)
       {
           _EntitySelecteds.Add(Verify(_Entity));
       }  
       return _EntitySelecteds;      
    }

    public UID02123AE Default(UID02123AE _Entity)
    {    
       // Each field is passed with its current value to getDefault, and its return value replaces
       // the field; the same entity instance is changed and returned.
       _Entity.CTR_CODE   = objDefault.getDefault("CTR_CODE"  ,_Entity.CTR_CODE);
       _Entity.CTR_NAME01 = objDefault.getDefault("CTR_NAME01",_Entity.CTR_NAME01);
       _Entity.CTR_ADR01  = objDefault.getDefault("CTR_ADR01" ,_Entity.CTR_ADR01);
       _Entity.CTR_ADR02  = objDefault.getDefault("CTR_ADR02" ,_Entity.CTR_ADR02);
       _Entity.CTR_ADR03  = objDefault.getDefault("CTR_ADR03" ,_Entity.CTR_ADR03);
       _Entity.CTR_ADR04  = objDefault.getDefault("CTR_ADR04" ,_Entity.CTR_ADR04);
       _Entity.CTR_CONT   = objDefault.getDefault("CTR_CONT"  ,_Entity.CTR_CONT  );
       _Entity.CTR_FAX    = objDefault.getDefault("CTR_FAX"   ,_Entity.CTR_FAX   );
       _Entity.CTR_TEL    = objDefault.getDefault("CTR_TEL"   ,_Entity.CTR_TEL   );
       _Entity.CTR_TYPE   = objDefault.getDefault("CTR_TYPE"  ,_Entity.CTR_TYPE  );
       return _Entity; 
    }
    /// <summary>
    /// Like the list Verify, the result holds the same instances as the input, in the same order.
    /// </summary>
    public List<UID02123AE> Default(List<UID02123AE> _Entitys)
    {
       List<UID02123AE> _EntitySelecteds = new List<UID02123AE>();
       foreach (UID02123AE _Entity in _Entitys)
       {
           _EntitySelecteds.Add(Default(_Entity));
       }  
       return _EntitySelecteds;      
    }   
	  #endregion	
    
    #region Search
    public UID02123AE Search(XEventArgs objEventArgs, UID02123AE _Entity)
    {
      if (!_DocsPermission.AccessRight("UID02123A",base.ZZLOGON_ID,"ACCESS"))
      {
          _Entity.Exceptions.Add(new LogisticException("UID02123A", "NotAccessRight",""));
          return _Entity;
      }	    
      ZZSQLStatement QueryStatement  = new ZZSQLStatement();
      QueryStatement.Trans           = base.Trans;
      QueryStatement.UID_CODE        = "UID02123A";
      QueryStatement.ZZLiveBlock     = base.ZZLiveBlock;
      // One row more than objEventArgs.Top is requested, e.g. Top 20 gives 21, and the same limit
      // is later passed to Query.Top.
      QueryStatement.Restrict        = objEventArgs.Top+1;
      
      // Process prepares the QID02123A statement; its oZZQLite builder then takes the three filter
      // pairs T1/V1, T2/V2 and T3/V3 from the event data before Make produces SQLStatement.
      QueryStatement.Process("QID02123A");
      ZZQLite QLite                  = QueryStatement.oZZQLite;
      QLite.AddXWhereClause("",objEventArgs.Data["T1"],objEventArgs.Data["V1"]);      
      QLite.AddXWhereClause("",objEventArgs.Data["T2"],objEventArgs.Data["V2"]);
      QLite.AddXWhereClause("",objEventArgs.Data["T3"],objEventArgs.Data["V3"]);
      QLite.Make();

      QueryRows       Query         = new QueryRows(base.Trans);
      Query.CommandText = QLite.SQLStatement;
      Query.Top = QueryStatement.Restrict;
      Query.Open();
      /* First MUST Declare */
      Wxf  Wxf = new Dot.StreamObject.Wxf();
      // The column layout must be complete, XDeclareStart then one XDeclare per mapping then
      // XDeclareFinal, before any row is added with AddNew.
      Wxf.XDeclareStart();
      
      foreach (AttributeMapping oAttribute in QLite.AttributeMappings) {
        Wxf.XDeclare(oAttribute);
      }
      Wxf.XDeclareFinal();
      
      ZZCOLUMN oZZCOLUMN = new ZZCOLUMN();
      oZZCOLUMN.Trans = base.Trans;
      
      String pk_data = "";
      Object xObj = null;
      int xIndx = 0;
      for (; !Query.EOF; Query.MoveNext()) {
        pk_data = "";
        Wxf.AddNew();
        xIndx = 0;
        // Query columns are read by position, so the order of AttributeMappings must match the
        // column order of the generated SQL.
        foreach (AttributeMapping oAttribute in QLite.AttributeMappings) {
          xObj = Query[xIndx];
          Wxf[oAttribute.Name] = xObj;
          // getDefault loads the metadata for this table and column; PK_COLUMN_BIT then tells
          // whether the column belongs to the key.
          oZZCOLUMN.getDefault(oAttribute.TableName,oAttribute.ColumnName);
          if (oZZCOLUMN.PK_COLUMN_BIT)
          {
            if (pk_data != "")
            {
              pk_data += "|";
            }
            // Each key column is encoded on its own as Base64 of "name=value", joined with "|";
            // key columns A=1 and B=2 give Base64("A=1") + "|" + Base64("B=2"). A null value
            // leaves nothing after the "=".
            pk_data += ZZGeneral.Base64Encoder(oAttribute.ColumnName + "=" + xObj);
          }
          xIndx++;
        }
        // pk_data is cleared at the top of each row, so PK_DATA carries only this row's key
        // columns.
        Wxf.PK_DATA = pk_data;
        Wxf.Update();
      }
      Query.Close();       
      _Entity.Wxf = Wxf;
      return _Entity;
    } 
    #endregion

    #region Retrieve
    public UID02123AE Retrieves(XEventArgs objEventArgs, UID02123AE _Entity)
    {
      if (!_DocsPermission.AccessRight("UID02123A",base.ZZLOGON_ID,"ACCESS"))
      {
          _Entity.Exceptions.Add(new LogisticException("UID02123A", "NotAccessRight",""));
          return _Entity;
      }
      List<UID02123AE> _EntitySelecteds = new List<UID02123AE>();
             
      // This local hides the field of the same name, while the condition built from it is stored
      // in the objCondition field.
      CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(CENTERMEntity));
      objRetrieveEntity.Top = objEventArgs.Top;              
      objCondition      = objRetrieveEntity.NewCondition();  
      
      // OrderBy_ASC sets the base sort on CTR_CODE; LAST and PREV sort the other way, so the row
      // they need comes first.
      bool  OrderBy_ASC = _Setting.getBoolean("ZZOrderByAsc","YES");
      
      switch(objEventArgs.UDEF_CODE) 
      {
        case "FIRST" :
          objRetrieveEntity.OrderBy("CTR_CODE", OrderBy_ASC);
          break;
        case "LAST" :
          objRetrieveEntity.OrderBy("CTR_CODE", !OrderBy_ASC);
          break;        
        // NEXT starts from P_DATA when it is non-empty, otherwise from CTR_CODE. With ascending
        // order and current code "B", the condition CTR_CODE > "B" sorted ascending returns the
        // next higher code first.
        case "NEXT" :
          if (_Entity.P_DATA == "")
          {
            if (OrderBy_ASC)
            {
              objCondition.GreaterThan("CTR_CODE", _Entity.CTR_CODE);
            }
            else
            {
              objCondition.LessThan("CTR_CODE", _Entity.CTR_CODE);
            }
          }
          else
          {
            if (OrderBy_ASC)
            {
              objCondition.GreaterThan("CTR_CODE", _Entity.P_DATA);
            }
            else
            {
              objCondition.LessThan("CTR_CODE", _Entity.P_DATA);
            }
          }
          objRetrieveEntity.OrderBy("CTR_CODE", OrderBy_ASC);
          
          break;        
        // With ascending order and current code "B", CTR_CODE < "B" sorted descending puts the
        // nearest lower code first; with descending order both the test and the sort are reversed.
        case "PREV" :
          if (OrderBy_ASC)
          {
            objCondition.LessThan("CTR_CODE", _Entity.CTR_CODE);
          }
          else
          {
            objCondition.GreaterThan("CTR_CODE", _Entity.CTR_CODE);
          }
          objRetrieveEntity.OrderBy("CTR_CODE", !OrderBy_ASC);
          break;      
        case "CANCEL" :
          objRetrieveEntity.OrderBy("CTR_CODE", OrderBy_ASC);
          break;
        case "LOOKUP" :
          ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
          ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);

          // LOOKUP_COLUMN_NAME may hold several column names separated by ";". When the event data
          // has more than one entry, each column's expression goes into a new child condition from
          // NewCondition; otherwise it is added to the main condition.
          string sColName = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
          string sColData = objEventArgs.Data["LOOKUP_DATA"];
          
          sColName += ";";
          string[] sColNames = sColName.Split(';');
          for (int i = 0; i < sColNames.Length; i++) {
            string sCol = sColNames[i];  
            if (objEventArgs.Data.Count > 1)
            {
              Condition objCondition2 = objCondition.NewCondition();
              objCondition2.Expression(sCol, sColData);  
            }
            else
            {
              objCondition.Expression(sCol, sColData);  
            }
          }
          objRetrieveEntity.OrderBy("CTR_CODE", OrderBy_ASC);
          break;
        // An exact CTR_CODE filter is added only when the code is non-empty; with an empty code
        // there is no filter and the first row in sort order is returned.
        case "ACTIVETAB" :
          if (_Entity.CTR_CODE != "") {
            objCondition.Equals("CTR_CODE"     , _Entity.CTR_CODE    );
          }
          objRetrieveEntity.OrderBy("CTR_CODE", OrderBy_ASC);
          
          break;
        default : 
          
          if (_Entity.CTR_CODE != "") {
            objCondition.Equals("CTR_CODE"     , _Entity.CTR_CODE    );
          }
          objRetrieveEntity.OrderBy("CTR_CODE", OrderBy_ASC);
          break;
      }

      // The access filter is added after the switch, so every navigation case is narrowed by the
      // user's data rights.
      _DataPermission.AccessCondition(objCondition);
      // Only Entitys[0] is used below; objRetrieveEntity.Top bounds how many rows are fetched.
      List<CENTERMEntity> Entitys = base.Trans.RetrieveEntitys<CENTERMEntity>(objRetrieveEntity);
      ZZTrace.Debug(ZFILE_NAME,"...123456..."+"["+Entitys.Count);
      // An empty result maps by navigation code: NEXT gives DataEOF, PREV DataBOF, FIRST and LAST
      // DataBlank, each returning early. LOOKUP and ACTIVETAB leave the entity as it was, and of
      // the other codes only CANCEL changes it, marking it Verified.
      if (Entitys.Count == 0
          && objEventArgs.UDEF_CODE == "NEXT")
      {
          _Entity.Exceptions.Add(new LogisticException("CTR_CODE","DataEOF", "DataEOF"));
          return _Entity;
      }
      else if (Entitys.Count == 0
               && objEventArgs.UDEF_CODE == "PREV")
      {
          _Entity.Exceptions.Add(new LogisticException("CTR_CODE","DataBOF", "DataBOF"));
          return _Entity;
      }
      else if (Entitys.Count == 0 
               && (objEventArgs.UDEF_CODE == "FIRST"
               || objEventArgs.UDEF_CODE == "LAST"))
      {
          _Entity.Exceptions.Add(new LogisticException("CTR_CODE",
                                                       "DataBlank" ,
                                                       "DataBlank"
                                                       ));
          return _Entity;          
      }
      else if (Entitys.Count == 0 
               && objEventArgs.UDEF_CODE == "LOOKUP")
      {}
      else if (Entitys.Count == 0 
               && objEventArgs.UDEF_CODE == "ACTIVETAB") {}
      else if (Entitys.Count == 0)
      {
          if (objEventArgs.UDEF_CODE == "CANCEL")
          {
              _Entity.DATA_STATUS_CODE = "Verified";
          }
      }
      else
      { 
          // The first row in the chosen sort order is copied into the entity, with the add and
          // change dates turned into strings by _Convert.
          CENTERMEntity _Data = Entitys[0];
          ZZTrace.IXLELIN_DEBUG_LOG = true; 
          _Entity.CTR_CODE    = _Data.CTR_CODE   ;
          _Entity.CTR_NAME01  = _Data.CTR_NAME01 ;
          _Entity.CTR_ADR01   = _Data.CTR_ADR01  ;
          _Entity.CTR_ADR02   = _Data.CTR_ADR02  ;
          _Entity.CTR_ADR03   = _Data.CTR_ADR03  ;
          _Entity.CTR_ADR04   = _Data.CTR_ADR04  ;
          _Entity.CTR_CONT    = _Data.CTR_CONT   ;
          _Entity.CTR_FAX     = _Data.CTR_FAX    ;
          _Entity.CTR_TEL     = _Data.CTR_TEL    ;
          _Entity.CTR_TYPE    = _Data.CTR_TYPE   ;
          _Entity.UZADD_DATE  = _Convert.ToDateTimeString(_Data.ZADD_DATE);
          _Entity.UZADD_USER  = _Data.ZADD_USER  ;
          _Entity.UZCHG_DATE  = _Convert.ToDateTimeString(_Data.ZCHG_DATE);
          _Entity.UZCHG_USER  = _Data.ZCHG_USER  ;
          _Entity.USECURITY_CODE1  = _Data.ZSECURITY_CODE1 ;
          _Entity.USECURITY_CODE2  = _Data.ZSECURITY_CODE2 ;
          _Entity.USECURITY_CODE3  = _Data.ZSECURITY_CODE3 ;
          _Entity.USECURITY_CODE4  = _Data.ZSECURITY_CODE4 ;
          _Entity.USECURITY_CODE5  = _Data.ZSECURITY_CODE5 ;
          _Entity.USECURITY_CODE6  = _Data.ZSECURITY_CODE6 ;
          _Entity.USECURITY_RIGHT  = _Data.ZSECURITY_RIGHT ;
          _Entity.DATA_STATUS_CODE = "Verified";
      }
      return _Entity;
    }  
	  #endregion
    #region AddNew..
    public UID02123AE AddNew(UID02123AE _Entity)
    {      
      if (!_DocsPermission.AccessRight("UID02123A",base.ZZLOGON_ID,"ADDNEW"))
      {
          _Entity.Exceptions.Add(new LogisticException("UID02123A", "NotAddnewRight",""));
          return _Entity;
      }
      // ATVT_CODE is set before Verify runs, so the entity returned after a failed check is
      // already marked as an add.
      _Entity.ATVT_CODE = "ADDNEW";      
      _Entity = Verify(_Entity);
      // The count includes any exceptions the entity carried before this call, so those also stop
      // the insert.
      if (_Entity.Exceptions.Count > 0) 
      {
          return _Entity;
      }
      
      CENTERMEntity _Data = new CENTERMEntity();
      ZZHDKeyLib HDKeyLib = new ZZHDKeyLib();  
      HDKeyLib.Trans      = base.Trans;      
      
      _Data.CTR_CODE = _Entity.CTR_CODE;
      // RetrieveEntity looks the row up by the CTR_CODE set just above; Verified true means the
      // code is already stored, which ends the add with DataExist.
      base.Trans.RetrieveEntity(_Data);
      if (_Data.Verified) 
      {
          _Entity.Exceptions.Add(new LogisticException("CTR_CODE", "DataExist", _Entity.CTR_CODE));
          return _Entity;
      }  
      
      _Data.ZADD_DATE            = DateTime.Now;
      _Data.ZADD_USER            = base.ZZLOGON_ID;
      
      // Rights for CENTERM are reloaded here, so the security codes and SECURITY_RIGHT stamped on
      // the new row come from the current ACCESS_AUTH.
      _DataPermission.TABLE_NAME = "CENTERM";
      _DataPermission.DataAccessRight();
      _Data.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
      _Data.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
      _Data.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
      _Data.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
      _Data.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
      _Data.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");      
      _Data.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");      
      
      _Entity.UZADD_DATE    = _Convert.ToDateTimeString(_Data.ZADD_DATE);      
      _Entity.UZADD_USER    = _Data.ZADD_USER   ;
      // ZCHG_DATE and ZCHG_USER are not assigned in this method, so these echo whatever the new
      // CENTERMEntity holds.
      _Entity.UZCHG_DATE    = _Convert.ToDateTimeString(_Data.ZCHG_DATE);
      _Entity.UZCHG_USER    = _Data.ZCHG_USER   ;
      _Entity.USECURITY_CODE1 = _Data.ZSECURITY_CODE1;      
      _Entity.USECURITY_CODE2 = _Data.ZSECURITY_CODE2;      
      _Entity.USECURITY_CODE3 = _Data.ZSECURITY_CODE3;      
      _Entity.USECURITY_CODE4 = _Data.ZSECURITY_CODE4;      
      _Entity.USECURITY_CODE5 = _Data.ZSECURITY_CODE5;      
      _Entity.USECURITY_CODE6 = _Data.ZSECURITY_CODE6;      
      _Entity.USECURITY_RIGHT = _Data.ZSECURITY_RIGHT;
      
     
      _Data.CTR_CODE   = _Entity.CTR_CODE   ;
      _Data.CTR_NAME01 = _Entity.CTR_NAME01 ;
      _Data.CTR_ADR01  = _Entity.CTR_ADR01  ;
      _Data.CTR_ADR02  = _Entity.CTR_ADR02  ;
      _Data.CTR_ADR03  = _Entity.CTR_ADR03  ;
      _Data.CTR_ADR04  = _Entity.CTR_ADR04  ;
      _Data.CTR_CONT   = _Entity.CTR_CONT   ;
      _Data.CTR_FAX    = _Entity.CTR_FAX    ;
      _Data.CTR_TEL    = _Entity.CTR_TEL    ;
      _Data.CTR_TYPE   = _Entity.CTR_TYPE   ;
      // The row is written only after the duplicate check and stamping; DATA_STATUS_CODE is then
      // set to Verified to report success.
      base.Trans.SaveChanges(_Data);
         
      _Entity.DATA_STATUS_CODE = "Verified";
      return _Entity;   
    }    
    #endregion	
	  #region Update
    public UID02123AE Update(UID02123AE _Entity)
    {
      if (!_DocsPermission.AccessRight("UID02123A",base.ZZLOGON_ID,"UPDATE"))
      {
          _Entity.Exceptions.Add(new LogisticException("UID02123A", "NotUpdateRight",""));
          return _Entity;
      }      
      _Entity.ATVT_CODE = "UPDATE";
      // An empty code is recorded here and Verify still runs; the exception count after both
      // decides whether to stop.
      if (_Entity.CTR_CODE == "")
      {
      	  _Entity.Exceptions.Add(new LogisticException("CTR_CODE","DataMiss", ""));
      }             
      _Entity           = Verify(_Entity);
      if (_Entity.Exceptions.Count > 0) {
          return _Entity;
      }      
      
      objRetrieveEntity = new CriteriaRetrieve(typeof(CENTERMEntity));
      objCondition      = objRetrieveEntity.NewCondition();
      objCondition.Equals("CTR_CODE", _Entity.CTR_CODE);
      // UpdateCondition narrows the lookup by the user's update rights. A null or unverified
      // result ends in DataNotFd, whatever the cause.
      _DataPermission.UpdateCondition(objCondition);
      EntityObject    _EntityObject = base.Trans.RetrieveEntity(objRetrieveEntity);            
      
      if (_EntityObject != null)
      {                       
          CENTERMEntity _Data = (CENTERMEntity)_EntityObject;
          if (_Data.Verified)
          {           
            // Change stamps are set before SaveChanges. The audit and security fields are copied
            // back afterwards, so the caller sees the values of the saved row.
            _Data.ZCHG_DATE    = DateTime.Now;
            _Data.ZCHG_USER    = base.ZZLOGON_ID;
            _Data.CTR_CODE     = _Entity.CTR_CODE    ; 
            _Data.CTR_NAME01   = _Entity.CTR_NAME01  ; 
            _Data.CTR_ADR01    = _Entity.CTR_ADR01   ; 
            _Data.CTR_ADR02    = _Entity.CTR_ADR02   ; 
            _Data.CTR_ADR03    = _Entity.CTR_ADR03   ; 
            _Data.CTR_ADR04    = _Entity.CTR_ADR04   ; 
            _Data.CTR_CONT     = _Entity.CTR_CONT    ; 
            _Data.CTR_FAX      = _Entity.CTR_FAX     ; 
            _Data.CTR_TEL      = _Entity.CTR_TEL     ; 
            _Data.CTR_TYPE     = _Entity.CTR_TYPE    ; 
      
            base.Trans.SaveChanges(_Data); 
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(_Data.ZADD_DATE);             
            _Entity.UZADD_USER = _Data.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(_Data.ZCHG_DATE);
            _Entity.UZCHG_USER = _Data.ZCHG_USER;
            _Entity.USECURITY_CODE1 = _Data.ZSECURITY_CODE1;      
            _Entity.USECURITY_CODE2 = _Data.ZSECURITY_CODE2;      
            _Entity.USECURITY_CODE3 = _Data.ZSECURITY_CODE3;      
            _Entity.USECURITY_CODE4 = _Data.ZSECURITY_CODE4;      
            _Entity.USECURITY_CODE5 = _Data.ZSECURITY_CODE5;      
            _Entity.USECURITY_CODE6 = _Data.ZSECURITY_CODE6;      
            _Entity.USECURITY_RIGHT = _Data.ZSECURITY_RIGHT;
            _Entity.DATA_STATUS_CODE = "Verified";
          }
          else
          {
            _Entity.Exceptions.Add(new LogisticException("CTR_CODE","DataNotFd", ""));
          }
      }                                                   
      else 
      {
          _Entity.Exceptions.Add(new LogisticException("CTR_CODE","DataNotFd", ""));
      }        
      
      return _Entity; 
    }		 
	  #endregion
	  #region Delete
    public UID02123AE Delete(UID02123AE _Entity)
    {
      if (!_DocsPermission.AccessRight("UID02123A",base.ZZLOGON_ID,"DELETE"))
      {
          _Entity.Exceptions.Add(new LogisticException("UID02123A", "NotDeleteRight",""));
          return _Entity;
      }                 
      _Entity.ATVT_CODE = "DELETE";      
            
      if (_Entity.CTR_CODE == "") 
      {
          _Entity.Exceptions.Add(new LogisticException("CTR_CODE","DataMiss", ""));
          return _Entity;
      }  
      
      objRetrieveEntity = new CriteriaRetrieve(typeof(CENTERMEntity));
      objCondition      = objRetrieveEntity.NewCondition();
      objCondition.Equals("CTR_CODE", _Entity.CTR_CODE);
      // DeleteCondition narrows the lookup by the user's delete rights before the row is fetched.
      _DataPermission.DeleteCondition(objCondition);
      EntityObject    _EntityObject = base.Trans.RetrieveEntity(objRetrieveEntity);            
      
      if (_EntityObject != null)
      {               
        // Only a verified row is deleted; an unverified one returns DataNotFd at once, and a null
        // result adds the same exception.
        if (_EntityObject.Verified)
        {
          base.Trans.DeleteEntity(_EntityObject);          
        }
        else
        {
          _Entity.Exceptions.Add(new LogisticException("CTR_CODE","DataNotFd", ""));        
          return _Entity;
        }        
      }                                                   
      else 
      {
          _Entity.Exceptions.Add(new LogisticException("CTR_CODE","DataNotFd", ""));
      }      
      return _Entity; 
    }		 
 
	  #endregion
    
    #region UserDefine
    /// <summary>
    /// Returns the entity unchanged, with no access check and no use of objEventArgs.
    /// </summary>
    public UID02123AE UserDefine(XEventArgs objEventArgs, UID02123AE _Entity)
    {  
       return _Entity; 
    }
    #endregion
  }
}
