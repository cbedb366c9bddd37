/*
 * Reads summary and custom document properties from an Office file through the DSOFile COM
 * component and copies the requested ones into a dictionary the caller owns. GetMetaInfo opens the
 * file, asks GetAttributeValue for each requested name, and passes each non-null string result to
 * SetColVal, which adds or overwrites the entry under that name. Errors are logged through
 * ExceptionLogger and not thrown, at two levels: a failure on one attribute skips only that
 * attribute, while a failure opening the file ends the whole call. The COM objects are released in
 * a finally block whatever happens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using DSOFile;
using QUARENOR.Migration.Sharepoint;

namespace MSOfficeProcessor
{
    [Serializable]
    public class MSOffice : IMetaInfoProcessor.IProcessor
    {
        public MSOffice()
        {
        }

        /// <summary>
        /// Each entry of p_MSOfficeArribList is expected to be a string and serves as both lookup
        /// name and dictionary key, so the key keeps the caller's casing even though matching
        /// ignores case.
        /// </summary>
        public void GetMetaInfo(ArrayList p_MSOfficeArribList, String p_FilePath, ref Dictionary<String, Object> p_colNameWithValue)
        {
            // Declared outside the try so the finally block can release them even when Open or a
            // later step throws.
            OleDocumentPropertiesClass m_oDocument = null;
            SummaryProperties m_oSummProps = null;

            try
            {
                // Asserts unmanaged-code permission for the COM calls below, so a caller further
                // up the stack that lacks it does not fail the demand.
                SecurityPermission m_oPermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                m_oPermission.Assert();

                m_oDocument = new OleDocumentPropertiesClass();
                m_oDocument.Open(p_FilePath, true, dsoFileOpenOptions.dsoOptionUseMBCStringsForNewSets);
                m_oSummProps = m_oDocument.SummaryProperties;

                foreach (string sItem in p_MSOfficeArribList)
                {
                    // Each attribute gets its own try, so a failing lookup or cast is logged with
                    // its name and the file path and the loop continues with the next attribute.
                    try
                    {
                        Object o_ColValue = null;
                        ExceptionLogger.LogInformation("Attrib-" + sItem);
                        o_ColValue = GetAttributeValue(m_oSummProps, m_oDocument, sItem, o_ColValue);

                        ExceptionLogger.LogInformation("Attrib-" + o_ColValue);
                        // Only strings get past this cast; a boxed number, date or boolean makes
                        // it throw, which the catch below handles for this attribute alone.
                        String str = (String)o_ColValue;


                        // A null value, as when the name matched no property, stores nothing, so a
                        // key already in the dictionary keeps its old value.
                        if (str == null)
                            continue;

                        // Every equals sign becomes an underscore, so "a=b" is stored as "a_b".
                        str = str.Replace("=", "_");
                        SetColVal(p_colNameWithValue, sItem, str);
                    }
                    catch (Exception exp)
                    {
                        ExceptionLogger.LogError("MSOffice", "addMSWordColValues-In For Attrib:'" + sItem + "' FilePath:'" + p_FilePath + "'", exp);
                    }
                }

                // Reached only after Open succeeded; when an earlier step throws, no Close happens
                // and only the release in the finally block runs.
                m_oDocument.Close(false);
            }
            catch (Exception exp)
            {
                ExceptionLogger.LogError("MSOfficeAttributes", "addMSWordColValues FilePath:'" + p_FilePath + "'", exp);
            }
            finally
            {
                // Release connections to close file
                if (m_oDocument != null && Marshal.IsComObject(m_oDocument))
                    Marshal.ReleaseComObject(m_oDocument);

                if (m_oSummProps != null && Marshal.IsComObject(m_oSummProps))
                    Marshal.ReleaseComObject(m_oSummProps);
            }
        }

        /// <summary>
        /// Looks the name up case-insensitively, first among the fixed summary properties in the
        /// switch, then among the custom properties. oValue comes back unchanged when nothing
        /// matches, and GetMetaInfo passes null for it.
        /// </summary>
        private static Object GetAttributeValue(SummaryProperties oSummProps, OleDocumentPropertiesClass m_oDocument, String Attrib, Object oValue)
        {
            // Only the spellings below match after lowering, so "Word Count" reaches the word
            // count case but "WordCount" does not.
            switch (Attrib.ToLower())
            {
                case "title":
                    {
                        oValue = oSummProps.Title;
                    }
                    break;

                case "author":
                    {
                        oValue = oSummProps.Author;
                    }
                    break;

                case "subject":
                    {
                        oValue = oSummProps.Subject;
                    }
                    break;

                case "company":
                    {
                        oValue = oSummProps.Company;
                    }
                    break;

                case "comments":
                    {
                        oValue = oSummProps.Comments;
                    }
                    break;

                case "application":
                    {
                        oValue = oSummProps.ApplicationName;
                    }
                    break;

                case "version":
                    {
                        oValue = oSummProps.Version;
                    }
                    break;

                case "category":
                    {
                        oValue = oSummProps.Category;
                    }
                    break;

                case "keywords":
                    {
                        oValue = oSummProps.Keywords;
                    }
                    break;

                case "manager":
                    {
                        oValue = oSummProps.Manager;
                    }
                    break;

                case "last author":
                    {
                        oValue = oSummProps.LastSavedBy;
                    }
                    break;

                case "word count":
                    {
                        oValue = oSummProps.WordCount;
                    }
                    break;

                case "page count":
                    {
                        oValue = oSummProps.PageCount;
                    }
                    break;

                case "paragraph count":
                    {
                        oValue = oSummProps.ParagraphCount;
                    }
                    break;

                case "line count":
                    {
                        oValue = oSummProps.LineCount;
                    }
                    break;

                case "character count":
                    {
                        oValue = oSummProps.CharacterCount;
                    }
                    break;

                case "character count (w/spaces)":
                    {
                        oValue = oSummProps.CharacterCountWithSpaces;
                    }
                    break;

                case "byte count":
                    {
                        oValue = oSummProps.ByteCount;
                    }
                    break;

                case "presentation format":
                    {
                        oValue = oSummProps.PresentationFormat;
                    }
                    break;

                case "slide count":
                    {
                        oValue = oSummProps.SlideCount;
                    }
                    break;

                case "note count":
                    {
                        oValue = oSummProps.NoteCount;
                    }
                    break;

                case "hidden slides":
                    {
                        oValue = oSummProps.HiddenSlideCount;
                    }
                    break;

                case "multimedia clips":
                    {
                        oValue = oSummProps.MultimediaClipCount;
                    }
                    break;

                case "date created":
                    {
                        oValue = oSummProps.DateCreated;
                    }
                    break;

                case "date last printed":
                    {
                        oValue = oSummProps.DateLastPrinted;
                    }
                    break;

                case "date last saved":
                    {
                        oValue = oSummProps.DateLastSaved;
                    }
                    break;

                case "editing time (mins)":
                    {
                        oValue = oSummProps.TotalEditTime;
                    }
                    break;

                case "revision":
                    {
                        oValue = oSummProps.RevisionNumber;
                    }
                    break;

                case "isshared":
                    {
                        oValue = oSummProps.SharedDocument;
                    }
                    break;
            }

            // A matching custom property overrides the built-in value, and with several matches
            // the last one wins; for "Title", a custom property named "TITLE" would replace the
            // summary title. Properties of undefined type are skipped.
            foreach (CustomProperty prop in m_oDocument.CustomProperties)
            {
                if (prop.Type != dsoFilePropertyType.dsoPropTypeUndefined)
                {
                    if (prop.Name.ToLower() == Attrib.ToLower())
                        oValue = prop.Value;
                }
            }

            return oValue;
        }

        /// <summary>
        /// Adds the value or overwrites an existing one, with keys matched by the dictionary's own
        /// comparer; failures are logged, not rethrown.
        /// </summary>
        private static void SetColVal(Dictionary<String, Object> m_colNameWithValue, String in_ColName, Object in_Value)
        {
            try
            {
                if (!m_colNameWithValue.ContainsKey(in_ColName))
                    m_colNameWithValue.Add(in_ColName, in_Value);
                else
                    m_colNameWithValue[in_ColName] = in_Value;
            }
            catch (Exception exp)
            {
                ExceptionLogger.LogError("MSOfficeAttributes", "SetColVal", exp);
            }
        }
    }
}
