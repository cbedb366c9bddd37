/*
 * Static wrapper over one log4net logger that writes error, fatal, warning, information and debug
 * entries in a fixed text layout. Each method catches its own failure and hands it to LogError,
 * and the string overload of LogError drops whatever it hits, so no logging call throws to its
 * caller.
 */
using System;
using log4net;

namespace QUARENOR.Migration.Sharepoint
{
    class ExceptionLogger
    {
        /// <summary>
        /// Shared by every method, so all entries go to whatever appenders are configured for the
        /// logger named "ExceptionLogger".
        /// </summary>
        private static readonly ILog m_objLogFile = LogManager.GetLogger("ExceptionLogger");      

        /// <summary>
        /// Loads log4net settings from the application configuration file; call it before logging
        /// so entries have somewhere to go.
        /// </summary>
        public static void ConfigureLogFile()
        {
            try
            {
                log4net.Config.XmlConfigurator.Configure();                
            }
            catch (Exception exp)
            {
                LogError("ExceptionLogger", "ConfigureLogFile", exp);
            }
        }

        public static void LogFatal(String p_ClassName, String p_MethodName, Exception p_ExObj)
        {
            try
            {
                m_objLogFile.Fatal("----------------------FATAL--------------------");
                // Written as "Class -> Method() : message", with the stack trace on its own line
                // between the banner lines.
                m_objLogFile.Fatal(p_ClassName + " -> " + p_MethodName + "() : " + p_ExObj.Message);
                m_objLogFile.Fatal("Stack Strace :: " + p_ExObj.StackTrace);
                m_objLogFile.Fatal("----------------------FATAL--------------------");
            }
            catch (Exception exp)
            {
                LogError("ExceptionLogger", "LogFatal", exp);
            }
        }

        public static void LogError(String p_ClassName, String p_MethodName, Exception p_ExObj)
        {
            try
            {                                
                // The blank entry separates each error from the one before.
                m_objLogFile.Error("");
                m_objLogFile.Error(p_ClassName + " -> " + p_MethodName + "() : " + p_ExObj.Message);
                m_objLogFile.Error("Stack Strace :: " + p_ExObj.StackTrace);
            }
            catch (Exception ex)
            {
                // Falls back to the string overload with only the message, so a failure here never
                // calls this method again; a null p_ExObj, for example, throws on Message and
                // lands here.
                LogError("ExceptionLogger", "LogError-1", ex.Message);
            }
        }

        public static void LogError(String p_ClassName, String p_MethodName, String p_ErrorMsg)
        {
            try
            {
                m_objLogFile.Error("");
                m_objLogFile.Error(p_ClassName + " -> " + p_MethodName + "() : " + p_ErrorMsg);                
            }
            catch (Exception)
            {
            }
        }

        public static void LogWarning(String p_Info)
        {
            try
            {
                // Quotes mark the text's bounds, so an empty string shows as ''.
                m_objLogFile.Warn("'" + p_Info + "'");
            }
            catch (Exception exp)
            {
                LogError("ExceptionLogger", "LogWarning", exp);
            }
        }

        public static void LogInformation(String p_Info)
        {
            try
            {
                m_objLogFile.Info("'" + p_Info + "'");
            }
            catch (Exception exp)
            {
                LogError("ExceptionLogger", "LogInformation", exp);
            }
        }

        public static void LogDebug(String p_DebugInfo)
        {
            try
            {
                m_objLogFile.Debug("'" + p_DebugInfo + "'");
            }
            catch (Exception exp)
            {
                LogError("ExceptionLogger", "LogDebug", exp);
            }
        }
    }
}
