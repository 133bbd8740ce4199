/*
 * Drives one web screen for CENTERM records. OnInit builds the parts of the screen: a tab panel
 * set, a quick-lookup box with a column chooser, an XForm of ten text fields plus database-defined
 * extra fields and permission-gated read-only captions, and a paged grid. All of these share one
 * StreamContext and are handed to a Window. setValue copies the form's text into the entity and
 * getValue copies the entity back into the controls. Render builds three toolbars, pushes the view
 * status and stage into the status store, the window and the grid, turns the lookup text into a
 * grid filter, and renders the window. OnInit must run before the other methods, because it
 * creates Trans, oXForm and the panel set that they use.
 */
using Dot.StreamObject;

using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

using ZZGeneral = Ixlelin.Framework.Util.ZZGeneral;
using ZZSetting = Ixlelin.Framework.ZZSetting;
using ZZCaptions = Ixlelin.Framework.ZZCaptions;
using ZZCDF = Ixlelin.Framework.ZZCDF;
using ZZBTNS = Ixlelin.Framework.ZZBTNS;
using ZZDocsPermission = Ixlelin.Framework.ZZDocsPermission;
using XOption = Ixlelin.Framework.XOption;

// Entity :: CENTERM
namespace Ixlelin.UserPanel {

	/// <summary>
	/// Holds every control of the screen as a field so that OnInit can lay the controls out once
	/// and setValue, getValue and Render can reach the same instances later.
	/// </summary>
	public class UID02123AV {
		/// <summary>
		/// Source tag passed to every ZZTrace call in this class.
		/// </summary>
		private const string ZFILE_NAME = "UID02123AV";
		/// <summary>
		/// Edition code handed to the grid through ZZMUKI_EDITION in OnInit.
		/// </summary>
		private const string IXLELIN_EDITION = "MIN";

		private XForm oXForm;
		/// <summary>
		/// Public list of exceptions; Render assigns this same list object to the window, so
		/// entries the window adds are visible here.
		/// </summary>
		public List<Dot.StreamObject.LogisticException> Exceptions = new List<Dot.StreamObject.LogisticException>();
		/// <summary>
		/// Null until OnInit creates it from DbName. After that the converter, permission checker,
		/// tab builder, lookup, option, dependency and custom-field loaders, toolbars, grid and
		/// window all receive this one instance.
		/// </summary>
		private StreamContext Trans;

		/// <summary>
		/// Starts as an empty panel set. OnInit replaces it with the panels built by dbTab, and
		/// getValue and Render write keyed slots into whatever instance is current.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels();
		private XEventArgs objXEventArgs = new XEventArgs();
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		
		/// <summary>
		/// Keyed string store loaded from the HttpContext in OnInit. OnInit reads the event,
		/// language and view values from it, setValue reads IsPostBack, and Render writes the view
		/// codes back and gives the whole store to the window.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus();
		/// <summary>
		/// Quick-lookup search text; its Text is exposed as ZZLookup and, together with the option,
		/// decides the grid filter in Render.
		/// </summary>
		private WebLookup _WebLookup = new WebLookup();
		/// <summary>
		/// Column chooser for the lookup, filled in OnInit with an optional any-column entry plus
		/// one entry per CENTERM column; its Text is exposed as ZZWebOption.
		/// </summary>
		private WebOption _WebOption = new WebOption();
		private Window oWindow = new Window();
		private WebBTNS objWebBTNS = new WebBTNS();
		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();

		private String _ATVT_CODE = "";
		/// <summary>
		/// Screen code; OnInit reassigns the same value and writes it into the status store, the
		/// form, the loaders and the grid.
		/// </summary>
		private String UID_CODE = "UID02123A";
		private string _DbName = "";
		/// <summary>
		/// Defaults to "NONE". Render's toolbars take the entity's DATA_STATUS_CODE rather than
		/// this field.
		/// </summary>
		private string _DATA_STATUS_CODE = "NONE";
		private String _LOGON_LANG = "";		
		private string _ZZLiveBlock = "";
		private string _ZZEventOpts = "";
		private string _ZZVIEW_STATUS_CODE = "";
		private string _ZZVIEW_STAGEU_CODE = "";
		private string _ZZEventStatus = "";
		private string _ZZEventStage = "";
		private String _ZZEventArgs = "";
		private string _ZZLOGON_ID = "";

		private XConvert _Convert = new XConvert();
		private ZZCaptions _Captions = new ZZCaptions();

		/// <summary>
		/// Record shown on the screen; setValue fills it from the controls and getValue fills the
		/// controls from it.
		/// </summary>
		private UID02123AE _UID02123AEntity = new UID02123AE();
		
		/// <summary>
		/// Read-only captions for the security codes, rights, stage and audit columns. They are
		/// attached to the form only when the access check in OnInit passes, but getValue sets
		/// their Text either way.
		/// </summary>
		private WebCaption objCENTERM_USECURITY_CODE1 = new WebCaption();
		private WebCaption objCENTERM_USECURITY_CODE2 = new WebCaption();
		private WebCaption objCENTERM_USECURITY_CODE3 = new WebCaption();
		private WebCaption objCENTERM_USECURITY_CODE4 = new WebCaption();
		private WebCaption objCENTERM_USECURITY_CODE5 = new WebCaption();
		private WebCaption objCENTERM_USECURITY_CODE6 = new WebCaption();
		private WebCaption objCENTERM_UZADD_DATE = new WebCaption();
		private WebCaption objCENTERM_UZADD_USER = new WebCaption();
		private WebCaption objCENTERM_UZCHG_DATE = new WebCaption();
		private WebCaption objCENTERM_UZCHG_USER = new WebCaption();
		private WebCaption objCENTERM_USECURITY_RIGHT = new WebCaption();
		private WebCaption objCENTERM_USTAGE_CODE = new WebCaption();
		/// <summary>
		/// Hidden box always placed on the form. Its Index 102002 falls between those of CTR_CODE
		/// (102000) and CTR_NAME01 (103000).
		/// </summary>
		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
		/// <summary>
		/// Caption always attached, carrying the screen code as its text.
		/// </summary>
		private WebCaption objCENTERM_XUID_CODE = new WebCaption();
		/// <summary>
		/// Collects each component OnInit builds from the custom-field rows, in the same order they
		/// are added to the form.
		/// </summary>
		private List<AComponent> _ZZCDFElect = new List<AComponent> ();
		
