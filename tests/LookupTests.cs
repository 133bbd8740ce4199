/*
 * Checks the quick lookup and the grid under the record. The lookup searches any column by
 * default; with ZZLOOKUP_ANY_COLUMN set to NO it searches only the column picked in a select. The
 * typed text may match anywhere inside a value. The grid shows the matching rows a page at a time,
 * and its Pick button loads a row into the fields. Clicking the screen's tab, UID02123A, brings
 * back the lookup, stage and record from the panels rather than from the posted boxes.
 */
using System.Linq;
using Xunit;
using static Ixlelin.UserPanel.Tests.Screen;

namespace Ixlelin.UserPanel.Tests
{
    public class LookupTests
    {
        /// <summary>
        /// Each center has a distinct phone, so a phone search for 22 can match only C02's 222.
        /// </summary>
        private static readonly string CENTERS = Center("C01", "Alpha", "111") + Center("C02", "Beta", "222") + Center("C03", "Gamma", "333");
        /// <summary>
        /// ZZSetting.getBoolean reads any value other than YES as false, so NO here turns the
        /// any-column lookup off.
        /// </summary>
        private const string ONE_COLUMN = "INSERT INTO ZZSETTING VALUES ('ZZLOOKUP_ANY_COLUMN', 'NO');";

        [Fact]
        public void LookupOnAnyColumnFindsTheRecordAndFiltersTheGrid()
        {
            Reset(CENTERS);
            string cHtml = Get("ZZLiveBlock=DEMO");
            // Without the setting row, the hidden choice is ZZLOOKUP_ANY_COLUMN and no column
            // select is drawn.
            Assert.Equal("ZZLOOKUP_ANY_COLUMN", Value(cHtml, "Txt_Quick_Field"));
            Assert.DoesNotContain("<select", cHtml);
            // The text amm occurs only inside Gamma, so both the record and the single grid row
            // are C03.
            cHtml = Click(cHtml, "Lookup", "Txt_Quick_Lookup", "amm");
            Assert.Equal("C03", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
            Assert.Equal("C03", Grid(cHtml));
            // The lookup text stays in its box, so the grid stays filtered on the next post.
            Assert.Equal("C03", Grid(Click(cHtml, "First")));
        }

        [Fact]
        public void LookupOnTheChosenColumnOnly()
        {
            Reset(CENTERS + ONE_COLUMN);
            string cHtml = Get("ZZLiveBlock=DEMO");
            // The select lists the code column first, under its caption Center code.
            Assert.Contains("<select name=\"Txt_Quick_Field\"><option value=\"CENTERM.CTR_CODE\">Center code</option>", cHtml);
            string cFound = Click(cHtml, "Lookup", "Txt_Quick_Field", "CENTERM.CTR_TEL", "Txt_Quick_Lookup", "22");
            Assert.Equal("C02", Value(cFound, "Txt_CENTERM_CTR_CODE"));
            Assert.Equal("C02", Grid(cFound));
            Assert.Contains("<option value=\"CENTERM.CTR_TEL\" selected>", cFound);
            // The name is not searched: the record stays and the grid is empty.
            string cMissed = Click(cHtml, "Lookup", "Txt_Quick_Field", "CENTERM.CTR_TEL", "Txt_Quick_Lookup", "Beta");
            Assert.Equal("C01", Value(cMissed, "Txt_CENTERM_CTR_CODE"));
            Assert.Equal("", Grid(cMissed));
            // Without a column choice the code is searched, and the tab brings the code column back.
            string cCode = Click(cHtml, "Lookup", "Txt_Quick_Field", "", "Txt_Quick_Lookup", "03");
            Assert.Equal("C03", Value(cCode, "Txt_CENTERM_CTR_CODE"));
            Assert.Equal("C03", Grid(Click(cCode, "UID02123A")));
        }

        [Fact]
        public void PagesTheGridAndPicksARow()
        {
            // Twenty centers, C01 to C20, give a first page of 15 rows and a second page of the
            // remaining 5, C16 to C20.
            Reset(string.Concat(Enumerable.Range(1, 20).Select(i => Center("C" + i.ToString("00"), "Center " + i))));
            string cHtml = Get("ZZLiveBlock=DEMO");
            Assert.Equal(15, Grid(cHtml).Split(',').Length);
            Assert.DoesNotContain(">1</button>", cHtml);
            // Paging changes only the grid, and the fields still show C01. Pick then loads the
            // first row of page 2, C16, and that row is marked with the pointer class.
            cHtml = Click(cHtml, "2");
            Assert.Equal("C16,C17,C18,C19,C20", Grid(cHtml));
            Assert.Contains(">1</button>", cHtml);
            Assert.Equal("C01", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
            cHtml = Click(cHtml, "Pick");
            Assert.Equal("C16", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
            Assert.Equal("Center 16", Value(cHtml, "Txt_CENTERM_CTR_NAME01"));
            Assert.Matches("<tr class=\"pointer\"><td><button [^>]*>Pick</button></td><td>C16</td>", cHtml);
            Assert.Equal("C16,C17,C18,C19,C20", Grid(cHtml));
        }

        [Fact]
        public void ActiveTabRestoresLookupColumnStageAndRecordFromThePanels()
        {
            Reset(CENTERS + ONE_COLUMN);
            // The screen is opened at stage S1, and the lookup on the phone column leaves C02 and
            // the text 22 on the page.
            string cHtml = Get("ZZLiveBlock=DEMO&ZZEventStage=S1");
            cHtml = Click(cHtml, "Lookup", "Txt_Quick_Field", "CENTERM.CTR_TEL", "Txt_Quick_Lookup", "22");
            // The tab click posts other values in every one of these boxes: the code column, an
            // empty lookup, record C03 and an empty stage. The asserts show the page ignores them
            // and brings back C02, Beta, 22, the filtered grid and S1.
            cHtml = Click(cHtml, "UID02123A", "Txt_Quick_Field", "CENTERM.CTR_CODE", "Txt_Quick_Lookup", "",
                          "Txt_CENTERM_CTR_CODE", "C03", "ZZEventStage", "");
            Assert.Equal("C02", Value(cHtml, "Txt_CENTERM_CTR_CODE"));
            Assert.Equal("Beta", Value(cHtml, "Txt_CENTERM_CTR_NAME01"));
            Assert.Equal("22", Value(cHtml, "Txt_Quick_Lookup"));
            Assert.Equal("C02", Grid(cHtml));
            Assert.Contains("<span id=\"Txt_CENTERM_USTAGE_CODE\">S1</span>", cHtml);
        }
    }
}
