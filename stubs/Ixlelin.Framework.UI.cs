// Stand-in for the maker's renderer, Ixlelin.Framework.UI: a plain one that reads the posted values
// into the components and writes one plain HTML page. Every button posts the whole form and brings
// its own ZZEventArgs, ZZEventStatus and ZZEventOpts in its formaction's query string, which a
// request reads before the form.
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    public abstract class BaseAction
    {
        public StreamContext Trans;
        public string DbName = "";
        public string ZZEventArgs = "";
        public string ZZVIEW_STATUS_CODE = "";

        public abstract void OnInit(HttpContext objHttpContext);
        public abstract void Render(HtmlTextWriter objTextWriter);
        public abstract void OnRetrieve(string cDefined_Code);
        public abstract void OnDefault();
        public abstract void OnAddNew();
        public abstract void OnUpdate();
        public abstract void OnDelete();
        public abstract void OnUserDef(string cAction_Code, string cDefined_Code);

        /// <summary>Calls the handler of ZZEventArgs, "ACTION" or "ACTION;DEFINED".</summary>
        public virtual void Process()
        {
            string[] Args = (ZZEventArgs + ";").Split(';');
            switch (Args[0])
            {
                case "":
                case "RETRIEVE": OnRetrieve(Args[1]); break;
                case "DEFAULT": OnDefault(); break;
                case "ADDNEW": OnAddNew(); break;
                case "UPDATE": OnUpdate(); break;
                case "DELETE": OnDelete(); break;
                default: OnUserDef(Args[0], Args[1]); break;
            }
        }
    }

    public class AComponent
    {
        internal string Type = "text";
        public string Name = "";
        public string Text = "";
        public string Caption = "";
        /// <summary>The view statuses in which the box is editable, or HIDDEN.</summary>
        public string STATUS_CODE = "";
        public int Length, Height, Decimal_Point, COLSPAN, ROWSPAN, Index;
        public bool Compulsory, NEW_LINE, NEW_CELL, LINE_REVEAL;
    }

    public class WebTextBox : AComponent { public string OnBlurEvents = ""; }
    public class WebDateBox : AComponent { public WebDateBox() { Type = "date"; } }
    public class WebCheckBox : AComponent { public WebCheckBox() { Type = "checkbox"; } }
    public class WebFloatBox : AComponent { public WebFloatBox() { Type = "number"; } }
    public class WebHideBox : AComponent { public WebHideBox() { Type = "hidden"; } }
    /// <summary>Read-only text.</summary>
    public class WebCaption : AComponent { }

    public class XForm
    {
        public string UID_CODE = "";
        public string DbName = "";
        internal List<AComponent> Objects = new List<AComponent>();
        internal List<AComponent> Auths = new List<AComponent>();

        /// <summary>An entry field, shown by Index.</summary>
        public void AddObject(AComponent objComponent) { Objects.Add(objComponent); }
        /// <summary>A caption, shown below the entry fields.</summary>
        public void AuthObject(AComponent objComponent) { Auths.Add(objComponent); }
        public void AddXDepend(List<string> Depends) { }
    }

    /// <summary>Field dependencies: there is no dependency source here.</summary>
    public class XDepend
    {
        public string UID_CODE = "";
        public StreamContext Trans;
        public List<string> Depends = new List<string>();
        public void Process() { }
    }

    public class WebOption
    {
        public string Name = "";
        public string Text = "";
        public string STATUS_CODE = "";
        public string VIEW_STATUS_CODE = "";
        public string VIEW_STAGEU_CODE = "";
        internal List<KeyValuePair<string, string>> Options = new List<KeyValuePair<string, string>>();

        public void Add(string cValue, string cCaption)
        {
            Options.Add(new KeyValuePair<string, string>(cValue, cCaption));
        }
    }

    public class WebLookup
    {
        public string Text = "";
        public string UGET_CODE = "";
        public string DbName = "";
        public StreamContext Trans;
        public WebOption XWebOption;
    }

    public class WebBTNS
    {
        // Each button: caption, ZZEventArgs (null: the page's view status, shown only in ADDNEW and
        // UPDATE), ZZEventStatus, and CLEAR where it posts the entry boxes empty.
        internal List<string[]> Buttons = new List<string[]>();
        internal void Add(params string[] Button) { Buttons.Add(Button); }
    }

    public class dbToolbar : ZZBTNS { }

    /// <summary>Values kept from one request to the next as hidden fields.</summary>
    public class WebPanels
    {
        internal VContexts Values = new VContexts();

        public string this[string cUid, string cKey]
        {
            get { return Values["ZZPanel_" + cUid + "_" + cKey]; }
            set { Values["ZZPanel_" + cUid + "_" + cKey] = value; }
        }

        public VContexts getVContexts(string cUid, string cKey)
        {
            Spliter oSpliter = new Spliter(this[cUid, cKey]);
            oSpliter.Separator = '|';
            oSpliter.Separatorb = '=';
            oSpliter.DecodeBase64 = true;
            oSpliter.Split();
            return oSpliter.Values;
        }

        public void setValue(string cUid, string cKey, VContexts objValues)
        {
            this[cUid, cKey] = string.Join("|", objValues.Values.Select(v => ZZGeneral.Base64Encoder(v.Key + "=" + v.Value)));
        }
    }

    public class dbTab
    {
        public string UID_CODE = "";
        public StreamContext Trans;
        public WebPanels Panels;
        public void Create() { Panels = new WebPanels(); }
    }

    /// <summary>The page's status keys, read from the request and written back as hidden fields.</summary>
    public class XStatus
    {
        internal VContexts Values = new VContexts();

        public void OnInit(HttpContext objHttpContext)
        {
            foreach (string cKey in new[] { "ZZLiveBlock", "LOGON_LANG", "IsPostBack", "ZZEventArgs", "ZZEventOpts", "ZZEventStatus", "ZZEventStage", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE" })
                Values[cKey] = objHttpContext.Request[cKey];
        }

        public string this[string cKey]
        {
            get { return Values[cKey]; }
            set { Values[cKey] = value; }
        }
    }

    /// <summary>The paged grid of a query (ZZUSQL), each row with its PK_DATA.</summary>
    public class WebCellsPanel
    {
        public string ZZMUKI_EDITION = "";
        public string Name = "";
        public string UID_CODE = "";
        public string USQL_CODE = "";
        public string STATUS_CODE = "";
        public string DbName = "";
        public string VIEW_STATUS_CODE = "";
        public string VIEW_STAGEU_CODE = "";
        public string ZZEventArgs = "";
        public string Pointer_Value = "";
        public bool IsRender, WxfLook_Up;
        public int PageSize;
        public StreamContext Trans;
        public VContexts VIEW_STATUS = new VContexts();
        internal Wxf Wxf = new Wxf();
        internal int Page, Pages;
        private List<string[]> _Clauses = new List<string[]>();
        private string _ZZLiveBlock;

        public void OnInit(HttpContext objHttpContext)
        {
            int.TryParse(objHttpContext.Request[Name + "_PAGE"], out Page);
            _ZZLiveBlock = objHttpContext.Request["ZZLiveBlock"] ?? "";
        }

        public void AddXWhereClause(string cTag, string cColumns, string cText)
        {
            _Clauses.Add(new[] { cTag, cColumns, cText });
        }

        public void Process()
        {
            ZZSQLStatement objStatement = new ZZSQLStatement();
            objStatement.Trans = Trans;
            objStatement.UID_CODE = UID_CODE;
            objStatement.ZZLiveBlock = _ZZLiveBlock;
            objStatement.Process(USQL_CODE);
            ZZQLite objQLite = objStatement.oZZQLite;
            foreach (string[] Clause in _Clauses) objQLite.AddXWhereClause(Clause[0], Clause[1], Clause[2]);
            objQLite.Make();

            QueryRows objQuery = new QueryRows(Trans);
            objQuery.CommandText = objQLite.SQLStatement;
            objQuery.Open();
            ZZCOLUMN objColumn = new ZZCOLUMN();
            objColumn.Trans = Trans;
            Wxf.XDeclareStart();
            foreach (AttributeMapping objAttribute in objQLite.AttributeMappings) Wxf.XDeclare(objAttribute);
            Wxf.XDeclareFinal();
            for (; !objQuery.EOF; objQuery.MoveNext())
            {
                Wxf.AddNew();
                List<string> Keys = new List<string>();
                for (int i = 0; i < objQLite.AttributeMappings.Count; i++)
                {
                    AttributeMapping objAttribute = objQLite.AttributeMappings[i];
                    Wxf[objAttribute.Name] = objQuery[i];
                    objColumn.getDefault(objAttribute.TableName, objAttribute.ColumnName);
                    if (objColumn.PK_COLUMN_BIT) Keys.Add(ZZGeneral.Base64Encoder(objAttribute.ColumnName + "=" + objQuery[i]));
                }
                Wxf.PK_DATA = string.Join("|", Keys);
                Wxf.Update();
            }
            objQuery.Close();

            Pages = Math.Max(1, (Wxf.Rows.Count + PageSize - 1) / PageSize);
            Page = Math.Min(Math.Max(Page, 1), Pages);
            Wxf.Rows = Wxf.Rows.Skip((Page - 1) * PageSize).Take(PageSize).ToList();
        }
    }

    public class Window
    {
        public StreamContext Trans;
        public string ZZLiveBlock = "";
        public string LOGON_LANG = "";
        public string DbName = "";
        public string VIEW_STATUS_CODE = "";
        public string VIEW_STAGEU_CODE = "";
        public string UID_CODE = "";
        public string Template = "";
        public XStatus WindowsStatus;
        public List<LogisticException> Exceptions = new List<LogisticException>();
        private WebPanels _Panels;
        private WebLookup _Lookup;
        private XForm _Form;
        private WebCellsPanel _Grid;
        private List<WebBTNS> _Toolbars = new List<WebBTNS>();

        public void AddPanels(WebPanels objPanels) { _Panels = objPanels; }
        public void AddLookUp(WebLookup objLookup) { _Lookup = objLookup; }
        public void AddWebForm(XForm objForm) { _Form = objForm; }
        public void AddWxfPanel(WebCellsPanel objGrid) { _Grid = objGrid; }
        public void AddToolBar(WebBTNS objToolbar) { _Toolbars.Add(objToolbar); }

        /// <summary>Loads the posted values into the form's components, the lookup, the column choice and the panels.</summary>
        public void OnInit(HttpContext objHttpContext)
        {
            HttpRequest objRequest = objHttpContext.Request;
            foreach (AComponent objComponent in _Form.Objects) objComponent.Text = objRequest[objComponent.Name] ?? "";
            _Lookup.Text = objRequest["Txt_Quick_Lookup"] ?? "";
            _Lookup.XWebOption.Text = objRequest[_Lookup.XWebOption.Name] ?? "";
            foreach (string cKey in objRequest.QueryString.AllKeys.Concat(objRequest.Form.AllKeys))
            {
                if (cKey != null && cKey.StartsWith("ZZPanel_")) _Panels.Values[cKey] = objRequest[cKey];
            }
        }

        public void Render(HtmlTextWriter objTextWriter)
        {
            string cStatus = VIEW_STATUS_CODE == "" ? "VIEW" : VIEW_STATUS_CODE;
            objTextWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + E(UID_CODE) + "</title></head><body><form method=\"post\" action=\"?\">");
            objTextWriter.Write("<div class=\"tab\">" + Button(UID_CODE, "RETRIEVE;ACTIVETAB", "VIEW", "") + "</div><ul class=\"exceptions\">");
            foreach (LogisticException objException in Exceptions)
                objTextWriter.Write("<li>" + E(objException.Name) + " " + E(objException.Logistic) + " " + E(objException.Refx) + "</li>");

            WebOption objOption = _Lookup.XWebOption;
            objTextWriter.Write("</ul><div class=\"lookup\">");
            if (objOption.STATUS_CODE == "HIDDEN")
            {
                objTextWriter.Write(Hidden(objOption.Name, objOption.Options[0].Key));
            }
            else
            {
                objTextWriter.Write("<select name=\"" + E(objOption.Name) + "\">");
                foreach (KeyValuePair<string, string> Option in objOption.Options)
                    objTextWriter.Write("<option value=\"" + E(Option.Key) + "\"" + (Option.Key == objOption.Text ? " selected" : "") + ">" + E(Option.Value) + "</option>");
                objTextWriter.Write("</select>");
            }
            objTextWriter.Write("<input name=\"Txt_Quick_Lookup\" value=\"" + E(_Lookup.Text) + "\">" + Button("Lookup", "RETRIEVE;LOOKUP", "VIEW", "") + "</div><div class=\"toolbar\">");

            foreach (string[] Btn in _Toolbars.SelectMany(t => t.Buttons))
            {
                if (Btn[1] == null && cStatus != "ADDNEW" && cStatus != "UPDATE") continue;
                string cQuery = Btn.Length > 3 ? string.Concat(_Form.Objects.Select(c => "&" + HttpUtility.UrlEncode(c.Name) + "=")) : "";
                objTextWriter.Write(Button(Btn[0], Btn[1] ?? cStatus, Btn[2], cQuery));
            }

            objTextWriter.Write("</div><div class=\"form\">");
            foreach (AComponent objComponent in _Form.Objects.OrderBy(c => c.Index))
            {
                string cType = objComponent.STATUS_CODE == "HIDDEN" ? "hidden" : objComponent.Type;
                string cInput = "<input type=\"" + cType + "\" name=\"" + E(objComponent.Name) + "\" value=\"" + E(cType == "checkbox" ? "YES" : objComponent.Text) + "\""
                    + (cType == "checkbox" && objComponent.Text == "YES" ? " checked" : "")
                    + (objComponent.Length > 0 ? " maxlength=\"" + objComponent.Length + "\"" : "")
                    + (objComponent.STATUS_CODE.Split(',').Contains(cStatus) ? "" : " readonly") + ">";
                objTextWriter.Write(cType == "hidden" ? cInput : "<p><label>" + E(objComponent.Caption) + (objComponent.Compulsory ? " *" : "") + "</label> " + cInput + "</p>");
            }
            objTextWriter.Write("</div><div class=\"captions\">");
            foreach (AComponent objComponent in _Form.Auths)
                objTextWriter.Write("<p><label>" + E(objComponent.Caption) + "</label> <span id=\"" + E(objComponent.Name) + "\">" + E(objComponent.Text) + "</span></p>");
            objTextWriter.Write("</div>");

            if (_Grid != null)
            {
                objTextWriter.Write("<table class=\"grid\"><tr><th></th>");
                foreach (string cColumn in _Grid.Wxf.Columns) objTextWriter.Write("<th>" + E(cColumn) + "</th>");
                objTextWriter.Write("</tr>");
                foreach (Dictionary<string, object> Row in _Grid.Wxf.Rows)
                {
                    string cKey = (string)Row["PK_DATA"];
                    objTextWriter.Write("<tr" + (cKey == _Grid.Pointer_Value ? " class=\"pointer\"" : "") + "><td>" + Button("Pick", "RETRIEVE;PICKUP", "VIEW", "&ZZEventOpts=" + HttpUtility.UrlEncode(cKey)) + "</td>");
                    foreach (string cColumn in _Grid.Wxf.Columns) objTextWriter.Write("<td>" + E(Convert.ToString(Row[cColumn])) + "</td>");
                    objTextWriter.Write("</tr>");
                }
                objTextWriter.Write("</table><div class=\"pages\">");
                for (int i = 1; i <= _Grid.Pages; i++)
                {
                    if (i != _Grid.Page) objTextWriter.Write(Button(i.ToString(), "", "VIEW", "&" + _Grid.Name + "_PAGE=" + i));
                }
                objTextWriter.Write("</div>" + Hidden(_Grid.Name + "_PAGE", _Grid.Page.ToString()));
            }

            foreach (KeyValuePair<string, string> Status in WindowsStatus.Values.Values)
            {
                if (Status.Key != "ZZEventArgs" && Status.Key != "ZZEventStatus" && Status.Key != "ZZEventOpts")
                    objTextWriter.Write(Hidden(Status.Key, Status.Key == "IsPostBack" ? "YES" : Status.Value));
            }
            foreach (KeyValuePair<string, string> Panel in _Panels.Values.Values) objTextWriter.Write(Hidden(Panel.Key, Panel.Value));
            objTextWriter.Write("</form></body></html>");
        }

        private static string E(string cText)
        {
            return HttpUtility.HtmlEncode(cText);
        }

        private static string Hidden(string cName, string cValue)
        {
            return "<input type=\"hidden\" name=\"" + E(cName) + "\" value=\"" + E(cValue) + "\">";
        }

        private static string Button(string cCaption, string cArgs, string cStatus, string cQuery)
        {
            return "<button formaction=\"" + E("?ZZEventArgs=" + HttpUtility.UrlEncode(cArgs) + "&ZZEventStatus=" + cStatus + cQuery) + "\">" + E(cCaption) + "</button>";
        }
    }
}