		/// <summary>
		/// The ten editable CENTERM fields; OnInit sets their layout and edit status, and their
		/// Text is what setValue and getValue move to and from the entity.
		/// </summary>
		private WebTextBox objCENTERM_CTR_CODE = new WebTextBox();
		private WebTextBox objCENTERM_CTR_NAME01 = new WebTextBox();
		private WebTextBox objCENTERM_CTR_ADR01 = new WebTextBox();
		private WebTextBox objCENTERM_CTR_ADR02 = new WebTextBox();
		private WebTextBox objCENTERM_CTR_ADR03 = new WebTextBox();
		private WebTextBox objCENTERM_CTR_ADR04 = new WebTextBox();
		private WebTextBox objCENTERM_CTR_CONT = new WebTextBox();
		private WebTextBox objCENTERM_CTR_FAX = new WebTextBox();
		private WebTextBox objCENTERM_CTR_TEL = new WebTextBox();
		private WebTextBox objCENTERM_CTR_TYPE = new WebTextBox();

		/// <summary>
		/// Copies each text box into the matching entity property through _Convert.ToString. Only
		/// the ten editable fields are read; custom-field components and captions are not copied.
		/// </summary>
		public void setValue ()	{
			_UID02123AEntity.CTR_CODE = _Convert.ToString (objCENTERM_CTR_CODE.Text);
			// When the status store has no IsPostBack value, a non-empty lnk_CENTERM_CTR_CODE
			// request value overrides the box. For example, a request carrying
			// lnk_CENTERM_CTR_CODE=C001 with an empty box still gives the entity the key C001. An
			// empty request value keeps the box text.
			if ( _STATUS_DATA["IsPostBack"] == "" ) {
				if (ZZGeneral.XRequest ("lnk_CENTERM_CTR_CODE") != "")
					_UID02123AEntity.CTR_CODE = ZZGeneral.XRequest ("lnk_CENTERM_CTR_CODE");
			}
			 
			_UID02123AEntity.CTR_NAME01 = _Convert.ToString (objCENTERM_CTR_NAME01.Text);
			 
			_UID02123AEntity.CTR_ADR01 = _Convert.ToString (objCENTERM_CTR_ADR01.Text);
			 
			_UID02123AEntity.CTR_ADR02 = _Convert.ToString (objCENTERM_CTR_ADR02.Text);
			 
			_UID02123AEntity.CTR_ADR03 = _Convert.ToString (objCENTERM_CTR_ADR03.Text);
			 
			_UID02123AEntity.CTR_ADR04 = _Convert.ToString (objCENTERM_CTR_ADR04.Text);
			 
			_UID02123AEntity.CTR_CONT = _Convert.ToString (objCENTERM_CTR_CONT.Text);
			 
			_UID02123AEntity.CTR_FAX = _Convert.ToString (objCENTERM_CTR_FAX.Text);
			 
			_UID02123AEntity.CTR_TEL = _Convert.ToString (objCENTERM_CTR_TEL.Text);
			 
			_UID02123AEntity.CTR_TYPE = _Convert.ToString (objCENTERM_CTR_TYPE.Text);
			
		}
		
		/// <summary>
		/// Reverse of setValue: copies the entity into the ten editable boxes and into the
		/// read-only captions, so it must run after the entity is loaded and before Render.
		/// </summary>
		public void getValue () {
			
			// Also publishes the code in the panel set under the UID02123A / XCTR_CODE slot,
			// separately from the text box.
			objWebPanels["UID02123A", "XCTR_CODE"] = _Convert.ToString (_UID02123AEntity.CTR_CODE);
			 
			objCENTERM_CTR_CODE.Text = _Convert.ToString (_UID02123AEntity.CTR_CODE);
			 
			objCENTERM_CTR_NAME01.Text = _Convert.ToString (_UID02123AEntity.CTR_NAME01);
			 
			objCENTERM_CTR_ADR01.Text = _Convert.ToString (_UID02123AEntity.CTR_ADR01);
			 
			objCENTERM_CTR_ADR02.Text = _Convert.ToString (_UID02123AEntity.CTR_ADR02);
			 
			objCENTERM_CTR_ADR03.Text = _Convert.ToString (_UID02123AEntity.CTR_ADR03);
			 
			objCENTERM_CTR_ADR04.Text = _Convert.ToString (_UID02123AEntity.CTR_ADR04);
			 
			objCENTERM_CTR_CONT.Text = _Convert.ToString (_UID02123AEntity.CTR_CONT);
			 
			objCENTERM_CTR_FAX.Text = _Convert.ToString (_UID02123AEntity.CTR_FAX);
			 
			objCENTERM_CTR_TEL.Text = _Convert.ToString (_UID02123AEntity.CTR_TEL);
			 
			objCENTERM_CTR_TYPE.Text = _Convert.ToString (_UID02123AEntity.CTR_TYPE);
			 
			// Caption values are assigned as they are, without _Convert; only USECURITY_RIGHT goes
			// through ToString.
			objCENTERM_USECURITY_CODE1.Text = (_UID02123AEntity.USECURITY_CODE1);
			 
			objCENTERM_USECURITY_CODE2.Text = (_UID02123AEntity.USECURITY_CODE2);
			 
			objCENTERM_USECURITY_CODE3.Text = (_UID02123AEntity.USECURITY_CODE3);
			 
			objCENTERM_USECURITY_CODE4.Text = (_UID02123AEntity.USECURITY_CODE4);
			 
			objCENTERM_USECURITY_CODE5.Text = (_UID02123AEntity.USECURITY_CODE5);
			 
			objCENTERM_USECURITY_CODE6.Text = (_UID02123AEntity.USECURITY_CODE6);
			 
			objCENTERM_USECURITY_RIGHT.Text = ( _UID02123AEntity.USECURITY_RIGHT.ToString () );
			 
			objCENTERM_UZADD_DATE.Text = (_UID02123AEntity.UZADD_DATE);
			 
			objCENTERM_UZADD_USER.Text = (_UID02123AEntity.UZADD_USER);
			 
			objCENTERM_UZCHG_DATE.Text = (_UID02123AEntity.UZCHG_DATE);
			 
			objCENTERM_UZCHG_USER.Text = (_UID02123AEntity.UZCHG_USER);
			
		}
		
