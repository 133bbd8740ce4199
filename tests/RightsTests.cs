/*
 * Tests the UID02123A center screen against a freshly reset database. Some tests call its model's
 * search directly; others request pages through the Screen helpers. Each test seeds centers with
 * Reset, then often deletes a row of ZZDOCS_RIGHT or narrows ZZDATA_RIGHT to show how rights
 * change what is read, shown or written. Search builds the model with live block DEMO and user
 * ADMIN and returns its result object. Page tests check the rendered HTML by text and regex, and
 * Click presses the page's buttons.
 */
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using System;
using System.Linq;
using System.Text;
using Xunit;
using static Ixlelin.UserPanel.Tests.Screen;

namespace Ixlelin.UserPanel.Tests
{
    public class RightsTests
    {
        /// <summary>
        /// Opens a writeable context on the test database and gives the live-management singleton
        /// the same database name. It passes the column in T1 and the text in V1, and the finally
        /// block closes the context even when Search throws.
        /// </summary>
        private static UID02123AE Search(string cColumn, string cText, int iTop = 10)
        {
            StreamContext Trans = new StreamContext(ZZGeneral.DbName());
            Trans.Writeable = true;
            try
            {
                XLiveManagement.getInstance().DbName = ZZGeneral.DbName();
                UID02123AM objModel = new UID02123AM();
                objModel.Trans = Trans;
                objModel.ZZLiveBlock = "DEMO";
                objModel.ZZLOGON_ID = "ADMIN";
                objModel.Initialize();
                XEventArgs objEventArgs = new XEventArgs();
                objEventArgs.Top = iTop;
                objEventArgs.Data["T1"] = cColumn;
                objEventArgs.Data["V1"] = cText;
                return objModel.Search(objEventArgs, new UID02123AE());
            }
            finally
            {
                Trans.Close();
            }
        }

