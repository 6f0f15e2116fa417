/*
 * Names the kinds of logged event and the call outcomes.
 */
namespace PvDesignerLogging
{
    public enum PvDesignerLogType
    {
        /// <summary>
        /// Zero value, so an unset log type reads as None.
        /// </summary>
        None,
        RegisterTrialLicense,
        RegisterValidLicense,
        LogDesignSummary,
        LogDesignCreation,
        LogDesignCsvExport
    }

    public enum PvDesignerLoggingResultStatus
    {
        Ok,
        Error
    }
}
