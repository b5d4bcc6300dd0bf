/*
 * Turns short keyword strings into the numeric command and subcommand codes of a QAPI request. It
 * builds the processing-instruction XML that carries those codes along with the caller's
 * arguments, token, user, locale and output flags, then passes that XML and the request XML to
 * QAPIHandler.HandleQAPIReq. Both Execute methods follow one flow: GetPInfoXML encodes the
 * instruction, the handler fills responseXML by reference and returns a code, and the method turns
 * empty replies, non-XML error text and thrown exceptions into an encoded GenericResp. Every
 * member is static and the only shared value is a constant, so calls need no set order. Two
 * further overloads build GetClientPropertiesRequest objects with optional association and
 * child-entity filters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CvEntitiesMsg;
using CVGuiMsg;
using XmlManagedMsg;
using System.Xml.Linq;

using AppMsg;

namespace QAPICsWrapper
{
    /// <summary>
    /// Holds the QAPI code tables and request helpers. It has no instance state, so its members are
    /// used through the type name.
    /// </summary>
    public class CVQAPIRequest
    {
        public const int DEFAULT_COMMCELL_ID = 2;

        #region Constructors

        #endregion Constructors

        //All the Types are written as Enum inside class
        #region Different Type of Commands
        public enum QCOMMANDS //0-15
        {
            /// <summary>
            /// Each enum here uses C# implicit numbering, which starts at 0 and rises by one in
            /// declaration order. The mapping methods send these numbers as strings, so inserting,
            /// removing or reordering a member changes the code of every member after it. Here
            /// QCOMMAND_LIST is 5, QCOMMAND_OPERATION is 10 and QCOMMAND_END is 15.
            /// </summary>
            QCOMMAND_CREATE,
            QCOMMAND_DELETE,
            QCOMMAND_DRIVE,
            QCOMMAND_INFO,
            QCOMMAND_LIBRARY,
            QCOMMAND_LIST,
            QCOMMAND_LOGIN,
            QCOMMAND_LOGOUT,
            QCOMMAND_MEDIA,
            QCOMMAND_MODIFY,
            QCOMMAND_OPERATION,
            QCOMMAND_INIT,
            QCOMMAND_EXIT,
            QCOMMAND_GENERIC,
            QCOMMAND_GETERRORSTRING,
            QCOMMAND_END,
        }
        //0-12
        public enum QAPI_CreateSubType
        {
            /// <summary>
            /// QAPI_CREATE_BACKUPSET is 0, QAPI_CREATE_INSTANCE is 1 and QAPI_CREATE_VTPOLICY is
            /// 12, which matches the range in the comment above.
            /// </summary>
            QAPI_CREATE_BACKUPSET,
            QAPI_CREATE_INSTANCE,
            QAPI_CREATE_REPSET,
            QAPI_CREATE_SP,
            QAPI_CREATE_SPCOPY,
            QAPI_CREATE_SUBCLIENT,
            QAPI_CREATE_USER,
            QAPI_CREATE_REPLICATIONPAIR,
            QAPI_CREATE_LOCATION,
            QAPI_CREATE_CONTAINER,
            QAPI_CREATE_MEDIASHELF,
            QAPI_CREATE_IRONMOUNTAIN,
            QAPI_CREATE_VTPOLICY,
        }
        //0-11
        public enum QAPI_DeleteSubType
        {
            /// <summary>
            /// Implicit numbering runs from QAPI_DELETE_BACKUPSET at 0 to QAPI_DELETE_VTPOLICY at
            /// 11.
            /// </summary>
            QAPI_DELETE_BACKUPSET,
            QAPI_DELETE_CLIENT,
            QAPI_DELETE_DATAAGENT,
            QAPI_DELETE_MEDIAAGENT,
            QAPI_DELETE_SP,
            QAPI_DELETE_SPCOPY,
            QAPI_DELETE_SUBCLIENT,
            QAPI_DELETE_LOCATION,
            QAPI_DELETE_CONTAINER,
            QAPI_DELETE_MEDIASHELF,
            QAPI_DELETE_IRONMOUNTAIN,
            QAPI_DELETE_VTPOLICY,
        }
        //0-6
        public enum QAPI_DriveSubType
        {
            /// <summary>
            /// QAPI_DRIVE_CLEAN is 0 and QAPI_DRIVE_VERIFY is 6.
            /// </summary>
            QAPI_DRIVE_CLEAN,
            QAPI_DRIVE_DISABLE,
            QAPI_DRIVE_ENABLE,
            QAPI_DRIVE_RESET,
            QAPI_DRIVE_STAMPMEDIA,
            QAPI_DRIVE_UNLOAD,
            QAPI_DRIVE_VERIFY,
        }
        //0-3
        public enum QAPI_InfoSubType
        {
            QAPI_INFO_BACKUPSET,
            QAPI_INFO_INSTANCE,
            QAPI_INFO_MEDIA,
            QAPI_INFO_SUBCLIENT,
        }
        //0-6
        public enum QAPI_LibrarySubType
        {
            QAPI_LIBRARY_DISABLE,
            QAPI_LIBRARY_DISCOVER,
            QAPI_LIBRARY_ENABLE,
            QAPI_LIBRARY_FULLSCAN,
            QAPI_LIBRARY_IMPORT,
            QAPI_LIBRARY_RESET,
            QAPI_LIBRARY_SCRATCHPOOL,
        }
        //0-34
        public enum QAPI_ListSubType
        {
            /// <summary>
            /// QAPI_LIST_CLIENT is 0, QAPI_LIST_JOBS is 10 and QAPI_LIST_INDEXFILES is 33.
            /// QAPI_LIST_NOSUBCOMMAND is 34, but GetQAPIListSubType never returns 34, because
            /// unknown keywords map to "-1" there.
            /// </summary>
            QAPI_LIST_CLIENT,
            QAPI_LIST_DATAAGENT,
            QAPI_LIST_INSTANCE,
            QAPI_LIST_BACKUPSET,
            QAPI_LIST_SUBCLIENT,
            QAPI_LIST_SP,
            QAPI_LIST_SPCOPIES,
            QAPI_LIST_MEDIAAGENT,
            QAPI_LIST_MEDIALIBRARIES,
            QAPI_LIST_MDRIVEPOOLS,
            QAPI_LIST_JOBS,
            QAPI_LIST_LOCATION,
            QAPI_LIST_VTP,
            QAPI_LIST_DRIVEPOOLS,
            QAPI_LIST_MEDIA,
            QAPI_LIST_JOBSUMMARY,
            QAPI_LIST_QUICKMEDIA,
            QAPI_LIST_SCRATCHPOOL,
            QAPI_LIST_DRIVE,
            QAPI_LIST_JOBHISTORY,
            QAPI_LIST_LASTBACKUPJOB,
            QAPI_LIST_CLIENTGROUP,
            QAPI_LIST_GLOBALFILTER,
            QAPI_LIST_SCHEDULEPOLICIES,
            QAPI_LIST_SCHEDULES,
            QAPI_LIST_REPLICATIONSET,
            QAPI_LIST_REPLICATIONPAIR,
            QAPI_LIST_USERGROUP,
            QAPI_LIST_SNAPS,
            QAPI_LIST_CONTAINER,
            QAPI_LIST_MEDIASHELF,
            QAPI_LIST_IRONMOUNTAIN,
            QAPI_LIST_VTACTION,
            QAPI_LIST_INDEXFILES,
            QAPI_LIST_NOSUBCOMMAND,
        }
        //0-9
        public enum QAPI_MediaSubType
        {
            /// <summary>
            /// QAPI_MEDIA_ALLOWEXPORT is 0 and QAPI_MEDIA_VERIFY is 9.
            /// </summary>
            QAPI_MEDIA_ALLOWEXPORT,
            QAPI_MEDIA_DELETECONTENTS,
            QAPI_MEDIA_DISCOVER,
            QAPI_MEDIA_EXPORT,
            QAPI_MEDIA_LOAD,
            QAPI_MEDIA_MARKAPPEND,
            QAPI_MEDIA_MARKBAD,
            QAPI_MEDIA_MARKFULL,
            QAPI_MEDIA_PREVENTEXPORT,
            QAPI_MEDIA_VERIFY
        }
        //0-11
        public enum QAPI_ModifySubType
        {
            /// <summary>
            /// QAPI_MODIFY_CLIENTGROUP is 0 and QAPI_MODIFY_MEDIASHELF is 11.
            /// </summary>
            QAPI_MODIFY_CLIENTGROUP,
            QAPI_MODIFY_GALAXYPASSWORD,
            QAPI_MODIFY_GLOBALFILTERS,
            QAPI_MODIFY_INSTANCE,
            QAPI_MODIFY_PASSWORD,
            QAPI_MODIFY_SCHEDULEPOLICY,
            QAPI_MODIFY_SUBCLIENT,
            QAPI_MODIFY_SPCOPY,
            QAPI_MODIFY_CONTAINER,
            QAPI_MODIFY_VTPOLICY,
            QAPI_MODIFY_LOCATION,
            QAPI_MODIFY_MEDIASHELF,
        }
        
        //0-29
        public enum QAPI_OperationSubType
        {
            /// <summary>
            /// QAPI_OPERATION_BACKUP is 3, QAPI_OPERATION_RESTORE is 17 and
            /// QAPI_OPERATION_QUICK_RUN is 28. The last member, spelled with a doubled Q as it
            /// stands, is 29, and it is the fallback value of the operation mapper.
            /// </summary>
            QAPI_OPERATION_ADDUSER_TO_GROUP,
            QAPI_OPERATION_AGEDATA,
            QAPI_OPERATION_AUXCOPY,
            QAPI_OPERATION_BACKUP,
            QAPI_OPERATION_CAPTURE,
            QAPI_OPERATION_DOCKCLIENT,
            QAPI_OPERATION_DRBACKUP,
            QAPI_OPERATION_EXECSCRIPT,
            QAPI_OPERATION_FIND,
            QAPI_OPERATION_REPORT,
            QAPI_OPERATION_JOBCONTROL,
            QAPI_OPERATION_JOBRETENTION,
            QAPI_OPERATION_MERGE,
            QAPI_OPERATION_MOVEENTITY,
            QAPI_OPERATION_QINETIXUPDATE,
            QAPI_OPERATION_REGISTERCLIENT,
            QAPI_OPERATION_REPLICATION,
            QAPI_OPERATION_RESTORE,
            QAPI_OPERATION_SNAP,
            QAPI_OPERATION_VAULTTRACKER,
            QAPI_OPERATION_MEDIA,
            QAPI_OPERATION_EXECUTE,
            QAPI_OPERATION_CHECK_READY,
            QAPI_OPERATION_REMOTE_EXECSCRIPT,
            QAPI_OPERATION_SEND_LOGS,
            QAPI_OPERATION_SET_PASSPHRASE,
            QAPI_OPERATION_SET_ENCRYPTIONPROPS,
            QAPI_OPERATION_VTACTION,
            QAPI_OPERATION_QUICK_RUN,
            QQAPI_OPERATION_NOSUBCOMMAND
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Function returns the QAPI_ListSubType as string
        /// </summary>
        /// <param name="subcommand"> subcommand from where user will get the data</param>
        /// <returns></returns>
        public static string GetQAPIListSubType(string subcommand)
        {
            // Matching is exact and case-sensitive, so "Client" or " client" falls to default. A
            // null subcommand also reaches default rather than throwing, because C# switch on a
            // null string takes no case. For example, "job" maps to QAPI_LIST_JOBS at position 10
            // and returns "10", and "lastjob" returns "20". Several keywords differ from member
            // names: "library" gives MEDIALIBRARIES "8", "shelf" gives MEDIASHELF "30" and "iron"
            // gives IRONMOUNTAIN "31".
            switch (subcommand)
            {
                case "client":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_CLIENT).ToString();

                case "dataagent":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_DATAAGENT).ToString();

                case "instance":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_INSTANCE).ToString();

                case "backupset":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_BACKUPSET).ToString();

                case "subclient":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_SUBCLIENT).ToString();
                
                case "sp":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_SP).ToString();

                case "spcopy":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_SPCOPIES).ToString();

                case "mediaagent":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_MEDIAAGENT).ToString();

                // The keyword "library" selects the media-library list member, not a member named
                // LIBRARY.
                case "library":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_MEDIALIBRARIES).ToString();

                case "masterdrivepool":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_MDRIVEPOOLS).ToString();

                case "job":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_JOBS).ToString();

                case "location":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_LOCATION).ToString();

                case "vtp":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_VTP).ToString();

                case "drivepool":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_DRIVEPOOLS).ToString();

                case "media":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_MEDIA).ToString();

                case "jobsummary":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_JOBSUMMARY).ToString();

                case "quickmedia":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_QUICKMEDIA).ToString();

                case "scratchpool":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_SCRATCHPOOL).ToString();

                case "drive":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_DRIVE).ToString();

                case "jobhistory":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_JOBHISTORY).ToString();

                case "lastjob":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_LASTBACKUPJOB).ToString();

                case "clientgroup":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_CLIENTGROUP).ToString();

                case "globalfilter":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_GLOBALFILTER).ToString();

                case "schedulepolicy":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_SCHEDULEPOLICIES).ToString();

                case "schedule":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_SCHEDULES).ToString();

                case "replicationset":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_REPLICATIONSET).ToString();

                case "replicationpair":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_REPLICATIONPAIR).ToString();

                case "usergroup":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_USERGROUP).ToString();

                case "snap":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_SNAPS).ToString();

                case "container":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_CONTAINER).ToString();

                case "shelf":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_MEDIASHELF).ToString();

                case "iron":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_IRONMOUNTAIN).ToString();

                case "vta":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_VTACTION).ToString();

                case "indexfiles":
                    return Convert.ToInt32(QAPI_ListSubType.QAPI_LIST_INDEXFILES).ToString();

                default:
                    // The result is a string, not an int, so a caller that tests for failure must
                    // compare against "-1" as text.
                    return "-1"; // -1 is not valid for listQAPI_LIST_SUBTYPE
            }
        }

        /// <summary>
        /// Function returns the subtype of QCOMMAND_OPERATION
        /// </summary>
        /// <param name="subcommand"> subcommand from where user will get the data</param>
        /// <returns></returns>
        public static string GetQoperationSubType(string subcommand)
        {
            // Uses the same exact, case-sensitive matching as the list mapper. For example,
            // "restore" gives "17" and "checkready" gives "22". QINETIXUPDATE, REMOTE_EXECSCRIPT,
            // VTACTION and QUICK_RUN have no keyword here, so this method never yields 14, 23, 27
            // or 28.
            switch (subcommand)
            {
                case "adduser":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_ADDUSER_TO_GROUP).ToString();

                case "agedata":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_AGEDATA).ToString();

                case "auxcopy":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_AUXCOPY).ToString();

                case "backup":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_BACKUP).ToString();

                case "capture":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_CAPTURE).ToString();

                case "checkready":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_CHECK_READY).ToString();

                case "dock":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_DOCKCLIENT).ToString();

                case "drbackup":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_DRBACKUP).ToString();

                case "execscript":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_EXECSCRIPT).ToString();

                case "execute":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_EXECUTE).ToString();

                case "find":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_FIND).ToString();

                case "jobcontrol":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_JOBCONTROL).ToString();

                case "jobretention":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_JOBRETENTION).ToString();

                case "media":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_MEDIA).ToString();

                case "merge":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_MERGE).ToString();

                case "move":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_MOVEENTITY).ToString();

                case "register":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_REGISTERCLIENT).ToString();

                case "replication":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_REPLICATION).ToString();

                case "report":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_REPORT).ToString();

                case "restore":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_RESTORE).ToString();

                case "sendlogs":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_SEND_LOGS).ToString();

                case "setencryptionprops":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_SET_ENCRYPTIONPROPS).ToString();

                case "setpassphrase":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_SET_PASSPHRASE).ToString();

                case "snap":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_SNAP).ToString();

                case "vaulttracker":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_VAULTTRACKER).ToString();

                default:
                    // Unknown or null keywords are not signalled by "-1" as in the list mapper.
                    // They become "29", the NOSUBCOMMAND member, which is itself a valid enum
                    // value.
                    return Convert.ToInt32(QAPI_OperationSubType.QQAPI_OPERATION_NOSUBCOMMAND).ToString();
            }

        }

        /// <summary>
        /// Utility function to get the QAPI qt arg for the CREATE command according to subtype 
        /// </summary>
        /// <param name="subcommand">sub command to get the type for the create operation</param>
        /// <returns></returns>
        public static string GetQcreateSubType(string subcommand)
        {
            switch (subcommand)
            {
                // "backupset" gives "0" and "instance" gives "1", both taken from
                // QAPI_CreateSubType positions.
                case "backupset":
                    return Convert.ToInt32(QAPI_CreateSubType.QAPI_CREATE_BACKUPSET).ToString();

                case "instance":
                    return Convert.ToInt32(QAPI_CreateSubType.QAPI_CREATE_INSTANCE).ToString();

                case "auxcopy":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_AUXCOPY).ToString();

                case "backup":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_BACKUP).ToString();

                case "capture":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_CAPTURE).ToString();

                case "checkready":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_CHECK_READY).ToString();

                case "dock":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_DOCKCLIENT).ToString();

                case "drbackup":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_DRBACKUP).ToString();

                case "execscript":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_EXECSCRIPT).ToString();

                case "execute":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_EXECUTE).ToString();

                case "find":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_FIND).ToString();

                case "jobcontrol":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_JOBCONTROL).ToString();

                case "jobretention":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_JOBRETENTION).ToString();

                case "media":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_MEDIA).ToString();

                case "merge":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_MERGE).ToString();

                case "move":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_MOVEENTITY).ToString();

                case "register":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_REGISTERCLIENT).ToString();

                case "replication":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_REPLICATION).ToString();

                case "report":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_REPORT).ToString();

                case "restore":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_RESTORE).ToString();

                case "sendlogs":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_SEND_LOGS).ToString();

                case "setencryptionprops":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_SET_ENCRYPTIONPROPS).ToString();

                case "setpassphrase":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_SET_PASSPHRASE).ToString();

                case "snap":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_SNAP).ToString();

                case "vaulttracker":
                    return Convert.ToInt32(QAPI_OperationSubType.QAPI_OPERATION_VAULTTRACKER).ToString();

                default:
                    return Convert.ToInt32(QAPI_OperationSubType.QQAPI_OPERATION_NOSUBCOMMAND).ToString();
            }
        }

        /// <summary>
        /// This function is responsible to execute the QAPI calls and get errorCode in resultant XML
        /// </summary>
        /// <param name="userId">Contains the UserID</param>
        /// <param name="tokenString">encrypted token</param>
        /// <param name="localeId">Contains LocaleID</param>
        /// <param name="function">Contains name of the function which Calls to this method</param>
        /// <param name="strXml">Request XML</param>
        /// <param name="command">Commandtype required for creating the Processing info XML</param>
        /// <param name="subcommand">Sub-command type  required for creating the Processing info XML</param>
        /// <param name="messageId">MessageId required for creating the Processing info XML</param>
        /// <param name="commandParameters">string format of commandlineparameters which required for creating the Processing info XML</param>
        /// <returns> response XML of execution of QAPI request and error code</returns>
        public static Tuple<string, int> ExecuteQAPIReqXMLResultErrorCode(int userId, string tokenString, int localeId, string function, string strXml, string command, string subcommand, uint messageId, string commandParameters, Dictionary<string, string> lstCmdParamters = null, bool convertNameToIdForReq = false, CvEntitiesMsg.PIOutputFormatFlags flags = null)
        {
            // Starts as an empty string and is passed by ref. If the handler leaves it untouched,
            // the empty check below replaces it with a generated response.
            string responseXML = string.Empty;
            XMLEncoder encoder = new XMLEncoder();
            // One encoder, set to no indentation, serves every GenericResp this method may build
            // on the paths below.
            encoder.SetNoIndent();
            // Starts as a success with an empty message. Its errorCode is what the tuple returns,
            // so each path either keeps the handler's code or overwrites it.
            GenericResp response = new GenericResp { errorCode = 0, errorMessage = string.Empty };
            try
            {
                // GetPInfoXML runs inside the try. An exception while building the instruction is
                // therefore reported through the same catch as a handler failure.
                response.errorCode = QAPIHandler.HandleQAPIReq(GetPInfoXML(userId, tokenString, localeId, command, subcommand, messageId, commandParameters, lstCmdParamters, convertNameToIdForReq, flags), strXml, ref responseXML);
                if (string.IsNullOrEmpty(responseXML))
                {
                    // An empty or null reply becomes a GenericResp that only says whether the code
                    // was zero. Code 0 gives "Operation succeeded", and code 7 gives "Operation
                    // failed" with errorCode 7.
                    response.errorMessage = $"Operation {(response.errorCode == 0 ? "succeeded" : "failed")}";
                    responseXML = encoder.encodeObject(response);
                }
                else if (response.errorCode != 0)
                {
                    try
                    {
                        // Runs only for a non-zero code with a non-empty reply. Parsing just tests
                        // whether the text is well-formed XML, and well-formed XML is returned
                        // unchanged. A zero code with a non-empty reply skips this test entirely
                        // and is passed through as-is.
                        XDocument.Parse(responseXML);
                    }
                    catch
                    {
                        // Non-XML error text is moved into errorMessage and wrapped. For example,
                        // handler code 5 with the text "timeout" becomes a GenericResp with
                        // errorCode 5 and errorMessage "timeout".
                        response.errorMessage = responseXML;
                        responseXML = encoder.encodeObject(response);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception reaching here forces code 1, whatever the handler returned. It
                // also replaces any partial responseXML with the exception message.
                response.errorCode = 1;
                response.errorMessage = e.Message;
                responseXML = encoder.encodeObject(response);
            }
            // The second item equals the handler's return code on every path except an exception,
            // where it is 1.
            return new Tuple<string, int>(responseXML, response.errorCode);
        }

        /// <summary>
        /// function executes the QAPI request and wraps the result or the error in a response XML
        /// </summary>
        /// <returns> response XML of execution of QAPI request </returns>
        public static string ExecuteQAPIReqXMLResult(int userId, string tokenString, int localeId, string function, string strXml, string command, string subcommand, uint messageId, string commandParameters, Dictionary<string, string> lstCmdParamters = null, bool convertNameToIdForReq = false, CvEntitiesMsg.PIOutputFormatFlags flags = null)
        {
            // Follows the same flow as the tuple-returning method but returns only the XML. The
            // code survives only inside a generated GenericResp or inside the handler's own XML.
            int returnCode = 0;
            string responseXML = string.Empty;

            XMLEncoder encoder = new XMLEncoder();
            encoder.SetNoIndent();
            try
            {
                // The instruction XML is built first, inside the try, so an encoding failure ends
                // in the catch with code 1.
                returnCode = QAPIHandler.HandleQAPIReq(GetPInfoXML(userId, tokenString, localeId, command, subcommand, messageId, commandParameters, lstCmdParamters, convertNameToIdForReq, flags), strXml, ref responseXML);
                if (returnCode != 0 && string.IsNullOrEmpty(responseXML))
                {
                    // A failure with no reply text gets the fixed message "Operation Failed" and
                    // keeps the handler's non-zero code.
                    var response = new GenericResp { errorCode = returnCode, errorMessage = "Operation Failed" };
                    responseXML = encoder.encodeObject(response);
                }
                else if (returnCode == 0 && responseXML == string.Empty)
                {
                    // A success whose reply is exactly the empty string gets the fixed message
                    // "Operation Successful!" with code 0.
                    var response = new GenericResp { errorCode = returnCode, errorMessage = "Operation Successful!" };
                    responseXML = encoder.encodeObject(response);
                }
                else if (returnCode != 0 && (!string.IsNullOrEmpty(responseXML)))
                {
                    try
                    {
                        // Well-formed XML from a failed call is kept as the handler wrote it. Only
                        // text that fails to parse is wrapped.
                        XDocument.Parse(responseXML);
                    }
                    catch
                    {
                        // This wrap calls the static XMLEncoder.encode rather than the local
                        // encoder instance. The handler's code goes in errorCode and the raw text
                        // in errorMessage.
                        responseXML = XMLEncoder.encode(new GenericResp { errorCode = returnCode, errorMessage = responseXML });
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from building the instruction or from the handler give code 1 with
                // the exception message.
                var response = new GenericResp { errorCode = 1, errorMessage = e.Message };
                responseXML = encoder.encodeObject(response);
            }
            
            return responseXML;
        }

        /// <summary>
        /// take all the parameters which are required to set up the process instruction info and encode it as a process instruction xml
        /// It is required by HandleQAPIReq function
        /// </summary>
        /// <param name="userId">Contains the userId</param>
        /// <param name="tokenString">encrypted token</param>
        /// <param name="localeId">Contains localeId</param>
        /// <param name="command">Command type</param>
        /// <param name="subcommand">Sub-Command type</param>
        /// <param name="messageId">Message id</param>
        /// <param name="commandParameters">string format of command line parameters</param>
        /// <returns> string-PhaseInfoXML returns in string format</returns>
        private static string GetPInfoXML(int userId, string tokenString, int localeId, string command, string subcommand, uint messageId, string commandParameters, Dictionary<string, string> lstCmdParamters, bool convertNameToIdForReq, CvEntitiesMsg.PIOutputFormatFlags flags)
        {
            // Passes null for csName. The QAPI_COMMSERVERNAME attribute can then come only from a
            // "-cs" switch found inside commandParameters.
            return GetPInfoXML(userId, tokenString, localeId, command, subcommand, messageId, commandParameters, null, lstCmdParamters, convertNameToIdForReq, flags);
        }

        public static string GetPInfoXML(int userId, string tokenString, int localeId, string CommandValue, string subcommandValue, uint messageId, string commandParameters, string csName = null, Dictionary<string, string> lstCmdParamters = null, bool convertNameToIdForReq = false, CvEntitiesMsg.PIOutputFormatFlags flags = null)
        {
            XMLEncoder encoder = new XMLEncoder();
            encoder.SetNoIndent();
            // Collects every attribute in one list, then attaches it to this instruction object
            // together with locale, optional user and format flags.
            ProcessingInstructionInfo pI = new ProcessingInstructionInfo();
            var attributes = new List<NameValue>();
            var command = new NameValue();
            command.name = "QAPI_COMMAND";
            // The command and subcommand strings are stored exactly as given, with no check
            // against the enums above. They may be the numeric strings the mappers return, or any
            // other text.
            command.value = CommandValue;
            var subcommand = new NameValue();
            subcommand.name = "QAPI_SUBCOMMAND";
            subcommand.value = subcommandValue;
            var cmdArguments = new NameValue();
            cmdArguments.name = "QAPI_CMDARGS";
            // With null or empty parameters, cmdArguments.value stays unset, and the token step
            // below appends to that unset value.
            if (!string.IsNullOrEmpty(commandParameters))
            {
                cmdArguments.value = commandParameters;
            }
            if (!string.IsNullOrEmpty(tokenString))
            {
                // The token is appended as a " -tk" switch after any parameters. For example,
                // parameters "-c x" and token "T" give "-c x -tk T". With no parameters, the value
                // becomes " -tk T", since appending to a null string in C# treats it as empty.
                cmdArguments.value += " -tk " + tokenString;
            }

            if (lstCmdParamters != null)
            {
                // Each dictionary entry becomes its own attribute in the dictionary's enumeration
                // order. These extras are placed ahead of the fixed attributes, and their keys are
                // not compared with the fixed names.
                foreach (var param in lstCmdParamters)
                {
                    NameValue extra = new NameValue();
                    extra.name = param.Key;
                    extra.value = param.Value;
                    attributes.Add(extra);
                }
            }

            NameValue cmdArgsId = new NameValue();
            cmdArgsId.name = "QAPI_CMDARGS_MESSAGE_ID";
            // The message id is written as a plain decimal string, so 42 becomes "42".
            cmdArgsId.value = Convert.ToString(messageId);

            // Short-circuit evaluation means an explicit csName wins and the parameters are not
            // scanned. Otherwise the helper may fill csName by ref. The scan reads the raw
            // commandParameters, so the appended token text is never searched.
            if (!string.IsNullOrEmpty(csName) || doesCommandParameterHasCSName(commandParameters, ref csName))
            {
                NameValue cmdArgsCS = new NameValue();
                cmdArgsCS.name = "QAPI_COMMSERVERNAME";
                cmdArgsCS.value = csName;
                attributes.Add(cmdArgsCS);
            }

            var populateIds = new NameValue();
            populateIds.name = "QAPI_CMDARGS_POPULATE_ID";
            // The name-to-id request is sent as "1" or "0", not as true or false.
            populateIds.value = convertNameToIdForReq ? "1" : "0";

            // The fixed attributes are added last, after the extras and the optional server name,
            // in the order command, subcommand, arguments, message id, populate flag.
            attributes.Add(command);
            attributes.Add(subcommand);
            attributes.Add(cmdArguments);
            attributes.Add(cmdArgsId);
            attributes.Add(populateIds);
            pI.attributes = attributes;
            // Locale is always attached, even when localeId is 0.
            pI.locale = new LocaleEntity() { localeId = localeId };
            // A userId of 0 means no user element is attached, so the instruction carries no user.
            if (userId != 0)
            {
                pI.user = new UserEntity() { userId = userId };
            }
            // Without caller flags, the defaults skip id-to-name conversion and request formatted,
            // element-based output. A caller-supplied object is used as it is, with none of these
            // defaults merged into it.
            if (flags == null)
            {
                flags = new PIOutputFormatFlags
                {
                    skipIdToNameConversion = true,
                    formatted = true,
                    elementBased = true
                };
            }
            pI.formatFlags = flags;
            // The encoded instruction string is what HandleQAPIReq receives as its first argument.
            return encoder.encodeObject(pI);
        }

        /// <summary>
        /// Takes the first space-delimited word after "-cs " as the server name. For example, "-sn
        /// a -cs srv1 -x" gives "srv1". Returns false when the switch is absent, leaving csName
        /// unchanged, or when nothing follows it, leaving csName empty.
        /// </summary>
        private static bool doesCommandParameterHasCSName(string commandParameters, ref string csName)
        {
            bool hasCSName = false;
            // Null or empty parameters return false at once and leave csName unchanged.
            if (string.IsNullOrEmpty(commandParameters))
            {
                return hasCSName;
            }
            // Only the first occurrence of "-cs " is used. A later second switch is ignored.
            int pos = commandParameters.IndexOf("-cs ");
            if (pos >= 0)
            {
                // pos + 3 lands on the space after "-cs", and Trim removes it along with any
                // further leading spaces. So "-cs   srv1 -x" also gives "srv1". A switch at the
                // very end, such as "-x -cs ", yields an empty name and returns false.
                csName = commandParameters.Substring(pos + 3).Trim().Split(' ')[0].Trim();
                if (!string.IsNullOrEmpty(csName))
                {
                    hasCSName = true;
                }

            }
            return hasCSName;
        }

        /// <summary>
        /// Decode password
        /// </summary>
        /// <param name="dataTobeDecoded">data to be decoded</param>
        /// <returns>decoded password</returns>
        private static string decodePass(string dataTobeDecoded)
        {
            // Null or empty input returns an empty string without attempting to decode.
            string decodedData = string.Empty;

            if (string.IsNullOrEmpty(dataTobeDecoded))
            {
                return decodedData;
            }
            try
            {
                Decoder utf8Decode = new UTF8Encoding().GetDecoder();

                // Convert.FromBase64String throws a FormatException on malformed input. The catch
                // below turns that into a plain Exception that embeds the original message, so the
                // original exception type is not kept.
                byte[] todecode_byte = Convert.FromBase64String(dataTobeDecoded);

                // The character count is taken first so the array is sized exactly before GetChars
                // fills it. For example, "QQ==" decodes to the single byte 0x41 and yields the
                // one-character string "A".
                char[] decoded_char = new char[utf8Decode.GetCharCount(todecode_byte, 0,
                    todecode_byte.Length)];

                // A decoder from a default UTF8Encoding replaces invalid byte sequences with the
                // replacement character instead of throwing, so well-formed base64 of non-UTF-8
                // bytes still returns text.
                utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);

                decodedData = new String(decoded_char);
            }
            catch (Exception excp)
            {
                throw new Exception(string.Format("Error in base64Decode. Exception Message:[{0}]",
                    excp.Message));
            }

            return decodedData;
        }
        
        /// <summary>
        /// When called with just two arguments, C# overload resolution picks this overload over the
        /// one whose extra parameters are optional. This version never assigns ChildrenEntity.
        /// </summary>
        public static GetClientPropertiesRequest GetClientPropertiesRequestObj(Associations association, ListPropertyLevels lstPropertyLevel)
        {
            GetClientPropertiesRequest request = new GetClientPropertiesRequest();
            // A null association leaves the request's association at whatever value the
            // GetClientPropertiesRequest constructor gives it.
            if (association != null)
                request.association = association;
            
            ListOptions filterOptions = new ListOptions();
            filterOptions.propertyLevel = lstPropertyLevel;
            request.filterOptions = filterOptions;
            return request;
        }

        /// <summary>
        /// Both id lists are comma-separated strings. Each parsed id becomes a separate child
        /// entity in the filter.
        /// </summary>
        public static GetClientPropertiesRequest GetClientPropertiesRequestObj(Associations association, ListPropertyLevels lstPropertyLevel, string appGroupIds = null, string applicationdIds = null)
        {
            GetClientPropertiesRequest request = new GetClientPropertiesRequest();
            if (association != null)
                request.association = association;

            ListOptions filterOptions = new ListOptions();
            // Assigned before any parsing, so the filter holds an empty list rather than no list
            // when both id strings are empty or contain no valid numbers.
            filterOptions.ChildrenEntity = new List<GenericEntity>();

            if (!string.IsNullOrEmpty(appGroupIds))
            {
                // Each comma-separated piece is parsed as an unsigned integer. Blank, non-numeric
                // or negative pieces are skipped without error, while surrounding spaces are
                // accepted. So "3, x,5" yields two entities, with appGroupId 3 and 5.
                foreach (var id in appGroupIds.Split(','))
                {
                    uint appId = 0;
                    if (uint.TryParse(id, out appId))
                    {
                        GenericEntity entity = new GenericEntity();
                        // Convert.ToInt32 on a uint throws OverflowException for values above
                        // int.MaxValue. For example, "3000000000" passes TryParse but throws here,
                        // and nothing in this method catches it.
                        entity.appGroupId = Convert.ToInt32(appId);
                        filterOptions.ChildrenEntity.Add(entity);
                    }
                }
            }

            if (!string.IsNullOrEmpty(applicationdIds))
            {
                // Works like the group loop but sets applicationId. Application entities follow
                // all group entities in the list, and each entity carries only one of the two ids.
                foreach (var id in applicationdIds.Split(','))
                {
                    uint appId = 0;
                    if (uint.TryParse(id, out appId))
                    {
                        GenericEntity entity = new GenericEntity();
                        entity.applicationId = Convert.ToInt32(appId);
                        filterOptions.ChildrenEntity.Add(entity);
                    }
                }
            }
            // The property level is set after the child entities, and the whole filter is attached
            // to the request only at the end.
            filterOptions.propertyLevel = lstPropertyLevel;
            request.filterOptions = filterOptions;
            return request;
        }

        #endregion Public Methods
    }
}