		/// <summary>
		/// Setting this before OnInit has no lasting effect, because OnInit assigns the panels
		/// built by dbTab.
		/// </summary>
		public Ixlelin.Framework.UI.WebPanels ZZPanels {
			get { return this.objWebPanels;}
			set { this.objWebPanels = value;}
		}

		public string DbName {
			get {return this._DbName;}
			set {this._DbName = value;}
		}

		/// <summary>
		/// setValue, getValue and Render all act on whatever entity is set here; Render also reads
		/// its DATA_STATUS_CODE and PK_DATA.
		/// </summary>
		public UID02123AE Entity {
			get { return this._UID02123AEntity;}
			set { this._UID02123AEntity = value;}
		}

		/// <summary>
		/// Search text for the lookup; Render filters the grid only when both this and ZZWebOption
		/// are non-empty.
		/// </summary>
		public String ZZLookup {
			get { return this._WebLookup.Text;}
			set { this._WebLookup.Text = value;}
		}

		/// <summary>
		/// Selected lookup column. Render treats it in one of three ways: a ";"-separated list, the
		/// any-column key, or a single column name.
		/// </summary>
		public String ZZWebOption {
			get { return this._WebOption.Text;}
			set { this._WebOption.Text = value;}
		}

		public string ZZLiveBlock {
			get {return this._ZZLiveBlock;}
			set {this._ZZLiveBlock = value;}
		}		

		public string ZZLOGON_ID {
			get {return this._ZZLOGON_ID;}
			set {this._ZZLOGON_ID = value;}
		}
		
		public string ZZEventOpts {
			get {return this._ZZEventOpts;}
			set {this._ZZEventOpts = value;}
		}
		
		/// <summary>
		/// Loaded from the status store in OnInit and written back to the same key in Render.
		/// </summary>
		public string ZZVIEW_STATUS_CODE {
			get {return this._ZZVIEW_STATUS_CODE;}
			set {this._ZZVIEW_STATUS_CODE = value;
				 }
		}
		
		public string ZZVIEW_STAGEU_CODE {
			get {return this._ZZVIEW_STAGEU_CODE;}
			set {this._ZZVIEW_STAGEU_CODE = value;}
		}
		
		public string ZZEventStatus {
			get {return this._ZZEventStatus;}
			set {this._ZZEventStatus = value;}
		}
		
		public string ZZEventStage {
			get {return this._ZZEventStage;}
			set {this._ZZEventStage = value;}
		}
		
		public String ZZEventArgs {
			get {return this._ZZEventArgs;}
			set {this._ZZEventArgs = value;}
		}

		public String LOGON_LANG {
			get {return this._LOGON_LANG;}
			set {this._LOGON_LANG = value;}
		}
		
		public String ATVT_CODE {
			get {return this._ATVT_CODE;}
			set {this._ATVT_CODE = value;}
		}
		
		public string DATA_STATUS_CODE {
			get { return (this._DATA_STATUS_CODE); }
			set { this._DATA_STATUS_CODE = value; }
		}
		
