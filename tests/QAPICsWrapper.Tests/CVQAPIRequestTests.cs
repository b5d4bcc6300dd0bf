/*
 * These xUnit tests fix the observable behaviour of CVQAPIRequest. They cover the word-to-code
 * lookups, the attributes of the instruction message and their order, where the server name and
 * token come from, the user and format flags, the two request runners, and the client properties
 * request. The Attribute helper reads single attributes back out of the instruction message XML.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using AppMsg;
using CvEntitiesMsg;
using CVGuiMsg;
using QAPICsWrapper;
using Xunit;

public class CVQAPIRequestTests
{
    /// <summary>
    /// The value of the named attribute in an instruction message, or null when it is absent.
    /// </summary>
    private static string Attribute(string pInfoXml, string name)
    {
        // This finds NameValue elements at any depth. When a name repeats, the first one wins, and
        // a missing name gives null through FirstOrDefault.
        return XDocument.Parse(pInfoXml).Descendants("NameValue")
            .Where(a => (string)a.Element("name") == name).Select(a => (string)a.Element("value")).FirstOrDefault();
    }

    [Fact]
    public void ListWordGivesItsCode()
    {
        Assert.Equal("10", CVQAPIRequest.GetQAPIListSubType("job"));
        Assert.Equal("20", CVQAPIRequest.GetQAPIListSubType("lastjob"));
        // The list lookup is case-sensitive: "Job" and null both give "-1".
        Assert.Equal("-1", CVQAPIRequest.GetQAPIListSubType("Job"));
        Assert.Equal("-1", CVQAPIRequest.GetQAPIListSubType(null));
    }

    [Fact]
    public void OperationWordGivesItsCode()
    {
        Assert.Equal("3", CVQAPIRequest.GetQoperationSubType("backup"));
        // An unknown operation word gives "29", not the "-1" that the list lookup returns.
        Assert.Equal("29", CVQAPIRequest.GetQoperationSubType("nosuchword"));
    }

    [Fact]
    public void CreateWordGivesItsCode()
    {
        Assert.Equal("0", CVQAPIRequest.GetQcreateSubType("backupset"));
        Assert.Equal("1", CVQAPIRequest.GetQcreateSubType("instance"));
        Assert.Equal("17", CVQAPIRequest.GetQcreateSubType("restore"));
        Assert.Equal("29", CVQAPIRequest.GetQcreateSubType("nosuchword"));
    }

    [Fact]
    public void InstructionMessageHoldsTheFixedAttributesInOrder()
    {
        string xml = CVQAPIRequest.GetPInfoXML(7, null, 0, "5", "10", 42, "-c client1", "srv1", new Dictionary<string, string> { { "EXTRA", "x" } }, true);

        var attributes = XDocument.Parse(xml).Descendants("NameValue").Select(a => (string)a.Element("name") + "=" + (string)a.Element("value"));
        // Extra attributes come before the fixed ones. The message id 42 is written as text.
        Assert.Equal(new[] { "EXTRA=x", "QAPI_COMMSERVERNAME=srv1", "QAPI_COMMAND=5", "QAPI_SUBCOMMAND=10", "QAPI_CMDARGS=-c client1", "QAPI_CMDARGS_MESSAGE_ID=42", "QAPI_CMDARGS_POPULATE_ID=1" }, attributes);
        Assert.Equal("0", Attribute(CVQAPIRequest.GetPInfoXML(7, null, 0, "5", "10", 42, "-c client1"), "QAPI_CMDARGS_POPULATE_ID"));
    }

    /// <summary>
    /// These cases check that -cs is found anywhere in the parameters and that an explicit name
    /// beats it. A -cs with nothing after it leaves the attribute out, so it reads as null.
    /// </summary>
    [Theory]
    [InlineData("-c client1 -cs srv1", null, "srv1")]
    [InlineData("-cs srv1 -c client1", null, "srv1")]
    [InlineData("-cs srv1", "explicit", "explicit")]
    [InlineData("-c client1 -cs ", null, null)]
    public void InstructionMessageTakesTheServerName(string commandParameters, string csName, string expected)
    {
        Assert.Equal(expected, Attribute(CVQAPIRequest.GetPInfoXML(1, null, 0, "5", "10", 1, commandParameters, csName), "QAPI_COMMSERVERNAME"));
    }

    [Fact]
    public void InstructionMessageAppendsTokenAndFillsUserAndFlags()
    {
        // The token is appended as " -tk TOKEN". With empty parameters the leading space stays.
        Assert.Equal("-c x -tk TOKEN", Attribute(CVQAPIRequest.GetPInfoXML(1, "TOKEN", 0, "5", "10", 1, "-c x"), "QAPI_CMDARGS"));
        Assert.Equal(" -tk TOKEN", Attribute(CVQAPIRequest.GetPInfoXML(1, "TOKEN", 0, "5", "10", 1, ""), "QAPI_CMDARGS"));

        // User id 3 is written as user/userId. The default flags come out all true, in field
        // order: skipIdToNameConversion, formatted, elementBased.
        XElement withUser = XDocument.Parse(CVQAPIRequest.GetPInfoXML(3, null, 0, "5", "10", 1, "")).Root;
        Assert.Equal("3", (string)withUser.Element("user").Element("userId"));
        Assert.Equal(new[] { "true", "true", "true" }, withUser.Element("formatFlags").Elements().Select(e => e.Value));

        // A user id of 0 leaves out the user element, and flags that are passed in are written
        // exactly as given.
        XElement noUser = XDocument.Parse(CVQAPIRequest.GetPInfoXML(0, null, 0, "5", "10", 1, "", flags: new PIOutputFormatFlags { formatted = true })).Root;
        Assert.Null(noUser.Element("user"));
        Assert.Equal(new[] { "false", "true", "false" }, noUser.Element("formatFlags").Elements().Select(e => e.Value));
    }

    [Fact]
    public void RequestRunsWithItsErrorCode()
    {
        // Subcommand "10" is accepted, so the reply is the request text unchanged and the code is
        // 0.
        var reply = CVQAPIRequest.ExecuteQAPIReqXMLResultErrorCode(1, null, 0, "test", "<req/>", "5", "10", 1, "-c client1");
        Assert.Equal(0, reply.Item2);
        Assert.Equal("<req/>", reply.Item1);

        var empty = CVQAPIRequest.ExecuteQAPIReqXMLResultErrorCode(1, null, 0, "test", "", "5", "10", 1, "");
        Assert.Equal(0, empty.Item2);
        Assert.Equal("Operation succeeded", (string)XDocument.Parse(empty.Item1).Root.Element("errorMessage"));

        // Subcommand "-1" is refused. The reply is wrapped as a GenericResp whose errorCode
        // matches Item2 and whose message contains the code.
        var refused = CVQAPIRequest.ExecuteQAPIReqXMLResultErrorCode(1, null, 0, "test", "<req/>", "5", "-1", 1, "");
        XElement response = XDocument.Parse(refused.Item1).Root;
        Assert.NotEqual(0, refused.Item2);
        Assert.Equal("GenericResp", response.Name.LocalName);
        Assert.Equal(refused.Item2.ToString(), (string)response.Element("errorCode"));
        Assert.Contains("-1", (string)response.Element("errorMessage"));
    }

    [Fact]
    public void RequestRunsForTheXmlAlone()
    {
        Assert.Equal("<req/>", CVQAPIRequest.ExecuteQAPIReqXMLResult(1, null, 0, "test", "<req/>", "5", "10", 1, "-c client1"));

        XElement empty = XDocument.Parse(CVQAPIRequest.ExecuteQAPIReqXMLResult(1, null, 0, "test", "", "5", "10", 1, "")).Root;
        Assert.Equal("0", (string)empty.Element("errorCode"));
        Assert.Equal("Operation Successful!", (string)empty.Element("errorMessage"));

        // The XML-only runner returns no code, so the refusal is reported only inside the
        // GenericResp.
        XElement refused = XDocument.Parse(CVQAPIRequest.ExecuteQAPIReqXMLResult(1, null, 0, "test", "<req/>", "5", "-1", 1, "")).Root;
        Assert.Equal("GenericResp", refused.Name.LocalName);
        Assert.NotEqual("0", (string)refused.Element("errorCode"));
        Assert.Contains("-1", (string)refused.Element("errorMessage"));
    }

    [Fact]
    public void ClientPropertiesRequestCarriesAssociationLevelAndChildren()
    {
        var association = new Associations();
        var level = new ListPropertyLevels();

        GetClientPropertiesRequest plain = CVQAPIRequest.GetClientPropertiesRequestObj(association, level);
        // Assert.Same shows that the association and the level are stored by reference.
        Assert.Same(association, plain.association);
        Assert.Same(level, plain.filterOptions.propertyLevel);

        // From "4,,x,-1,5" the empty, non-numeric and negative entries are dropped. That leaves
        // children 4/0 and 5/0 by appGroupId, and the "6" then adds a child with applicationId 6.
        GetClientPropertiesRequest withIds = CVQAPIRequest.GetClientPropertiesRequestObj(association, level, "4,,x,-1,5", "6");
        Assert.Same(association, withIds.association);
        Assert.Same(level, withIds.filterOptions.propertyLevel);
        Assert.Equal(new[] { "4/0", "5/0", "0/6" }, withIds.filterOptions.ChildrenEntity.Select(e => e.appGroupId + "/" + e.applicationId));
    }
}