        [Fact]
        public void SearchReadsTheQueryRowsFilteredWithTheirPrimaryKey()
        {
            // The name filter picks Alpha and Alphabet but not Beta. The columns come back in the
            // query's order, and each row also carries PK_DATA, which is the Base64 of the UTF-8
            // text CTR_CODE=C03 for the second row.
            Reset(Center("C01", "Alpha", "111") + Center("C02", "Beta", "222") + Center("C03", "Alphabet", "333"));
            Wxf objWxf = Search("CENTERM.CTR_NAME01", "Alpha").Wxf;
            Assert.Equal(new[] { "CTR_CODE", "CTR_NAME01", "CTR_CONT", "CTR_TEL", "CTR_TYPE" }, objWxf.Columns);
            Assert.Equal(new[] { "C01/111", "C03/333" }, objWxf.Rows.Select(r => r["CTR_CODE"] + "/" + r["CTR_TEL"]));
            Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes("CTR_CODE=C03")), objWxf.Rows[1]["PK_DATA"]);
            // Once the ACCESS right is removed, the same Search reports a single exception whose
            // Logistic is NotAccessRight.
            Sql("DELETE FROM ZZDOCS_RIGHT WHERE RIGHT_CODE = 'ACCESS'");
            Assert.Equal("NotAccessRight", Search("CENTERM.CTR_NAME01", "Alpha").Exceptions.Single().Logistic);
            // One row more than the caller's top is read.
            Reset(string.Concat(Enumerable.Range(1, 14).Select(i => Center("C" + i.ToString("00"), "Center " + i))));
            // All fourteen codes match the text C, so a top of 12 yields 13 rows.
            Assert.Equal(13, Search("CENTERM.CTR_CODE", "C", 12).Wxf.Rows.Count);
        }

        [Fact]
        public void RowsOutsideTheUsersSecurityCodesStayUnseen()
        {
            // The user's data right is narrowed to S1, so C02, which holds S2, should vanish from
            // every path. Next lands on C03 and skips C02, the grid and the search list only C01
            // and C03, and a direct link to C02 loads an empty name.
            Reset(Center("C01", "Alpha", "", "S1") + Center("C02", "Beta", "", "S2") + Center("C03", "Gamma", "", "S1")
                  + "UPDATE ZZDATA_RIGHT SET SECURITY_CODE1 = 'S1';");
            string cHtml = Click(Get("ZZLiveBlock=DEMO"), "Next");
            Assert.Equal("C03", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
            Assert.Equal("C01,C03", Grid(cHtml));
            Assert.Equal(new[] { "C01", "C03" }, Search("CENTERM.CTR_CODE", "C").Wxf.Rows.Select(r => r["CTR_CODE"]));
            Assert.Equal("", Value(Get("ZZLiveBlock=DEMO&lnk_CENTERM_CTR_CODE=C02"), "Txt_CENTERM_CTR_NAME01"));
            // Update and delete posts naming C02 are refused as if the row were missing, and the
            // stored name stays Beta.
            string cOther = "ZZLiveBlock=DEMO&IsPostBack=YES&ZZVIEW_STATUS_CODE=UPDATE&Txt_CENTERM_CTR_CODE=C02&Txt_CENTERM_CTR_NAME01=X&ZZEventArgs=";
            Assert.Contains("CTR_CODE DataNotFd", Get(cOther + "UPDATE"));
            Assert.Contains("CTR_CODE DataNotFd", Get(cOther + "DELETE"));
            Assert.Equal("Beta", Sql("SELECT CTR_NAME01 FROM CENTERM WHERE CTR_CODE = 'C02'"));
        }

        [Fact]
        public void SecurityAndAuditCaptionsShowOnlyWithTheSecurityCodeRight()
        {
            // The audit span is present while the SECURITY_CODE right exists. Removing that right
            // drops both the security code box and the audit caption, yet the XUID_CODE span still
            // shows.
            Reset(Center("C01", "Alpha"));
            Assert.Contains("<span id=\"Txt_CENTERM_UZADD_USER\">", Get("ZZLiveBlock=DEMO"));
            Sql("DELETE FROM ZZDOCS_RIGHT WHERE RIGHT_CODE = 'SECURITY_CODE'");
            string cHtml = Get("ZZLiveBlock=DEMO");
            Assert.DoesNotContain("Txt_CENTERM_USECURITY_CODE1", cHtml);
            Assert.DoesNotContain("Txt_CENTERM_UZADD_USER", cHtml);
            Assert.Contains("<span id=\"Txt_CENTERM_XUID_CODE\">UID02123A</span>", cHtml);
        }

        [Fact]
        public void EachUserDefinedFieldShowsAsABoxOfItsType()
        {
            // Each ZZCDF row's type code picks its input: D gives a date box, L a checkbox and N a
            // number box, while HIDDEN mode gives a hidden input. A caption key found in ZZCAPTION
            // replaces the field's own label, and the row marked NO gets a starred label.
            Reset(Center("C01", "Alpha") + "INSERT INTO ZZCAPTION VALUES ('UID02123A', 'lbl_AREA', 'Area size');"
                  + "INSERT INTO ZZCDF VALUES ('UID02123A', 'OPENED', 'Opened on', 'D', 10, 0, 'ADDNEW,UPDATE', 'YES', '', 1),"
                  + " ('UID02123A', 'ACTIVE', 'Active', 'L', 1, 0, 'ADDNEW,UPDATE', 'NO', '', 2),"
                  + " ('UID02123A', 'AREA', 'Area', 'N', 10, 2, 'ADDNEW,UPDATE', 'YES', 'lbl_AREA', 3),"
                  + " ('UID02123A', 'NOTE', 'Note', '', 20, 0, 'HIDDEN', 'YES', '', 4);");
            string cHtml = Get("ZZLiveBlock=DEMO");
            Assert.Contains("<label>Opened on</label> <input type=\"date\" name=\"Txt_CDF_OPENED\"", cHtml);
            Assert.Contains("<label>Active *</label> <input type=\"checkbox\" name=\"Txt_CDF_ACTIVE\"", cHtml);
            Assert.Contains("<label>Area size</label> <input type=\"number\" name=\"Txt_CDF_AREA\"", cHtml);
            Assert.Contains("<input type=\"hidden\" name=\"Txt_CDF_NOTE\"", cHtml);
            // After New, the number box is empty and takes its maxlength of 10 from the row's
            // length column.
            Assert.Contains("name=\"Txt_CDF_AREA\" value=\"\" maxlength=\"10\">", Click(cHtml, "New"));
        }
    }
}
