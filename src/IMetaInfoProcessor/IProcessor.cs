using System;
using System.Collections;
using System.Collections.Generic;

namespace IMetaInfoProcessor
{
    /// <summary>
    /// A metadata plug-in: reads the named attributes of one file into a name -> value dictionary.
    /// </summary>
    public interface IProcessor
    {
        void GetMetaInfo(ArrayList p_MSOfficeArribList, String p_FilePath, ref Dictionary<String, Object> p_colNameWithValue);
    }
}
