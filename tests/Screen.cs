using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

// Every test rebuilds the one database file, so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.UserPanel.Tests
{
    /// <summary>Requests the screen through its handler, as the host does, and reads the page back.</summary>
    public static class Screen
    {
        /// <summary>A new database from the two scripts, then the test's own SQL.</summary>
        public static void Reset(string cSql = "")
        {
            File.Delete(ZZGeneral.DbName());
            string cDir = AppDomain.CurrentDomain.BaseDirectory;
            Sql(File.ReadAllText(Path.Combine(cDir, "Ixlelin.sql")) + File.ReadAllText(Path.Combine(cDir, "UID02123A.sql")) + cSql);
        }

        /// <summary>A center with its code, name and telephone.</summary>
        public static string Center(string cCode, string cName, string cTel = "", string cSecurityCode1 = "")
        {
            return "INSERT INTO CENTERM (CTR_CODE, CTR_NAME01, CTR_TEL, ZSECURITY_CODE1, ZSECURITY_RIGHT) VALUES ('"
                + cCode + "', '" + cName + "', '" + cTel + "', '" + cSecurityCode1 + "', 50);";
        }

        /// <summary>Runs the SQL; the first value that it reads, as text.</summary>
        public static string Sql(string cSql)
        {
            using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + ZZGeneral.DbName()))
            {
                objConnection.Open();
                using (SqliteCommand objCommand = objConnection.CreateCommand())
                {
                    objCommand.CommandText = cSql;
                    return Convert.ToString(objCommand.ExecuteScalar());
                }
            }
        }

        public static string Get(string cQuery)
        {
            StringWriter objWriter = new StringWriter();
            HttpContext objContext = new HttpContext(new HttpRequest("", "http://localhost/UID02123A.aspx", cQuery), new HttpResponse(objWriter));
            HttpContext.Current = objContext;
            new UID02123AHandler().ProcessRequest(objContext);
            return objWriter.ToString();
        }

        /// <summary>
        /// Posts the page's form as a browser does when the button with that caption is pressed:
        /// every input with the changes made, and the button's own query string, which wins.
        /// </summary>
        public static string Click(string cHtml, string cButton, params string[] Changes)
        {
            Dictionary<string, string> Fields = new Dictionary<string, string>();
            foreach (Match objInput in Regex.Matches(cHtml, "<input (?:type=\"(\\w+)\" )?name=\"([^\"]*)\" value=\"([^\"]*)\""))
            {
                if (objInput.Groups[1].Value != "checkbox") Fields[HttpUtility.HtmlDecode(objInput.Groups[2].Value)] = HttpUtility.HtmlDecode(objInput.Groups[3].Value);
            }
            for (int i = 0; i < Changes.Length; i += 2) Fields[Changes[i]] = Changes[i + 1];
            Match objButton = Regex.Match(cHtml, "<button formaction=\"\\?([^\"]*)\">" + Regex.Escape(cButton) + "</button>");
            Assert.True(objButton.Success, "no button " + cButton);
            NameValueCollection Query = HttpUtility.ParseQueryString(HttpUtility.HtmlDecode(objButton.Groups[1].Value));
            foreach (string cKey in Query) Fields[cKey] = Query[cKey];
            return Get(string.Join("&", Fields.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value))));
        }

        /// <summary>The value of the page's input of that name.</summary>
        public static string Value(string cHtml, string cName)
        {
            Match objInput = Regex.Match(cHtml, "name=\"" + cName + "\" value=\"([^\"]*)\"");
            Assert.True(objInput.Success, "no input " + cName);
            return HttpUtility.HtmlDecode(objInput.Groups[1].Value);
        }

        /// <summary>The codes of the grid's rows.</summary>
        public static string Grid(string cHtml)
        {
            return string.Join(",", Regex.Matches(cHtml, "Pick</button></td><td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value));
        }
    }
}
