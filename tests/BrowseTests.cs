/*
 * Checks the record browsing of the center screen. Each test starts from Reset, given the rows it
 * needs as SQL, and opens the screen with live block DEMO. It then clicks buttons and reads fields
 * from each returned page. Every Click takes the page the previous one returned, so a test follows
 * one browsing session. At the ends of the table a DataBOF, DataEOF or DataBlank message appears
 * instead of a move.
 */
using Xunit;
using static Ixlelin.UserPanel.Tests.Screen;

namespace Ixlelin.UserPanel.Tests
{
    public class BrowseTests
    {
        /// <summary>
        /// The codes are inserted out of order, C02 before C01, so the asserts that First gives C01
        /// and Next gives C02 show that the screen orders by code, not by insertion.
        /// </summary>
        private const string CENTERS = "INSERT INTO CENTERM (CTR_CODE, CTR_NAME01) VALUES ('C02', 'Beta'), ('C01', 'Alpha'), ('C03', 'Gamma');";

        [Fact]
        public void BrowsesFirstNextPrevLastAndStopsAtTheEnds()
        {
            Reset(CENTERS);
            string cHtml = Click(Get("ZZLiveBlock=DEMO"), "Next");
            Assert.Equal("C02", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
            cHtml = Click(cHtml, "Last");
            Assert.Equal("C03", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
            // Next on the last record, C03, does not wrap round: the record stays Gamma and
            // CTR_CODE reports DataEOF.
            cHtml = Click(cHtml, "Next");
            Assert.Contains("CTR_CODE DataEOF DataEOF", cHtml);
            Assert.Equal("Gamma", Value(cHtml, "Txt_CENTERM_CTR_NAME01"));
            cHtml = Click(cHtml, "Prev");
            Assert.Equal("C02", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
            cHtml = Click(cHtml, "First");
            Assert.Equal("C01", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
            // Prev on C01 is the mirror case: DataBOF, and the record stays C01.
            cHtml = Click(cHtml, "Prev");
            Assert.Contains("CTR_CODE DataBOF DataBOF", cHtml);
            Assert.Equal("C01", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
        }

        [Fact]
        public void EmptyTableShowsDataBlankAndNoEditOrDelete()
        {
            Reset();
            string cHtml = Get("ZZLiveBlock=DEMO");
            // ZZBTNS adds Edit and Delete only when DATA_STATUS_CODE is Verified, and with no rows
            // neither button is drawn.
            Assert.DoesNotContain(">Edit</button>", cHtml);
            Assert.DoesNotContain(">Delete</button>", cHtml);
            Assert.Contains("CTR_CODE DataBlank DataBlank", Click(cHtml, "First"));
            Assert.Contains("CTR_CODE DataBlank DataBlank", Click(cHtml, "Last"));
        }

        [Fact]
        public void OrderByAscNoTurnsTheOrderRound()
        {
            // With ZZOrderByAsc set to NO the order runs C03, C02, C01, so Next steps down and
            // Last lands on C01.
            Reset(CENTERS + "INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', 'NO');");
            string cHtml = Get("ZZLiveBlock=DEMO");
            Assert.Equal("C03", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
            cHtml = Click(cHtml, "Next");
            Assert.Equal("C02", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
            cHtml = Click(cHtml, "Prev");
            Assert.Equal("C03", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
            Assert.Equal("C01", Value(Click(cHtml, "Last"), "Txt_CENTERM_CTR_CODE"));
        }

        [Fact]
        public void CancelShowsTheFirstRecordInViewStatus()
        {
            Reset(CENTERS);
            // The page is opened on C02 through lnk_CENTERM_CTR_CODE, yet Cancel from ADDNEW
            // returns to C01, the first record, not to the one shown before New.
            string cHtml = Click(Get("ZZLiveBlock=DEMO&lnk_CENTERM_CTR_CODE=C02"), "New");
            cHtml = Click(cHtml, "Cancel");
            Assert.Equal("C01", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
            Assert.Equal("VIEW", Value(cHtml, "ZZVIEW_STATUS_CODE"));
        }
    }
}
