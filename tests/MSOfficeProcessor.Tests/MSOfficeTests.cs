/*
 * Tests the MSOffice metadata processor end to end. Each test builds a real .xls through NPOI with
 * known built-in and custom properties in its own temporary folder, then reads it back through the
 * IProcessor interface. It then checks either the returned dictionary or the log4net error lines:
 * the first test covers which labels produce entries and how values come back, and the second
 * covers failures being logged instead of thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net.Appender;
using log4net.Config;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using Xunit;

namespace MSOfficeProcessor.Tests
{
    public class MSOfficeTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder, which
        /// Dispose deletes with all its contents.
        /// </summary>
        private readonly String m_sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public MSOfficeTests()
        {
            Directory.CreateDirectory(m_sFolder);
        }

        public void Dispose()
        {
            Directory.Delete(m_sFolder, true);
        }

        /// <summary>
        /// Writes an .xls whose Title holds "=" and whose custom properties hold Client and a Subject
        /// beside the built-in one.
        /// </summary>
        private String MakeWorkbook()
        {
            HSSFWorkbook oWorkbook = new HSSFWorkbook();
            oWorkbook.CreateSheet("Sheet1");
            // This creates the SummaryInformation and DocumentSummaryInformation sets that the
            // following lines write into.
            oWorkbook.CreateInformationProperties();
            oWorkbook.SummaryInformation.Title = "Budget=2027=Q1";
            oWorkbook.SummaryInformation.Author = "Ann";
            oWorkbook.SummaryInformation.Subject = "Built-in subject";
            oWorkbook.SummaryInformation.WordCount = 42;
            oWorkbook.DocumentSummaryInformation.Company = "Acme";
            CustomProperties oCustom = new CustomProperties();
            oCustom.Put("Client", "Contoso");
            // The custom Subject shares its label with the built-in Subject, so the test can show
            // which of the two is returned.
            oCustom.Put("Subject", "Custom subject");
            oWorkbook.DocumentSummaryInformation.CustomProperties = oCustom;

            String sPath = Path.Combine(m_sFolder, "report.xls");
            using (FileStream oStream = File.Create(sPath))
            {
                oWorkbook.Write(oStream);
            }
            return sPath;
        }

        private static Dictionary<String, Object> Read(String p_FilePath, params String[] p_Attributes)
        {
            IMetaInfoProcessor.IProcessor processor = new MSOffice();
            Dictionary<String, Object> colNameWithValue = new Dictionary<String, Object>();
            processor.GetMetaInfo(new ArrayList(p_Attributes), p_FilePath, ref colNameWithValue);
            return colNameWithValue;
        }

        private static List<String> LoggedErrors(MemoryAppender p_oAppender)
        {
            // Only Error-level events count, as their rendered message text.
            return p_oAppender.GetEvents().Where(oEvent => oEvent.Level == log4net.Core.Level.Error)
                .Select(oEvent => oEvent.RenderedMessage).ToList();
        }

        [Fact]
        public void GetMetaInfo_ReturnsExactlyTheRequestedTextProperties()
        {
            Dictionary<String, Object> colNameWithValue = Read(MakeWorkbook(),
                "TITLE", "author", "Company", "Client", "Subject", "Word Count", "Keywords", "No Such Label");

            // The keys keep the spelling they were requested with, and "=" in the title comes back
            // as "_". The integer Word Count, the unset Keywords and the unknown label give no
            // entry, and the custom Subject is returned rather than the built-in one.
            Dictionary<String, Object> colExpected = new Dictionary<String, Object>
            {
                { "TITLE", "Budget_2027_Q1" },
                { "author", "Ann" },
                { "Company", "Acme" },
                { "Client", "Contoso" },
                { "Subject", "Custom subject" },
            };
            Assert.Equal(colExpected, colNameWithValue);
        }

        [Fact]
        public void GetMetaInfo_LogsFailuresAndNeverThrows()
        {
            MemoryAppender oAppender = new MemoryAppender();
            // This sends log4net output to the in-memory appender so the error lines can be
            // checked.
            BasicConfigurator.Configure(oAppender);

            String sMissing = Path.Combine(m_sFolder, "missing.xls");
            // A missing file gives an empty result and no exception, only error lines with the
            // path and then the stack trace.
            Assert.Empty(Read(sMissing, "Title"));
            List<String> colErrors = LoggedErrors(oAppender);
            Assert.Contains(colErrors, sLine => sLine.StartsWith("MSOfficeAttributes -> addMSWordColValues FilePath:'" + sMissing + "'() : "));
            Assert.Contains(colErrors, sLine => sLine.StartsWith("Stack Strace :: "));

            oAppender.Clear();
            String sPath = MakeWorkbook();
            // The failing Word Count is logged per attribute and skipped, and the Title after it
            // is still read.
            Assert.Equal(new[] { "Title" }, Read(sPath, "Word Count", "Title").Keys);
            Assert.Contains(LoggedErrors(oAppender), sLine => sLine.StartsWith("MSOffice -> addMSWordColValues-In For Attrib:'Word Count' FilePath:'" + sPath + "'"));
        }
    }
}
