/*
 * Hands both input XML strings to a new QAPICommandCppSharp object, which can set oXmlStr by ref,
 * and returns its integer result.
 */
using AppMgrCppSharp;


public class QAPIHandler
{
    public static int HandleQAPIReq(string pInfoxmlStr, string iXmlStr, ref string oXmlStr)
    {
        QAPICommandCppSharp cppSharpObj = new QAPICommandCppSharp();
        return cppSharpObj.handleQAPIReq_Service(pInfoxmlStr, iXmlStr, ref oXmlStr);
    }
}
