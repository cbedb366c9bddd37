// Stand-in for the DSOFile COM component (Dsofile.dll): the built-in document properties, read from the
// SummaryInformation and DocumentSummaryInformation property sets through NPOI.
using System;
using NPOI.HPSF;
using NPOI.HPSF.Wellknown;

namespace DSOFile
{
    public class SummaryProperties
    {
        /// <summary>
        /// The "shared document" property of the DocumentSummaryInformation set, which NPOI has no
        /// constant for.
        /// </summary>
        private const int PID_SHAREDDOC = 0x13;

        /// <summary>
        /// The edit time is stored in units of 100 nanoseconds.
        /// </summary>
        private const long EDITTIME_UNITS_PER_MINUTE = 600000000L;

        private readonly SummaryInformation m_oSummary;
        private readonly DocumentSummaryInformation m_oDocSummary;

        internal SummaryProperties(SummaryInformation p_oSummary, DocumentSummaryInformation p_oDocSummary)
        {
            m_oSummary = p_oSummary;
            m_oDocSummary = p_oDocSummary;
        }

        public String Title { get { return m_oSummary.Title; } }
        public String Author { get { return m_oSummary.Author; } }
        public String Subject { get { return m_oSummary.Subject; } }
        public String Comments { get { return m_oSummary.Comments; } }
        public String Keywords { get { return m_oSummary.Keywords; } }
        public String LastSavedBy { get { return m_oSummary.LastAuthor; } }
        public String ApplicationName { get { return m_oSummary.ApplicationName; } }
        public String RevisionNumber { get { return m_oSummary.RevNumber; } }
        public int WordCount { get { return m_oSummary.WordCount; } }
        public int PageCount { get { return m_oSummary.PageCount; } }
        public int CharacterCount { get { return m_oSummary.CharCount; } }
        public DateTime DateCreated { get { return m_oSummary.CreateDateTime.GetValueOrDefault(); } }
        public DateTime DateLastPrinted { get { return m_oSummary.LastPrinted.GetValueOrDefault(); } }
        public DateTime DateLastSaved { get { return m_oSummary.LastSaveDateTime.GetValueOrDefault(); } }
        public int TotalEditTime { get { return (int)(m_oSummary.EditTime / EDITTIME_UNITS_PER_MINUTE); } }

        public String Company { get { return m_oDocSummary.Company; } }
        public String Category { get { return m_oDocSummary.Category; } }
        public String Manager { get { return m_oDocSummary.Manager; } }
        public String PresentationFormat { get { return m_oDocSummary.PresentationFormat; } }
        public int ByteCount { get { return m_oDocSummary.ByteCount; } }
        public int LineCount { get { return m_oDocSummary.LineCount; } }
        public int ParagraphCount { get { return m_oDocSummary.ParCount; } }
        public int CharacterCountWithSpaces { get { return m_oDocSummary.CharCountWithSpaces; } }
        public int SlideCount { get { return m_oDocSummary.SlideCount; } }
        public int NoteCount { get { return m_oDocSummary.NoteCount; } }
        public int HiddenSlideCount { get { return m_oDocSummary.HiddenCount; } }
        public int MultimediaClipCount { get { return m_oDocSummary.MMClipCount; } }
        public bool SharedDocument { get { return true.Equals(m_oDocSummary.GetProperty(PID_SHAREDDOC)); } }

        /// <summary>
        /// The application version is stored as one number, the major version in its high word and the
        /// minor version in its low word; it reads as "major.minor", or null when the document lacks it.
        /// </summary>
        public String Version
        {
            get
            {
                Object oVersion = m_oDocSummary.GetProperty(PropertyIDMap.PID_VERSION);
                if (oVersion == null)
                    return null;
                int iVersion = Convert.ToInt32(oVersion);
                return (iVersion >> 16) + "." + (iVersion & 0xFFFF);
            }
        }
    }
}
