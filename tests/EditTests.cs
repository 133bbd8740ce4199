/*
 * Checks adding, editing and deleting center records. Each test builds rows with Center, passes
 * them to Reset and clicks New, Edit, Save or Delete with field values. It then checks both the
 * returned page and the table itself through Sql. Each refusal is tried twice: once for a record
 * changed under the page, and once for a user whose ZZDOCS_RIGHT row for the action was deleted.
 * The table is shown unchanged each time. Errors appear as li items in the exceptions list, which
 * is empty after a successful save.
 */
using Xunit;
using static Ixlelin.UserPanel.Tests.Screen;

namespace Ixlelin.UserPanel.Tests
{
    public class EditTests
    {
        [Fact]
        public void NewFillsTheDefaultsAndSaveAddsTheRecordWithTheUsersSecurity()
        {
            // The ZZDEFAULT row gives CTR_TYPE the value HQ on screen UID02123A. The ZZDATA_RIGHT
            // update gives the user security code S1 and right 70, which the saved row is expected
            // to carry in ZSECURITY_CODE1 and ZSECURITY_RIGHT.
            Reset(Center("C01", "Alpha") + "INSERT INTO ZZDEFAULT VALUES ('UID02123A', 'CTR_TYPE', 'HQ');"
                  + "UPDATE ZZDATA_RIGHT SET SECURITY_CODE1 = 'S1', SECURITY_RIGHT = 70;");
            string cHtml = Click(Get("ZZLiveBlock=DEMO&lnk_CENTERM_CTR_CODE=C01"), "New");
            Assert.Equal("ADDNEW", Value(cHtml, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("HQ", Value(cHtml, "Txt_CENTERM_CTR_TYPE"));
            // In ADDNEW the code box is empty and has no readonly attribute; on the Edit page the
            // same box is readonly.
            Assert.Contains("name=\"Txt_CENTERM_CTR_CODE\" value=\"\" maxlength=\"8\">", cHtml);
            Assert.Contains(">Save</button>", cHtml);
            // Only code and name are typed, and the type comes from the default, so the stored row
            // reads Echo/HQ/ADMIN/S1/70, with ADMIN as the adding user.
            cHtml = Click(cHtml, "Save", "Txt_CENTERM_CTR_CODE", "C05", "Txt_CENTERM_CTR_NAME01", "Echo");
            Assert.Contains("<ul class=\"exceptions\"></ul>", cHtml);
            Assert.Equal("VIEW", Value(cHtml, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("Echo/HQ/ADMIN/S1/70", Sql("SELECT CTR_NAME01 || '/' || CTR_TYPE || '/' || ZADD_USER || '/' || ZSECURITY_CODE1 || '/' || ZSECURITY_RIGHT FROM CENTERM WHERE CTR_CODE = 'C05'"));
            Assert.Contains("<span id=\"Txt_CENTERM_USECURITY_CODE1\">S1</span>", cHtml);
            Assert.Contains("<span id=\"Txt_CENTERM_USECURITY_RIGHT\">70</span>", cHtml);
        }

        [Fact]
        public void SaveNewRefusesMissingCodeOrNameATakenCodeAndAUserWithoutTheRight()
        {
            Reset(Center("C01", "Alpha"));
            // All three saves post this same New page, so each one starts from ADDNEW and none
            // depends on the failure before it.
            string cHtml = Click(Get("ZZLiveBlock=DEMO"), "New");
            string cMissing = Click(cHtml, "Save");
            // An empty form fails on both required boxes at once, code and name, and the page
            // stays in ADDNEW.
            Assert.Contains("<li>CTR_CODE DataMiss </li><li>CTR_NAME01 DataMiss </li>", cMissing);
            Assert.Equal("ADDNEW", Value(cMissing, "ZZVIEW_STATUS_CODE"));
            Assert.Contains("<li>CTR_CODE DataExist C01</li>", Click(cHtml, "Save", "Txt_CENTERM_CTR_CODE", "C01", "Txt_CENTERM_CTR_NAME01", "Other"));
            Assert.Equal("Alpha", Sql("SELECT CTR_NAME01 FROM CENTERM WHERE CTR_CODE = 'C01'"));
            // Without the ADDNEW row in ZZDOCS_RIGHT, the otherwise valid new code C05 is refused
            // with NotAddnewRight, and the table keeps its one row.
            Sql("DELETE FROM ZZDOCS_RIGHT WHERE RIGHT_CODE = 'ADDNEW'");
            Assert.Contains("UID02123A NotAddnewRight", Click(cHtml, "Save", "Txt_CENTERM_CTR_CODE", "C05", "Txt_CENTERM_CTR_NAME01", "Echo"));
            Assert.Equal("1", Sql("SELECT COUNT(*) FROM CENTERM"));
        }

        [Fact]
        public void EditSavesTheChanges()
        {
            // ZSECURITY_RIGHT is set on the row itself. It is still 70 in both table and page
            // after the save, so an update keeps security columns it was not posted.
            Reset(Center("C01", "Alpha") + "UPDATE CENTERM SET ZSECURITY_RIGHT = 70;");
            string cHtml = Click(Get("ZZLiveBlock=DEMO"), "Edit");
            Assert.Equal("UPDATE", Value(cHtml, "ZZVIEW_STATUS_CODE"));
            Assert.Contains("name=\"Txt_CENTERM_CTR_CODE\" value=\"C01\" maxlength=\"8\" readonly>", cHtml);
            Assert.Contains("<span id=\"Txt_CENTERM_USECURITY_RIGHT\">70</span>", cHtml);
            // Only name and phone are posted, and ZCHG_USER is expected to become ADMIN.
            cHtml = Click(cHtml, "Save", "Txt_CENTERM_CTR_NAME01", "Alpha 2", "Txt_CENTERM_CTR_TEL", "555");
            Assert.Equal("VIEW", Value(cHtml, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("Alpha 2/555/ADMIN/70", Sql("SELECT CTR_NAME01 || '/' || CTR_TEL || '/' || ZCHG_USER || '/' || ZSECURITY_RIGHT FROM CENTERM"));
            Assert.Contains("<span id=\"Txt_CENTERM_UZCHG_USER\">ADMIN</span>", cHtml);
            Assert.Contains("<span id=\"Txt_CENTERM_USECURITY_RIGHT\">70</span>", cHtml);
        }

        [Fact]
        public void EditRefusesAGoneCodeAndAUserWithoutTheRight()
        {
            Reset(Center("C01", "Alpha"));
            string cHtml = Click(Get("ZZLiveBlock=DEMO"), "Edit");
            // Renaming the row to C09 after Edit leaves the page holding a code that no longer
            // exists. Save then reports DataNotFd, stays in UPDATE and keeps the typed name Alpha
            // 2.
            Sql("UPDATE CENTERM SET CTR_CODE = 'C09'");
            string cGone = Click(cHtml, "Save", "Txt_CENTERM_CTR_NAME01", "Alpha 2");
            Assert.Contains("<li>CTR_CODE DataNotFd </li>", cGone);
            Assert.Equal("UPDATE", Value(cGone, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("Alpha 2", Value(cGone, "Txt_CENTERM_CTR_NAME01"));
            // The rename is undone first, so the second refusal can only come from the missing
            // UPDATE right, not from a missing code.
            Sql("UPDATE CENTERM SET CTR_CODE = 'C01'; DELETE FROM ZZDOCS_RIGHT WHERE RIGHT_CODE = 'UPDATE'");
            Assert.Contains("UID02123A NotUpdateRight", Click(cHtml, "Save", "Txt_CENTERM_CTR_NAME01", "Alpha 2"));
            Assert.Equal("Alpha", Sql("SELECT CTR_NAME01 FROM CENTERM"));
        }

        [Fact]
        public void DeleteRemovesTheRecordAndShowsTheNextOne()
        {
            Reset(Center("C01", "Alpha") + Center("C02", "Beta"));
            // With C01 shown first, Delete leaves only C02 in the table, and the page moves on to
            // C02 in both the fields and the grid.
            string cHtml = Click(Get("ZZLiveBlock=DEMO"), "Delete");
            Assert.Equal("C02", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
            Assert.Equal("C02", Sql("SELECT group_concat(CTR_CODE) FROM CENTERM"));
            Assert.Equal("C02", Grid(cHtml));
        }

        [Fact]
        public void DeleteRefusesAGoneCodeAndAUserWithoutTheRight()
        {
            Reset(Center("C01", "Alpha") + Center("C02", "Beta"));
            string cHtml = Get("ZZLiveBlock=DEMO");
            // The page still shows C01 while the row now has code C09, so Delete finds no row for
            // C01.
            Sql("UPDATE CENTERM SET CTR_CODE = 'C09' WHERE CTR_CODE = 'C01'");
            Assert.Contains("<li>CTR_CODE DataNotFd </li>", Click(cHtml, "Delete"));
            Sql("DELETE FROM ZZDOCS_RIGHT WHERE RIGHT_CODE = 'DELETE'");
            // A fresh page is fetched because the old one holds the vanished code C01. With the
            // DELETE right removed, the refusal is NotDeleteRight and both rows remain.
            Assert.Contains("UID02123A NotDeleteRight", Click(Get("ZZLiveBlock=DEMO"), "Delete"));
            Assert.Equal("2", Sql("SELECT COUNT(*) FROM CENTERM"));
        }

        [Fact]
        public void UserDefinedActionReturnsTheEntityUnchangedAndCommitsNothing()
        {
            Reset(Center("C01", "Alpha"));
            // The post is built by hand: a postback in VIEW status with a changed name and the
            // event PRINT;LABEL, which is not among the events ZZBTNS gives its buttons. The page
            // echoes the posted name Changed with no exceptions, while the table still holds
            // Alpha.
            string cHtml = Get("ZZLiveBlock=DEMO&IsPostBack=YES&ZZEventArgs=PRINT;LABEL&ZZEventStatus=VIEW&Txt_CENTERM_CTR_CODE=C01&Txt_CENTERM_CTR_NAME01=Changed");
            Assert.Contains("<ul class=\"exceptions\"></ul>", cHtml);
            Assert.Equal("Changed", Value(cHtml, "Txt_CENTERM_CTR_NAME01"));
            Assert.Equal("Alpha", Sql("SELECT CTR_NAME01 FROM CENTERM"));
        }
    }
}
