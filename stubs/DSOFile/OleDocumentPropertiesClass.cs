// Stand-in for the DSOFile COM component (Dsofile.dll), which needs Windows COM: it reads the document
// properties of an OLE compound document (.doc, .xls, .ppt ...) through NPOI and never writes the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;

namespace DSOFile
{
    public class OleDocumentPropertiesClass
    {
        private SummaryProperties m_oSummaryProperties;
        private List<CustomProperty> m_colCustomProperties;

        public SummaryProperties SummaryProperties { get { return m_oSummaryProperties; } }

        /// <summary>
        /// The custom properties in the order the document stores them.
        /// </summary>
        public IEnumerable<CustomProperty> CustomProperties { get { return m_colCustomProperties; } }

        /// <summary>
        /// This reads the SummaryInformation and DocumentSummaryInformation property sets and the custom
        /// properties of the latter, then closes the file again. The file is always opened read-only.
        /// A missing file, or one that is no OLE compound document, throws.
        /// </summary>
        public void Open(String sfilename, bool ReadOnly, dsoFileOpenOptions Options)
        {
            POIFSFileSystem oFileSystem = new POIFSFileSystem(new FileInfo(sfilename), true);
            try
            {
                HPSFPropertiesOnlyDocument oDocument = new HPSFPropertiesOnlyDocument(oFileSystem);
                // A property set that the document lacks reads as an empty one.
                SummaryInformation oSummary = oDocument.SummaryInformation ?? PropertySetFactory.CreateSummaryInformation();
                DocumentSummaryInformation oDocSummary = oDocument.DocumentSummaryInformation ?? PropertySetFactory.CreateDocumentSummaryInformation();

                m_oSummaryProperties = new SummaryProperties(oSummary, oDocSummary);
                m_colCustomProperties = new List<CustomProperty>();
                if (oDocSummary.CustomProperties != null)
                {
                    foreach (NPOI.HPSF.CustomProperty oProperty in oDocSummary.CustomProperties.Values.Cast<NPOI.HPSF.CustomProperty>().OrderBy(oStored => oStored.ID))
                        m_colCustomProperties.Add(new CustomProperty(oProperty.Name, oProperty.Value));
                }
            }
            finally
            {
                oFileSystem.Close();
            }
        }

        /// <summary>
        /// The file was closed when Open had read it; this drops what was read. Nothing is ever saved.
        /// </summary>
        public void Close(bool SaveBeforeClose)
        {
            m_oSummaryProperties = null;
            m_colCustomProperties = null;
        }
    }
}