		/// <summary>
		/// Builds the whole screen; the steps are ordered so that each value exists before it is
		/// used.
		/// </summary>
		public void OnInit (HttpContext objHttpContext) {
			this.UID_CODE = "UID02123A";
			this.DbName = ZZGeneral.DbName();
			// Must run before the reads below, since every event, language and view value is taken
			// from this store.
			this._STATUS_DATA.OnInit (objHttpContext);
			// Records the screen and query codes in the status store, which Render later hands to
			// the window.
			this._STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			this._STATUS_DATA ["ZZUSQL_CODE"] = "QID02123A";
			this.ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			this.ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			this.LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			this.ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			this.ZZEventStage = _STATUS_DATA["ZZEventStage"];
			this.ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			this.ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			this.ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			// Created after DbName is set; every component configured below receives this
			// instance.
			Trans = new StreamContext (DbName);
			ZZTrace.Debug( ZFILE_NAME, "...123456...---" + ZZLiveBlock);
			
			// The live block string selects a session entry from which the logon id is read.
			XLiveManagement objLiveManagement = XLiveManagement.getInstance();
			objLiveManagement.DbName = DbName;
			ZZLOGON_ID = objLiveManagement[ZZLiveBlock].getValue("LOGON_ID");

			// The block's language is used only when the status store supplied none.
			if (LOGON_LANG == "") LOGON_LANG = objLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			// The converter needs the live block and transaction before setValue or getValue use
			// it.
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;

			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			
			// The permission checker needs Trans before the access check further down.
			_DocsPermission.Trans = this.Trans;
			
			// ----- Component Panels .........
			
			dbTab objdbTab = new dbTab();
			// dbTab builds the tab panels from the screen code; its panel set replaces the default
			// one and is added to the window.
			objdbTab.UID_CODE = this.UID_CODE;
			objdbTab.Trans = this.Trans;
			objdbTab.Create();
			objWebPanels = objdbTab.Panels;
			oWindow.AddPanels( objWebPanels );

			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;

			// ------------------------------------------------------------------------
			// Look Up Panel .........
			// ------------------------------------------------------------------------
			
			ZZSetting objZZSetting = new ZZSetting();
			objZZSetting.Trans = Trans;
			// Captions are loaded here, before any Caption call below builds a label.
			_Captions.LoadCaption();

			// The chooser starts in VIEW status.
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";
			bool IsLookupAnyColumn = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
			// When the ZZLOOKUP_ANY_COLUMN setting is true, the any-column entry is added first
			// and the chooser's STATUS_CODE and VIEW_STAGEU_CODE become HIDDEN; VIEW_STATUS_CODE
			// stays VIEW.
			if (IsLookupAnyColumn) {
				_WebOption.Add ("ZZLOOKUP_ANY_COLUMN", _Captions.Caption (this.UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";
			}
			// One entry per editable column, keyed as table.column; the keys match the column list
			// Render builds for an any-column search.
			_WebOption.Add ("CENTERM.CTR_CODE" , _Captions.Caption (this.UID_CODE, "lbl_CTR_CODE"));
			_WebOption.Add ("CENTERM.CTR_NAME01" , _Captions.Caption (this.UID_CODE, "lbl_CTR_NAME01"));
			_WebOption.Add ("CENTERM.CTR_ADR01" , _Captions.Caption (this.UID_CODE, "lbl_CTR_ADR01"));
			_WebOption.Add ("CENTERM.CTR_ADR02" , _Captions.Caption (this.UID_CODE, "lbl_CTR_ADR02"));
			_WebOption.Add ("CENTERM.CTR_ADR03" , _Captions.Caption (this.UID_CODE, "lbl_CTR_ADR03"));
			_WebOption.Add ("CENTERM.CTR_ADR04" , _Captions.Caption (this.UID_CODE, "lbl_CTR_ADR04"));
			_WebOption.Add ("CENTERM.CTR_CONT" , _Captions.Caption (this.UID_CODE, "lbl_CTR_CONT"));
			_WebOption.Add ("CENTERM.CTR_FAX" , _Captions.Caption (this.UID_CODE, "lbl_CTR_FAX"));
			_WebOption.Add ("CENTERM.CTR_TEL" , _Captions.Caption (this.UID_CODE, "lbl_CTR_TEL"));
			_WebOption.Add ("CENTERM.CTR_TYPE" , _Captions.Caption (this.UID_CODE, "lbl_CTR_TYPE"));
			
			// The lookup is tied to the chooser filled above and is then added to the window.
			_WebLookup.UGET_CODE = "QDD02123A";
			_WebLookup.Trans = this.Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			
			oWindow.AddLookUp( _WebLookup );

			// ------------------------------------------------------------------------
			// ZZXOption Processing .........
			// ------------------------------------------------------------------------
			XOption objXOption = new XOption();
			objXOption.UID_CODE = UID_CODE;
			objXOption.Trans = Trans;
			
			// ------------------------------------------------------------------------
			// ZZDepend Processing .........
			// ------------------------------------------------------------------------
			XDepend objXDepend = new XDepend();
			objXDepend.UID_CODE = UID_CODE;
			objXDepend.Trans = Trans;
			
			//-------------dynamic cdf------------------------			
			ZZCDF objZZCDF = new ZZCDF();
			objZZCDF.UID_CODE = UID_CODE;
			objZZCDF.Trans = Trans;
			
			// Form that receives every field below, through AddObject for fields or AuthObject for
			// captions.
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;
			
			// The code is editable only in ADDNEW status, is compulsory and is 8 characters long.
			// Every other editable field allows ADDNEW and UPDATE.
			this.objCENTERM_CTR_CODE.Name = "Txt_CENTERM_CTR_CODE";
			this.objCENTERM_CTR_CODE.OnBlurEvents = "";
			this.objCENTERM_CTR_CODE.Length = 8;
			this.objCENTERM_CTR_CODE.Height = 0;
			this.objCENTERM_CTR_CODE.Decimal_Point = 0;
			this.objCENTERM_CTR_CODE.STATUS_CODE = "ADDNEW";			
			this.objCENTERM_CTR_CODE.Compulsory = true;
			this.objCENTERM_CTR_CODE.Caption = _Captions.Caption (UID_CODE, "lbl_CTR_CODE");
			this.objCENTERM_CTR_CODE.COLSPAN = 1;
			this.objCENTERM_CTR_CODE.ROWSPAN = 1;
			this.objCENTERM_CTR_CODE.Index = 102000;			
			this.objCENTERM_CTR_CODE.NEW_LINE = true;
			this.objCENTERM_CTR_CODE.NEW_CELL = true;
			this.objCENTERM_CTR_CODE.LINE_REVEAL = false;			
			oXForm.AddObject (objCENTERM_CTR_CODE);

			// The name is the only other compulsory field; the remaining eight are optional.
			this.objCENTERM_CTR_NAME01.Name = "Txt_CENTERM_CTR_NAME01";
			this.objCENTERM_CTR_NAME01.OnBlurEvents = "";
			this.objCENTERM_CTR_NAME01.Length = 40;
			this.objCENTERM_CTR_NAME01.Height = 0;
			this.objCENTERM_CTR_NAME01.Decimal_Point = 0;
			this.objCENTERM_CTR_NAME01.STATUS_CODE = "ADDNEW,UPDATE";			
			this.objCENTERM_CTR_NAME01.Compulsory = true;
			this.objCENTERM_CTR_NAME01.Caption = _Captions.Caption (UID_CODE, "lbl_CTR_NAME01");
			this.objCENTERM_CTR_NAME01.COLSPAN = 1;
			this.objCENTERM_CTR_NAME01.ROWSPAN = 1;
			this.objCENTERM_CTR_NAME01.Index = 103000;			
			this.objCENTERM_CTR_NAME01.NEW_LINE = true;
			this.objCENTERM_CTR_NAME01.NEW_CELL = true;
			this.objCENTERM_CTR_NAME01.LINE_REVEAL = false;			
			oXForm.AddObject (objCENTERM_CTR_NAME01);

			// The four address lines each allow 40 characters.
			this.objCENTERM_CTR_ADR01.Name = "Txt_CENTERM_CTR_ADR01";
			this.objCENTERM_CTR_ADR01.OnBlurEvents = "";
			this.objCENTERM_CTR_ADR01.Length = 40;
			this.objCENTERM_CTR_ADR01.Height = 0;
			this.objCENTERM_CTR_ADR01.Decimal_Point = 0;
			this.objCENTERM_CTR_ADR01.STATUS_CODE = "ADDNEW,UPDATE";			
			this.objCENTERM_CTR_ADR01.Compulsory = false;
			this.objCENTERM_CTR_ADR01.Caption = _Captions.Caption (UID_CODE, "lbl_CTR_ADR01");
			this.objCENTERM_CTR_ADR01.COLSPAN = 1;
			this.objCENTERM_CTR_ADR01.ROWSPAN = 1;
			this.objCENTERM_CTR_ADR01.Index = 107000;			
			this.objCENTERM_CTR_ADR01.NEW_LINE = true;
			this.objCENTERM_CTR_ADR01.NEW_CELL = true;
			this.objCENTERM_CTR_ADR01.LINE_REVEAL = false;			
			oXForm.AddObject (objCENTERM_CTR_ADR01);

			this.objCENTERM_CTR_ADR02.Name = "Txt_CENTERM_CTR_ADR02";
			this.objCENTERM_CTR_ADR02.OnBlurEvents = "";
			this.objCENTERM_CTR_ADR02.Length = 40;
			this.objCENTERM_CTR_ADR02.Height = 0;
			this.objCENTERM_CTR_ADR02.Decimal_Point = 0;
			this.objCENTERM_CTR_ADR02.STATUS_CODE = "ADDNEW,UPDATE";			
			this.objCENTERM_CTR_ADR02.Compulsory = false;
			this.objCENTERM_CTR_ADR02.Caption = _Captions.Caption (UID_CODE, "lbl_CTR_ADR02");
			this.objCENTERM_CTR_ADR02.COLSPAN = 1;
			this.objCENTERM_CTR_ADR02.ROWSPAN = 1;
			this.objCENTERM_CTR_ADR02.Index = 108000;			
			this.objCENTERM_CTR_ADR02.NEW_LINE = true;
			this.objCENTERM_CTR_ADR02.NEW_CELL = true;
			this.objCENTERM_CTR_ADR02.LINE_REVEAL = false;			
			oXForm.AddObject (objCENTERM_CTR_ADR02);

			this.objCENTERM_CTR_ADR03.Name = "Txt_CENTERM_CTR_ADR03";
			this.objCENTERM_CTR_ADR03.OnBlurEvents = "";
			this.objCENTERM_CTR_ADR03.Length = 40;
			this.objCENTERM_CTR_ADR03.Height = 0;
			this.objCENTERM_CTR_ADR03.Decimal_Point = 0;
			this.objCENTERM_CTR_ADR03.STATUS_CODE = "ADDNEW,UPDATE";			
			this.objCENTERM_CTR_ADR03.Compulsory = false;
			this.objCENTERM_CTR_ADR03.Caption = _Captions.Caption (UID_CODE, "lbl_CTR_ADR03");
			this.objCENTERM_CTR_ADR03.COLSPAN = 1;
			this.objCENTERM_CTR_ADR03.ROWSPAN = 1;
			this.objCENTERM_CTR_ADR03.Index = 109000;			
			this.objCENTERM_CTR_ADR03.NEW_LINE = true;
			this.objCENTERM_CTR_ADR03.NEW_CELL = true;
			this.objCENTERM_CTR_ADR03.LINE_REVEAL = false;			
			oXForm.AddObject (objCENTERM_CTR_ADR03);

			this.objCENTERM_CTR_ADR04.Name = "Txt_CENTERM_CTR_ADR04";
			this.objCENTERM_CTR_ADR04.OnBlurEvents = "";
			this.objCENTERM_CTR_ADR04.Length = 40;
			this.objCENTERM_CTR_ADR04.Height = 0;
			this.objCENTERM_CTR_ADR04.Decimal_Point = 0;
			this.objCENTERM_CTR_ADR04.STATUS_CODE = "ADDNEW,UPDATE";			
			this.objCENTERM_CTR_ADR04.Compulsory = false;
			this.objCENTERM_CTR_ADR04.Caption = _Captions.Caption (UID_CODE, "lbl_CTR_ADR04");
			this.objCENTERM_CTR_ADR04.COLSPAN = 1;
			this.objCENTERM_CTR_ADR04.ROWSPAN = 1;
			this.objCENTERM_CTR_ADR04.Index = 110000;			
			this.objCENTERM_CTR_ADR04.NEW_LINE = true;
			this.objCENTERM_CTR_ADR04.NEW_CELL = true;
			this.objCENTERM_CTR_ADR04.LINE_REVEAL = false;			
			oXForm.AddObject (objCENTERM_CTR_ADR04);

			// Contact, fax and telephone each allow 20 characters.
			this.objCENTERM_CTR_CONT.Name = "Txt_CENTERM_CTR_CONT";
			this.objCENTERM_CTR_CONT.OnBlurEvents = "";
			this.objCENTERM_CTR_CONT.Length = 20;
			this.objCENTERM_CTR_CONT.Height = 0;
			this.objCENTERM_CTR_CONT.Decimal_Point = 0;
			this.objCENTERM_CTR_CONT.STATUS_CODE = "ADDNEW,UPDATE";			
			this.objCENTERM_CTR_CONT.Compulsory = false;
			this.objCENTERM_CTR_CONT.Caption = _Captions.Caption (UID_CODE, "lbl_CTR_CONT");
			this.objCENTERM_CTR_CONT.COLSPAN = 1;
			this.objCENTERM_CTR_CONT.ROWSPAN = 1;
			this.objCENTERM_CTR_CONT.Index = 111000;			
			this.objCENTERM_CTR_CONT.NEW_LINE = true;
			this.objCENTERM_CTR_CONT.NEW_CELL = true;
			this.objCENTERM_CTR_CONT.LINE_REVEAL = false;			
			oXForm.AddObject (objCENTERM_CTR_CONT);

			this.objCENTERM_CTR_FAX.Name = "Txt_CENTERM_CTR_FAX";
			this.objCENTERM_CTR_FAX.OnBlurEvents = "";
			this.objCENTERM_CTR_FAX.Length = 20;
			this.objCENTERM_CTR_FAX.Height = 0;
			this.objCENTERM_CTR_FAX.Decimal_Point = 0;
			this.objCENTERM_CTR_FAX.STATUS_CODE = "ADDNEW,UPDATE";			
			this.objCENTERM_CTR_FAX.Compulsory = false;
			this.objCENTERM_CTR_FAX.Caption = _Captions.Caption (UID_CODE, "lbl_CTR_FAX");
			this.objCENTERM_CTR_FAX.COLSPAN = 1;
			this.objCENTERM_CTR_FAX.ROWSPAN = 1;
			this.objCENTERM_CTR_FAX.Index = 112000;			
			this.objCENTERM_CTR_FAX.NEW_LINE = true;
			this.objCENTERM_CTR_FAX.NEW_CELL = true;
			this.objCENTERM_CTR_FAX.LINE_REVEAL = false;			
			oXForm.AddObject (objCENTERM_CTR_FAX);

			this.objCENTERM_CTR_TEL.Name = "Txt_CENTERM_CTR_TEL";
			this.objCENTERM_CTR_TEL.OnBlurEvents = "";
			this.objCENTERM_CTR_TEL.Length = 20;
			this.objCENTERM_CTR_TEL.Height = 0;
			this.objCENTERM_CTR_TEL.Decimal_Point = 0;
			this.objCENTERM_CTR_TEL.STATUS_CODE = "ADDNEW,UPDATE";			
			this.objCENTERM_CTR_TEL.Compulsory = false;
			this.objCENTERM_CTR_TEL.Caption = _Captions.Caption (UID_CODE, "lbl_CTR_TEL");
			this.objCENTERM_CTR_TEL.COLSPAN = 1;
			this.objCENTERM_CTR_TEL.ROWSPAN = 1;
			this.objCENTERM_CTR_TEL.Index = 113000;			
			this.objCENTERM_CTR_TEL.NEW_LINE = true;
			this.objCENTERM_CTR_TEL.NEW_CELL = true;
			this.objCENTERM_CTR_TEL.LINE_REVEAL = false;			
			oXForm.AddObject (objCENTERM_CTR_TEL);

			// The type field allows 8 characters, like the code.
			this.objCENTERM_CTR_TYPE.Name = "Txt_CENTERM_CTR_TYPE";
			this.objCENTERM_CTR_TYPE.OnBlurEvents = "";
			this.objCENTERM_CTR_TYPE.Length = 8;
			this.objCENTERM_CTR_TYPE.Height = 0;
			this.objCENTERM_CTR_TYPE.Decimal_Point = 0;
			this.objCENTERM_CTR_TYPE.STATUS_CODE = "ADDNEW,UPDATE";			
			this.objCENTERM_CTR_TYPE.Compulsory = false;
			this.objCENTERM_CTR_TYPE.Caption = _Captions.Caption (UID_CODE, "lbl_CTR_TYPE");
			this.objCENTERM_CTR_TYPE.COLSPAN = 1;
			this.objCENTERM_CTR_TYPE.ROWSPAN = 1;
			this.objCENTERM_CTR_TYPE.Index = 114000;			
			this.objCENTERM_CTR_TYPE.NEW_LINE = true;
			this.objCENTERM_CTR_TYPE.NEW_CELL = true;
			this.objCENTERM_CTR_TYPE.LINE_REVEAL = false;			
			oXForm.AddObject (objCENTERM_CTR_TYPE);
			
			//------ dynamic cdf --------
			objZZCDF.Process();
			// Each custom-field row becomes one component chosen by CDF_TP_CODE: "D" gives a date
			// box, "L" a check box and "N" a float box. Any other code, including an empty one,
			// gives a text box.
			foreach (VContexts objVContext in objZZCDF.ZZCDFS ) {
				AComponent objAComponent;
				if (objVContext.getValue ("CDF_TP_CODE") == "D") 
					objAComponent = new WebDateBox();
				else if (objVContext.getValue ("CDF_TP_CODE") == "L")
					objAComponent = new WebCheckBox();
				else if (objVContext.getValue ("CDF_TP_CODE") == "N")
					objAComponent = new WebFloatBox();
				else
					objAComponent = new WebTextBox();
					
				// The name is prefixed with Txt_CDF_, so CDF_CODE "A1" yields "Txt_CDF_A1". Unlike
				// the fixed fields, Height is 1 and the status comes from the row.
				objAComponent.Name = "Txt_CDF_" + objVContext.getValue("CDF_CODE");
				objAComponent.Length = objVContext.getInteger("CDF_LENGTH");
				objAComponent.Height = 1;
				objAComponent.Decimal_Point = objVContext.getInteger("DECIMAL_POINT");
				objAComponent.STATUS_CODE = objVContext.getValue("STATUS_CODE");			
				// A field is compulsory exactly when its column is not nullable.
				objAComponent.Compulsory = ! objVContext.getBoolean("COLUMN_NULLABLE");
				// A non-empty LABEL_ID is looked up through the captions; otherwise CDF_NAME01 is
				// shown as given.
				if ( objVContext.getValue("LABEL_ID") != "") {
					objAComponent.Caption = _Captions.Caption (UID_CODE, objVContext.getValue("LABEL_ID"));
				} else {
					objAComponent.Caption = objVContext.getValue("CDF_NAME01");
				}
				objAComponent.COLSPAN = 1;
				objAComponent.ROWSPAN = 1;
				// Placement order comes from the row's ORDINAL rather than a fixed index.
				objAComponent.Index = objVContext.getInteger("ORDINAL");
				objAComponent.NEW_LINE = true;
				objAComponent.NEW_CELL = true;
				objAComponent.LINE_REVEAL = false;			
				
				// Each component goes both into the local list and onto the form.
				_ZZCDFElect.Add (objAComponent);
				oXForm.AddObject (objAComponent);
			}
			// The security, rights, stage and audit captions are attached only when AccessRight
			// passes for this screen, the logon id and "SECURITY_CODE". The first of each pair
			// starts a new line and the second follows it on that line.
			if( _DocsPermission.AccessRight( this.UID_CODE, ZZLOGON_ID ,"SECURITY_CODE" ) ) {
				this.objCENTERM_USECURITY_CODE1.NEW_LINE = true;
				this.objCENTERM_USECURITY_CODE1.Name = "Txt_CENTERM_USECURITY_CODE1";
				this.objCENTERM_USECURITY_CODE1.Caption = _Captions.Caption (UID_CODE, "lbl_USECURITY_CODE1");
				oXForm.AuthObject (objCENTERM_USECURITY_CODE1);

				this.objCENTERM_USECURITY_CODE2.Name = "Txt_CENTERM_USECURITY_CODE2";
				this.objCENTERM_USECURITY_CODE2.Caption = _Captions.Caption (UID_CODE, "lbl_USECURITY_CODE2");
				oXForm.AuthObject (objCENTERM_USECURITY_CODE2);

				this.objCENTERM_USECURITY_CODE3.NEW_LINE = true;
				this.objCENTERM_USECURITY_CODE3.Name = "Txt_CENTERM_USECURITY_CODE3";
				this.objCENTERM_USECURITY_CODE3.Caption = _Captions.Caption (UID_CODE, "lbl_USECURITY_CODE3");
				oXForm.AuthObject (objCENTERM_USECURITY_CODE3);

				this.objCENTERM_USECURITY_CODE4.Name = "Txt_CENTERM_USECURITY_CODE4";
				this.objCENTERM_USECURITY_CODE4.Caption = _Captions.Caption (UID_CODE, "lbl_USECURITY_CODE4");
				oXForm.AuthObject (objCENTERM_USECURITY_CODE4);

				this.objCENTERM_USECURITY_CODE5.NEW_LINE = true;
				this.objCENTERM_USECURITY_CODE5.Name = "Txt_CENTERM_USECURITY_CODE5";
				this.objCENTERM_USECURITY_CODE5.Caption = _Captions.Caption (UID_CODE, "lbl_USECURITY_CODE5");
				oXForm.AuthObject (objCENTERM_USECURITY_CODE5);

				this.objCENTERM_USECURITY_CODE6.Name = "Txt_CENTERM_USECURITY_CODE6";
				this.objCENTERM_USECURITY_CODE6.Caption = _Captions.Caption (UID_CODE, "lbl_USECURITY_CODE6");
				oXForm.AuthObject (objCENTERM_USECURITY_CODE6);

				this.objCENTERM_USECURITY_RIGHT.NEW_LINE = true;
				this.objCENTERM_USECURITY_RIGHT.Name = "Txt_CENTERM_USECURITY_RIGHT";
				this.objCENTERM_USECURITY_RIGHT.Caption = _Captions.Caption (UID_CODE, "lbl_USECURITY_RIGHT");
				oXForm.AuthObject (objCENTERM_USECURITY_RIGHT);

				// Stage stays on the same line as the rights caption; Render sets its text from
				// the view stage.
				this.objCENTERM_USTAGE_CODE.NEW_LINE = false;
				this.objCENTERM_USTAGE_CODE.Name = "Txt_CENTERM_USTAGE_CODE";
				this.objCENTERM_USTAGE_CODE.Caption = _Captions.Caption (UID_CODE, "lbl_USTAGE_CODE");
				oXForm.AuthObject (objCENTERM_USTAGE_CODE);

				this.objCENTERM_UZADD_DATE.NEW_LINE = true;
				this.objCENTERM_UZADD_DATE.Name = "Txt_CENTERM_UZADD_DATE";
				this.objCENTERM_UZADD_DATE.Caption = _Captions.Caption (UID_CODE, "lbl_UZADD_DATE");
				oXForm.AuthObject (objCENTERM_UZADD_DATE);

				this.objCENTERM_UZADD_USER.Name = "Txt_CENTERM_UZADD_USER";
				this.objCENTERM_UZADD_USER.Caption = _Captions.Caption (UID_CODE, "lbl_UZADD_USER");
				oXForm.AuthObject (objCENTERM_UZADD_USER);

				this.objCENTERM_UZCHG_DATE.NEW_LINE = true;
				this.objCENTERM_UZCHG_DATE.Name = "Txt_CENTERM_UZCHG_DATE";
				this.objCENTERM_UZCHG_DATE.Caption = _Captions.Caption (UID_CODE, "lbl_UZCHG_DATE");
				oXForm.AuthObject (objCENTERM_UZCHG_DATE);

				this.objCENTERM_UZCHG_USER.Name = "Txt_CENTERM_UZCHG_USER";
				this.objCENTERM_UZCHG_USER.Caption = _Captions.Caption (UID_CODE, "lbl_UZCHG_USER");
				oXForm.AuthObject (objCENTERM_UZCHG_USER);

			}			
			// The hidden box and the screen-code caption are attached whether or not the access
			// check passed.
			this.objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			this.objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption (UID_CODE, "lbl_UXDIR_CODE");
			this.objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			this.objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			this.objDATA_VFS_UXDIR_CODE.Index = 102002;
			this.objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject (objDATA_VFS_UXDIR_CODE);
			this.objCENTERM_XUID_CODE.NEW_LINE = true;
			this.objCENTERM_XUID_CODE.Name = "Txt_CENTERM_XUID_CODE";
			this.objCENTERM_XUID_CODE.Caption = _Captions.Caption (UID_CODE, "lbl_XUID_CODE");
			this.objCENTERM_XUID_CODE.Text = "UID02123A";
			oXForm.AuthObject (objCENTERM_XUID_CODE);
			
			//=========== √ Caption...
			String zz_XUID_CODE = _Captions.Caption (UID_CODE, "lbl_XUID_CODE");
			
			// Dependencies are processed only after every field is on the form and are then
			// attached to it.
			objXDepend.Process();
			oXForm.AddXDepend( objXDepend.Depends );
			
			// The form is added to the window before the grid.
			oWindow.AddWebForm( oXForm );
			// The grid shows the QID02123A query in VIEW status, 15 rows a page. Its properties
			// are set before its own OnInit runs, and WxfLook_Up is set after.
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02123A";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
			_WebCellsPanel.PageSize = 15;
			_WebCellsPanel.OnInit ( objHttpContext );
			_WebCellsPanel.WxfLook_Up = true;

			// The grid joins the window only when it has a query code; it was given one just
			// above.
			if (_WebCellsPanel.USQL_CODE != "") {
				oWindow.AddWxfPanel( _WebCellsPanel );
			}
			
			oWindow.DbName = DbName;
			// The window is initialised last, after its panels, lookup, form and grid are all
			// attached.
			oWindow.OnInit( objHttpContext);

		}

		/// <summary>
		/// Assembles toolbars, view state and grid filter, then writes the window's HTML. It relies
		/// on OnInit having run and on getValue having filled the controls.
		/// </summary>
		public void Render (HtmlTextWriter objTextWriter ) {
			// Publishes the grid's view status and the current stage in the UID02123A panel slots.
			objWebPanels.setValue ("UID02123A" , "view_status" , _WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID02123A", "stage"] = ZZVIEW_STAGEU_CODE;
			// Three toolbars are built: BASIC, the screen's function buttons and the print
			// buttons. Each gets the entity's data status, and only the print set also gets the
			// stage. They are added to the window in that order.
			dbToolbar objdbToolbar = new dbToolbar();
			objdbToolbar.BTNS_CODE = "BASIC;";
			objdbToolbar.UID_CODE = this.UID_CODE;
			objdbToolbar.Trans = this.Trans;			
			objdbToolbar.DATA_STATUS_CODE = _UID02123AEntity.DATA_STATUS_CODE;
			objdbToolbar.Process ();
			objWebBTNS = objdbToolbar.XWebBTNS;
			
			ZZBTNS objZZBTNS = new ZZBTNS ();
			objZZBTNS.BTNS_CODE = "UID02123A_FUNS;Basic_VFS";
			objZZBTNS.UID_CODE = UID_CODE;
			objZZBTNS.BTN_CLASS_CODE = "FUNS";
			objZZBTNS.Trans = this.Trans;
			objZZBTNS.DATA_STATUS_CODE = _UID02123AEntity.DATA_STATUS_CODE;
			objZZBTNS.Process ();
			
			ZZBTNS objZZBTNS_print = new ZZBTNS ();
			objZZBTNS_print.BTNS_CODE = "ADVANCE;UID02123A";
			objZZBTNS_print.UID_CODE = UID_CODE;
			objZZBTNS_print.BTN_CLASS_CODE = "PRINT";
			objZZBTNS_print.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			objZZBTNS_print.Trans = this.Trans;
			objZZBTNS_print.DATA_STATUS_CODE = _UID02123AEntity.DATA_STATUS_CODE;
			objZZBTNS_print.Process ();
			
			oWindow.AddToolBar(objWebBTNS);
			oWindow.AddToolBar(objZZBTNS.XWebBTNS);
			oWindow.AddToolBar(objZZBTNS_print.XWebBTNS);
			
			this.objCENTERM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			
			// Writes the view codes back under the same keys OnInit reads them from.
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

			// The grid receives the view codes and event arguments, and the entity's PK_DATA as
			// its pointer value.
			_WebCellsPanel.Trans = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			_WebCellsPanel.Pointer_Value = _UID02123AEntity.PK_DATA;
			if (_WebCellsPanel.USQL_CODE != "") {
				// A filter is added only when both the chosen column and the search text are
				// non-empty. With either one empty, the grid is processed unfiltered.
				if (_WebOption.Text != "" && _WebLookup.Text != "") {
					// Each column is added with a leading ";", so the list reads
					// ";CENTERM.CTR_CODE;CENTERM.CTR_NAME01;..." and so on through CTR_TYPE.
					String zz_SELECT = "";
						zz_SELECT += ";CENTERM.CTR_CODE";
						zz_SELECT += ";CENTERM.CTR_NAME01";
						zz_SELECT += ";CENTERM.CTR_ADR01";
						zz_SELECT += ";CENTERM.CTR_ADR02";
						zz_SELECT += ";CENTERM.CTR_ADR03";
						zz_SELECT += ";CENTERM.CTR_ADR04";
						zz_SELECT += ";CENTERM.CTR_CONT";
						zz_SELECT += ";CENTERM.CTR_FAX";
						zz_SELECT += ";CENTERM.CTR_TEL";
						zz_SELECT += ";CENTERM.CTR_TYPE";
					ZZTrace.Error( ZFILE_NAME , "lookup_xxxxxx" + _WebOption.Text);
					// A value containing ";" is passed as the column list of an any-column search.
					// The exact key ZZLOOKUP_ANY_COLUMN searches the ten columns listed above. Any
					// other value, such as "CENTERM.CTR_TEL", filters that one column with an
					// empty search kind.
					if ( _WebOption.Text.IndexOf(";") >= 0 ) {
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN" , _WebOption.Text , _WebLookup.Text);
					} else {
						if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN") {
							_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN" , zz_SELECT , _WebLookup.Text);
						} else {
							_WebCellsPanel.AddXWhereClause("" , _WebOption.Text , _WebLookup.Text);
						}
					}
				}
			}
			// The grid is processed after any filter has been added.
			_WebCellsPanel.Process();	

			// The window receives the status store and the shared exception list before it
			// renders, with an empty template.
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID02123A";
			oWindow.Template = "";
			oWindow.Trans = Trans;
			oWindow.Exceptions = this.Exceptions;
			oWindow.Render( objTextWriter );
		} //-->> Render .....

	}
} //<< C# namespace ....
