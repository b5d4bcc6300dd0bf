// Stand-in for the maker's native command service (AppMgrCppSharp.QAPICommandCppSharp), which would run
// the request on the server and is not rebuilt here. It reads only the subcommand code of the
// instruction message: a code below 0 is refused with a plain-text message, any other gets the
// request text back unchanged as its reply.
using System.Linq;
using System.Xml.Linq;

namespace AppMgrCppSharp
{
    public class QAPICommandCppSharp
    {
        /// <summary>
        /// Returns 0 and the request text as the reply, or 1 and a plain-text message when the
        /// QAPI_SUBCOMMAND code is below 0.
        /// </summary>
        public int handleQAPIReq_Service(string pInfoxmlStr, string iXmlStr, ref string oXmlStr)
        {
            int subcommand = int.Parse(XDocument.Parse(pInfoxmlStr).Descendants("NameValue")
                .First(attribute => (string)attribute.Element("name") == "QAPI_SUBCOMMAND").Element("value").Value);
            if (subcommand < 0)
            {
                oXmlStr = "Unknown QAPI subcommand code " + subcommand + ".";
                return 1;
            }
            oXmlStr = iXmlStr;
            return 0;
        }
    }
}
