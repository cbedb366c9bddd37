using System;
using System.Collections;
using System.Collections.Generic;
using MSOfficeProcessor;

namespace QUARENOR.Migration.Sharepoint
{
    class Program
    {
        /// <summary>
        /// args[0] is the document and the other arguments are the attribute labels. Each text
        /// property found is printed as name=value on standard output; the log goes where App.config
        /// sends it.
        /// </summary>
        static void Main(String[] args)
        {
            ExceptionLogger.ConfigureLogFile();
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: QUARENOR.Migration.Sharepoint.exe <file> [<attribute label> ...]");
                return;
            }

            IMetaInfoProcessor.IProcessor oProcessor = new MSOffice();
            ArrayList colAttributes = new ArrayList(args);
            colAttributes.RemoveAt(0);
            Dictionary<String, Object> colNameWithValue = new Dictionary<String, Object>();
            oProcessor.GetMetaInfo(colAttributes, args[0], ref colNameWithValue);

            foreach (KeyValuePair<String, Object> oEntry in colNameWithValue)
                Console.WriteLine(oEntry.Key + "=" + oEntry.Value);
        }
    }
}
